/*
 * Message pairing an integer CoverId with one nested PKS_ZC_TITLE_INFO message, under tags 1 and
 * 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_UPDATE_TITLE")]
public class PKS_ZC_UPDATE_TITLE : ProtoBuf.IExtensible
{
	#region Define
        private int _CoverId;
		/// <summary>
		/// Starts null, as nothing here creates it; protobuf-net builds one on reading when tag 2
		/// is present and writes it as a length-prefixed nested message.
		/// </summary>
		private PKS_ZC_TITLE_INFO _Titles;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CoverId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CoverId 
		{
			get { return _CoverId;}
			set { _CoverId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Titles", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_TITLE_INFO Titles 
		{
			get { return _Titles;}
			set { _Titles = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
