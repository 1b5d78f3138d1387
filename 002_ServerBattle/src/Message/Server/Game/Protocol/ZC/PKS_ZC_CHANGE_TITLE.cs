/*
 * Defines a protobuf-net message that pairs a required boolean (field 1) with a required integer
 * uid (field 2).
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHANGE_TITLE")]
public class PKS_ZC_CHANGE_TITLE : ProtoBuf.IExtensible
{
	#region Define
        private bool _IsCampLeader;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsCampLeader", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsCampLeader 
		{
			get { return _IsCampLeader;}
			set { _IsCampLeader = value;}
		}
			
		/// <summary>
		/// A 32-bit varint. TwosComplement does not zigzag-encode, so a negative uid would cost ten
		/// bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
