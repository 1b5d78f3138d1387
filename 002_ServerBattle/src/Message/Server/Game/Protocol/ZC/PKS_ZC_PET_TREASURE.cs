/*
 * Returns a treasure action outcome with two int lists, TypeIds and Nums, plus two time strings
 * and a free-use count, all in one protobuf-net message. The lists are read-only properties over
 * readonly fields created at construction, so the properties never return null, and
 * deserialization fills them by adding elements. The scalar fields are required, while the lists
 * are repeated fields and may be empty.
 */
using System;
using System.Collections.Generic;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_TREASURE")]
public class PKS_ZC_PET_TREASURE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_PET_TREASURE.RESULT _Result;
		/// <summary>
		/// Readonly means only the list's contents can change, not the list instance. protobuf-net
		/// adds to it in place, so deserializing into an existing object appends to whatever it
		/// already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _TypeIds = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _Nums = new System.Collections.Generic.List<int>();
		private string _FruitTime;
		private string _CrystalTime;
		private int _FruitFreeNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_TREASURE.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		/// <summary>
		/// The list is not packed: each element is written with its own field-2 tag. Three ids
		/// therefore produce three tag/value pairs, and an empty list writes nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"TypeIds", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> TypeIds
		{
			get { return _TypeIds; }
		}
		[ProtoBuf.ProtoMember(3, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Nums
		{
			get { return _Nums; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"FruitTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string FruitTime 
		{
			get { return _FruitTime;}
			set { _FruitTime = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"CrystalTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string CrystalTime 
		{
			get { return _CrystalTime;}
			set { _CrystalTime = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"FruitFreeNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int FruitFreeNum 
		{
			get { return _FruitFreeNum;}
			set { _FruitFreeNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1,
			
			[ProtoBuf.ProtoEnum(Name=@"TIME_ERROR", Value=2)]
			TIME_ERROR = 2
			}
	
	#endregion
}
}
