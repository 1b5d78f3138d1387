/*
 * Message pairing an area id with an owner value. Both are required varint ints, at tags 1 and 2,
 * so both are written even when zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_AREA_CHANGE")]
public class PKS_ZC_CAMPBATTLE_AREA_CHANGE : ProtoBuf.IExtensible
{
	#region Define
        private int _areaID;
		private int _owner;
	#endregion
		

	#region Property
			
		/// <summary>
		/// For areaID 2 and owner 1 the body is 08 02 10 01: key 08 for tag 1 and key 10 for tag 2.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"areaID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int areaID 
		{
			get { return _areaID;}
			set { _areaID = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"owner", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner 
		{
			get { return _owner;}
			set { _owner = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
