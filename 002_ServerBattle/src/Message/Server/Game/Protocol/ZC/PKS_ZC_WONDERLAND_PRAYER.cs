/*
 * Reply message with a state string, three integer counters and a Result typed by the nested
 * RESULT enum, whose only declared member is SUCCESS = 0. The enum is written as its integer value
 * under tag 4, like the int fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WONDERLAND_PRAYER")]
public class PKS_ZC_WONDERLAND_PRAYER : ProtoBuf.IExtensible
{
	#region Define
        private string _MonsterState;
		private int _PrayDegree;
		private int _RedemptionNumber;
		/// <summary>
		/// Defaults to SUCCESS because that is the enum's zero value, so a new instance reports
		/// SUCCESS until Result is set.
		/// </summary>
		private PKS_ZC_WONDERLAND_PRAYER.RESULT _Result;
		private int _RewardCount;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MonsterState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string MonsterState 
		{
			get { return _MonsterState;}
			set { _MonsterState = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PrayDegree", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int PrayDegree 
		{
			get { return _PrayDegree;}
			set { _PrayDegree = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RedemptionNumber", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RedemptionNumber 
		{
			get { return _RedemptionNumber;}
			set { _RedemptionNumber = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_WONDERLAND_PRAYER.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"RewardCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardCount 
		{
			get { return _RewardCount;}
			set { _RewardCount = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets protobuf-net accept and emit Result values other than 0 without an
		/// error, so a reply with an undeclared code still decodes, and callers see it as an
		/// unnamed RESULT value.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
