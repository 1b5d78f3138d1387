/*
 * Message carrying a StarCount, a StarState string and a WonderlandId under tags 1 to 3; the
 * string is passed through as-is, with nothing here relating it to StarCount.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WONDERLAND_INFO")]
public class PKS_ZC_WONDERLAND_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _StarCount;
		private string _StarState;
		private int _WonderlandId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StarCount 
		{
			get { return _StarCount;}
			set { _StarCount = value;}
		}
			
		/// <summary>
		/// Length-prefixed UTF-8 on the wire; its inner format is not parsed or checked in this
		/// class.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StarState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string StarState 
		{
			get { return _StarState;}
			set { _StarState = value;}
		}
			
		/// <summary>
		/// Sent as a varint even at 0, since IsRequired is set.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WonderlandId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int WonderlandId 
		{
			get { return _WonderlandId;}
			set { _WonderlandId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
