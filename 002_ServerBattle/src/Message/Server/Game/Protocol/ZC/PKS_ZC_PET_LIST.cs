/*
 * Carries int counters, string fields and two repeated lists, Mounts and Pets, as one protobuf
 * message with field numbers 1 to 10. The scalar and string fields are IsRequired, so they are
 * written on every send even when they are zero. Neither list has a setter, so deserialization
 * fills the list instances created with the object. Fields the contract does not know are held in
 * extensionObject and written back out on re-serialization.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_LIST")]
public class PKS_ZC_PET_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Backing fields are declared in alphabetical order, not in wire order. Only the
        /// ProtoMember numbers decide the encoding.
        /// </summary>
        private int _CrystalNum;
		private int _CrystalTenNum;
		private string _CrystalTime;
		private int _FruitFreeNum;
		private int _FruitNum;
		private string _FruitTime;
		private string _LegendPetState;
		private readonly System.Collections.Generic.List<PKS_ZC_MOUNT_PET> _Mounts = new System.Collections.Generic.List<PKS_ZC_MOUNT_PET>();
		private string _PcCreateTime;
		private readonly System.Collections.Generic.List<PKS_ZC_PET> _Pets = new System.Collections.Generic.List<PKS_ZC_PET>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement is a plain varint: 127 takes one byte, 128 takes two, and any negative
		/// count takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CrystalNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CrystalNum 
		{
			get { return _CrystalNum;}
			set { _CrystalNum = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CrystalTenNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CrystalTenNum 
		{
			get { return _CrystalTenNum;}
			set { _CrystalTenNum = value;}
		}
			
		/// <summary>
		/// CrystalTime, FruitTime and PcCreateTime travel as length-prefixed UTF-8 strings. The
		/// message neither parses nor checks their content.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CrystalTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string CrystalTime 
		{
			get { return _CrystalTime;}
			set { _CrystalTime = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"FruitFreeNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int FruitFreeNum 
		{
			get { return _FruitFreeNum;}
			set { _FruitFreeNum = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"FruitNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int FruitNum 
		{
			get { return _FruitNum;}
			set { _FruitNum = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"FruitTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string FruitTime 
		{
			get { return _FruitTime;}
			set { _FruitTime = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"LegendPetState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string LegendPetState 
		{
			get { return _LegendPetState;}
			set { _LegendPetState = value;}
		}
			
		/// <summary>
		/// Mounts and Pets are the only members without IsRequired. Each entry is written as its
		/// own field 8 or field 10 record, so an empty list adds no bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(8, Name=@"Mounts", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_MOUNT_PET> Mounts
		{
			get { return _Mounts; }
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"PcCreateTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string PcCreateTime 
		{
			get { return _PcCreateTime;}
			set { _PcCreateTime = value;}
		}
			
		[ProtoBuf.ProtoMember(10, Name=@"Pets", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PET> Pets
		{
			get { return _Pets; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
