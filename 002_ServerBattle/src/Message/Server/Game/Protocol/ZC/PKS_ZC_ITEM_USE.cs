/*
 * Protobuf-net contract holding two int lists, Ids and Nums, a required instance id, a required
 * type id and a required RESULT code, numbered 1 to 5. The lists are optional and readonly.
 * Callers fill them with Add, and deserialization appends to them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_USE")]
public class PKS_ZC_ITEM_USE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Ids and Nums are separate lists; nothing here checks that their lengths match or that an
        /// index in one refers to the same entry in the other.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _Ids = new System.Collections.Generic.List<int>();
		private int _InstanceId;
		private readonly System.Collections.Generic.List<int> _Nums = new System.Collections.Generic.List<int>();
		private PKS_ZC_ITEM_USE.RESULT _Result;
		private int _TypeId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Repeated and not packed, so every int gets its own field-1 tag; an empty list writes no
		/// bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Ids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Ids
		{
			get { return _Ids; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"InstanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InstanceId 
		{
			get { return _InstanceId;}
			set { _InstanceId = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Nums
		{
			get { return _Nums; }
		}
			
		/// <summary>
		/// IsRequired makes Result go out even when it is 0, so readers always find field 4.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ITEM_USE.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			/// <summary>
			/// SUCCESS and RESULT_OK are both 0, so either name tests for success.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_LEVELLIMIT", Value=1)]
			FAILED_LEVELLIMIT = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_ITEM", Value=2)]
			FAILED_NOTFOUND_ITEM = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_CANNOTUSETHIS", Value=3)]
			FAILED_CANNOTUSETHIS = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_OTHERERROR", Value=4)]
			FAILED_OTHERERROR = 4,

			
			/// <summary>
			/// Values 1 to 5 are the named non-zero codes; a 6 or higher arrives through
			/// EnumPassthru as an unnamed value.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"NEED_USE_DIAMOND", Value=5)]
			NEED_USE_DIAMOND = 5
			}
	
	#endregion
}
}
