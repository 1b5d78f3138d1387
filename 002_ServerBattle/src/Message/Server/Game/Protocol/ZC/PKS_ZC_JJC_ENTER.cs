/*
 * Protobuf-net contract holding five required ints (challenge CD, challenged time, highest rank,
 * rank and yesterday's rank) and two optional lists of CHALLENGER_INFO. Field numbers run 1 to 7
 * in alphabetical order of the wire names. An empty list writes nothing, while every int is
 * written even at 0.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_ENTER")]
public class PKS_ZC_JJC_ENTER : ProtoBuf.IExtensible
{
	#region Define
        private int _challengeCD;
		private int _challengedTime;
		/// <summary>
		/// Both lists are readonly and created here; deserialization and callers add to these same
		/// instances rather than assigning new ones.
		/// </summary>
		private readonly System.Collections.Generic.List<CHALLENGER_INFO> _challengerList = new System.Collections.Generic.List<CHALLENGER_INFO>();
		private int _highestRank;
		private int _rank;
		private readonly System.Collections.Generic.List<CHALLENGER_INFO> _topList = new System.Collections.Generic.List<CHALLENGER_INFO>();
		private int _yesterdayRank;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired forces each int onto the wire, so a value of 0 is sent explicitly rather than
		/// left out.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"challengeCD", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int challengeCD 
		{
			get { return _challengeCD;}
			set { _challengeCD = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"challengedTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int challengedTime 
		{
			get { return _challengedTime;}
			set { _challengedTime = value;}
		}
			
		/// <summary>
		/// Each CHALLENGER_INFO is written as its own repeated field-3 entry in list order; topList
		/// uses field 6 the same way.
		/// </summary>
		[ProtoBuf.ProtoMember(3, Name=@"challengerList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<CHALLENGER_INFO> challengerList
		{
			get { return _challengerList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"highestRank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int highestRank 
		{
			get { return _highestRank;}
			set { _highestRank = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		[ProtoBuf.ProtoMember(6, Name=@"topList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<CHALLENGER_INFO> topList
		{
			get { return _topList; }
		}
			
		/// <summary>
		/// A negative rank would take ten bytes as a TwosComplement varint; a rank such as 100
		/// takes one byte.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"yesterdayRank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int yesterdayRank 
		{
			get { return _yesterdayRank;}
			set { _yesterdayRank = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
