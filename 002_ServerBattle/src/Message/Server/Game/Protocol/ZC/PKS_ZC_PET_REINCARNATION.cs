/*
 * Returns a pet reincarnation outcome: a RESULT code with a TypeId and an InstanceId, each a
 * required protobuf-net field, numbered 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_REINCARNATION")]
public class PKS_ZC_PET_REINCARNATION : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_PET_REINCARNATION.RESULT _Result;
		private int _TypeId;
		private int _InstanceId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_REINCARNATION.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		/// <summary>
		/// TypeId and InstanceId are distinct fields, 2 and 3. Protobuf matches fields by number,
		/// not by name, so swapping their numbers would silently swap the values a peer reads.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"InstanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
		
	#region Nested Types
		/// <summary>
		/// There are two outcomes only, SUCCESS at 0 and FAIL at 1, and a new instance starts at
		/// SUCCESS.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1
			}
	
	#endregion
}
}
