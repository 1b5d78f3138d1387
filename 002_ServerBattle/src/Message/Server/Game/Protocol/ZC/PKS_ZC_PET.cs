/*
 * Protobuf-net message describing one record with eight required fields numbered 1 to 8. One of
 * them, Strengthen, is the nested StrengthenInfo sub-message, which has three required ints of its
 * own. The serializer walks both types by field number and writes Strengthen as a length-prefixed
 * embedded message inside the outer one.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET")]
public class PKS_ZC_PET : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// DeadTime is plain text, and this type applies no time format to it.
        /// </summary>
        private string _DeadTime;
		private int _EquipIndex;
		private int _Level;
		private int _PileNum;
		/// <summary>
		/// Null until a StrengthenInfo is assigned, because nothing here creates one.
		/// </summary>
		private StrengthenInfo _Strengthen;
		private int _Type;
		private int _TypeId;
		private ulong _Uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DeadTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string DeadTime 
		{
			get { return _DeadTime;}
			set { _DeadTime = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"EquipIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int EquipIndex 
		{
			get { return _EquipIndex;}
			set { _EquipIndex = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PileNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int PileNum 
		{
			get { return _PileNum;}
			set { _PileNum = value;}
		}
			
		/// <summary>
		/// Encoded as an embedded message whose three ints are written inside it, each even when 0.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Strengthen", DataFormat = ProtoBuf.DataFormat.Default)]
		public StrengthenInfo Strengthen 
		{
			get { return _Strengthen;}
			set { _Strengthen = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
			
		/// <summary>
		/// A ulong in varint form, so any value up to 2^64-1 fits, taking one to ten bytes
		/// depending on its size.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Nested contract with its own field numbers 1 to 3, independent of the outer message's
		/// numbers. It also has its own extensionObject for unknown fields.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"StrengthenInfo")]
		public class StrengthenInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _Exp;
				/// <summary>
				/// ReiforceExp keeps that spelling in both the property and the contract name. Only
				/// number 2 reaches the wire.
				/// </summary>
				private int _ReiforceExp;
				private int _StarLevel;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Exp 
				{
					get { return _Exp;}
					set { _Exp = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ReiforceExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int ReiforceExp 
				{
					get { return _ReiforceExp;}
					set { _ReiforceExp = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StarLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int StarLevel 
				{
					get { return _StarLevel;}
					set { _StarLevel = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				/// <summary>
				/// Unknown fields inside the embedded message are kept here, separate from the
				/// outer message's store.
				/// </summary>
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
