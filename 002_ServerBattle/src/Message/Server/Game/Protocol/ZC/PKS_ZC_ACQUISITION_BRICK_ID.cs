/*
 * Carries two required ints, BrickId and InstanceId, at tags 1 and 2, through properties that do
 * no checks. Both are always written, so a receiver cannot tell an unset id from an explicit 0.
 * Unknown fields are kept in the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACQUISITION_BRICK_ID")]
public class PKS_ZC_ACQUISITION_BRICK_ID : ProtoBuf.IExtensible
{
	#region Define
        private int _BrickId;
		private int _InstanceId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BrickId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int BrickId 
		{
			get { return _BrickId;}
			set { _BrickId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"InstanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InstanceId 
		{
			get { return _InstanceId;}
			set { _InstanceId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
