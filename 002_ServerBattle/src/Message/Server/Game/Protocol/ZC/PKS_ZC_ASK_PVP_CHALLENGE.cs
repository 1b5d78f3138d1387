/*
 * Pairs a string sourceName (tag 1) with an int sourceUid (tag 2), both required.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ASK_PVP_CHALLENGE")]
public class PKS_ZC_ASK_PVP_CHALLENGE : ProtoBuf.IExtensible
{
	#region Define
        private string _sourceName;
		private int _sourceUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// protobuf-net writes members in tag order, so sourceName precedes sourceUid in the
		/// stream. A reader accepts them in either order, because each value is keyed by its tag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sourceName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string sourceName 
		{
			get { return _sourceName;}
			set { _sourceName = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sourceUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int sourceUid 
		{
			get { return _sourceUid;}
			set { _sourceUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
