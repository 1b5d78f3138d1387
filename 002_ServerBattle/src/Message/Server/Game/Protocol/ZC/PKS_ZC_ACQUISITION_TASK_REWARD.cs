/*
 * Bundles a reward record for protobuf-net: four numbered experience amounts, a gem id and five
 * boolean flags, all required at tags 1 to 10. The flags and amounts are independent. Nothing in
 * this type derives one from another or checks that a set flag matches a nonzero amount.
 * Unrecognised fields pass through via the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACQUISITION_TASK_REWARD")]
public class PKS_ZC_ACQUISITION_TASK_REWARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Declarations and tags both follow alphabetical order. A new field must take tag 11 or
        /// higher rather than renumbering the existing tags, or peers will decode values into the
        /// wrong members.
        /// </summary>
        private bool _ClanFightingWinnersAddExp;
		/// <summary>
		/// Exp1 to Exp4 are four separate required ints. Each is written on every message, even
		/// when it is zero.
		/// </summary>
		private int _Exp1;
		private int _Exp2;
		private int _Exp3;
		private int _Exp4;
		private int _GemId;
		private bool _LowerCampAddExp;
		private bool _NoDeadAddExp;
		private bool _TeamHasSameClanAddExp;
		private bool _TeamHasSameClanLowLevelAddExp;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The booleans are required too, so false is sent explicitly and a reader always gets a
		/// definite value for each flag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ClanFightingWinnersAddExp", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool ClanFightingWinnersAddExp 
		{
			get { return _ClanFightingWinnersAddExp;}
			set { _ClanFightingWinnersAddExp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Exp1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp1 
		{
			get { return _Exp1;}
			set { _Exp1 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Exp2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp2 
		{
			get { return _Exp2;}
			set { _Exp2 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Exp3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp3 
		{
			get { return _Exp3;}
			set { _Exp3 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Exp4", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp4 
		{
			get { return _Exp4;}
			set { _Exp4 = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"GemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int GemId 
		{
			get { return _GemId;}
			set { _GemId = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"LowerCampAddExp", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool LowerCampAddExp 
		{
			get { return _LowerCampAddExp;}
			set { _LowerCampAddExp = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"NoDeadAddExp", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool NoDeadAddExp 
		{
			get { return _NoDeadAddExp;}
			set { _NoDeadAddExp = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"TeamHasSameClanAddExp", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool TeamHasSameClanAddExp 
		{
			get { return _TeamHasSameClanAddExp;}
			set { _TeamHasSameClanAddExp = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"TeamHasSameClanLowLevelAddExp", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool TeamHasSameClanLowLevelAddExp 
		{
			get { return _TeamHasSameClanLowLevelAddExp;}
			set { _TeamHasSameClanLowLevelAddExp = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
