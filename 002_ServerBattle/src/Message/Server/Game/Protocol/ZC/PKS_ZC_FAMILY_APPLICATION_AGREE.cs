/*
 * Returns an int result with two repeated lists in a protobuf-net contract:
 * PKS_ZC_FAMILY_MEMBER_INFO records in field 1 and plain ints in field 2. Both lists are
 * getter-only and optional, so empty lists add no bytes, and decoding appends into the existing
 * instances.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_APPLICATION_AGREE")]
public class PKS_ZC_FAMILY_APPLICATION_AGREE : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO> _newMemberList = new System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO>();
		private readonly System.Collections.Generic.List<int> _removeApplyList = new System.Collections.Generic.List<int>();
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"newMemberList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_MEMBER_INFO> newMemberList
		{
			get { return _newMemberList; }
		}
			
		/// <summary>
		/// IsPacked is not set, so each int carries its own tag: the entries 5, 6, 7 cost six
		/// bytes, 0x10 0x05 0x10 0x06 0x10 0x07.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"removeApplyList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> removeApplyList
		{
			get { return _removeApplyList; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
