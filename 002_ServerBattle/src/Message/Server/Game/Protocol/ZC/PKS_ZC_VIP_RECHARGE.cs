/*
 * Wide message of int counters and reward strings sent as one block: 39 required scalars under
 * tags 1 to 37, 39 and 40, and two repeated int lists under tags 38 and 41. Nothing here computes
 * or checks a value; protobuf-net reads and writes every member through the property attributes,
 * and tags it does not recognise are kept in the extension object for re-encoding. Because every
 * scalar is required, zeros and empty strings still cost their bytes, so only the lists can shrink
 * the message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_VIP_RECHARGE")]
public class PKS_ZC_VIP_RECHARGE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Fields are declared in the same order as the tags of their properties; encoding goes
        /// through the attributed properties, so renaming a field here alters nothing on the wire.
        /// </summary>
        private int _AddDiamond;
		private int _RechargeType;
		private int _accumulate_current;
		private int _accumulate_daily;
		/// <summary>
		/// Eight members are strings, seven of them in tags 1 to 15 and santo_fund_reward at 35;
		/// their contents pass through as length-prefixed bytes with no parsing in this class.
		/// </summary>
		private string _accumulate_diamond_reward;
		private string _accumulate_reward;
		private int _accumulate_total;
		private int _current_treasure;
		private int _current_treasure_receive;
		private string _daily_cost_diamond_reward;
		private string _daily_cost_reward;
		private string _daily_reward;
		private int _firstRechage;
		private string _growth_fund_reward;
		private string _privilege_gift_reward;
		private int _recharge10_reward;
		private int _recharge11_reward;
		private int _recharge12_reward;
		private int _recharge13_reward;
		/// <summary>
		/// recharge14 and recharge14_reward are distinct members with tags 20 and 21; recharge9 at
		/// 34 and recharge41 to recharge43 at 26 to 28 have no _reward partner in this class.
		/// </summary>
		private int _recharge14;
		private int _recharge14_reward;
		private int _recharge17_reward;
		private int _recharge1_reward;
		private int _recharge2_reward;
		private int _recharge3_reward;
		private int _recharge41;
		private int _recharge42;
		private int _recharge43;
		private int _recharge4_reward;
		private int _recharge5_reward;
		private int _recharge6_reward;
		private int _recharge7_reward;
		private int _recharge8_reward;
		private int _recharge9;
		private string _santo_fund_reward;
		private int _advanced_accumulate;
		private int _advanced_free_cnt;
		/// <summary>
		/// Readonly and created here, so charged_types is never null; protobuf-net adds each
		/// decoded int to this list, keeping order and duplicates, and reading into an existing
		/// instance appends rather than replaces.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _charged_types = new System.Collections.Generic.List<int>();
		private int _normal_accumulate;
		private int _normal_free_cnt;
		private readonly System.Collections.Generic.List<int> _vip_reward_levels = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tags 1 to 15 need a one-byte key, so with IsRequired a 0 here still costs two bytes: key
		/// 8 (1 &lt;&lt; 3 with varint wire type 0), then the byte 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AddDiamond", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int AddDiamond 
		{
			get { return _AddDiamond;}
			set { _AddDiamond = value;}
		}
			
		/// <summary>
		/// TwosComplement is a plain varint: 5 takes one byte, 300 takes two, and -1 sign-extends
		/// to ten, making negative values the largest encodings in this message.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RechargeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RechargeType 
		{
			get { return _RechargeType;}
			set { _RechargeType = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"accumulate_current", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int accumulate_current 
		{
			get { return _accumulate_current;}
			set { _accumulate_current = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"accumulate_daily", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int accumulate_daily 
		{
			get { return _accumulate_daily;}
			set { _accumulate_daily = value;}
		}
			
		/// <summary>
		/// An empty string still goes out as its key plus a zero length byte, two bytes for any tag
		/// up to 15.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"accumulate_diamond_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string accumulate_diamond_reward 
		{
			get { return _accumulate_diamond_reward;}
			set { _accumulate_diamond_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"accumulate_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string accumulate_reward 
		{
			get { return _accumulate_reward;}
			set { _accumulate_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"accumulate_total", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int accumulate_total 
		{
			get { return _accumulate_total;}
			set { _accumulate_total = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"current_treasure", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int current_treasure 
		{
			get { return _current_treasure;}
			set { _current_treasure = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"current_treasure_receive", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int current_treasure_receive 
		{
			get { return _current_treasure_receive;}
			set { _current_treasure_receive = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"daily_cost_diamond_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string daily_cost_diamond_reward 
		{
			get { return _daily_cost_diamond_reward;}
			set { _daily_cost_diamond_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"daily_cost_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string daily_cost_reward 
		{
			get { return _daily_cost_reward;}
			set { _daily_cost_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"daily_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string daily_reward 
		{
			get { return _daily_reward;}
			set { _daily_reward = value;}
		}
			
		/// <summary>
		/// The wire Name keeps the spelling firstRechage; a reader matches on tag 13, so renaming
		/// the C# property leaves the encoding unchanged, while changing the tag does not.
		/// </summary>
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"firstRechage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int firstRechage 
		{
			get { return _firstRechage;}
			set { _firstRechage = value;}
		}
			
		[ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"growth_fund_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string growth_fund_reward 
		{
			get { return _growth_fund_reward;}
			set { _growth_fund_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"privilege_gift_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string privilege_gift_reward 
		{
			get { return _privilege_gift_reward;}
			set { _privilege_gift_reward = value;}
		}
			
		/// <summary>
		/// From tag 16 on the key takes two bytes, because 16 &lt;&lt; 3 is 128 and one varint byte
		/// holds at most 127; each required int from here costs at least three bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"recharge10_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge10_reward 
		{
			get { return _recharge10_reward;}
			set { _recharge10_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"recharge11_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge11_reward 
		{
			get { return _recharge11_reward;}
			set { _recharge11_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"recharge12_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge12_reward 
		{
			get { return _recharge12_reward;}
			set { _recharge12_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"recharge13_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge13_reward 
		{
			get { return _recharge13_reward;}
			set { _recharge13_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"recharge14", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge14 
		{
			get { return _recharge14;}
			set { _recharge14 = value;}
		}
			
		[ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"recharge14_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge14_reward 
		{
			get { return _recharge14_reward;}
			set { _recharge14_reward = value;}
		}
			
		/// <summary>
		/// Tags within 1 to 35 follow the ASCII order of the names, which is why recharge17_reward
		/// (22) precedes recharge1_reward (23): '7' is 0x37 and sorts before '_' at 0x5F.
		/// </summary>
		[ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"recharge17_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge17_reward 
		{
			get { return _recharge17_reward;}
			set { _recharge17_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"recharge1_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge1_reward 
		{
			get { return _recharge1_reward;}
			set { _recharge1_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"recharge2_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge2_reward 
		{
			get { return _recharge2_reward;}
			set { _recharge2_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"recharge3_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge3_reward 
		{
			get { return _recharge3_reward;}
			set { _recharge3_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"recharge41", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge41 
		{
			get { return _recharge41;}
			set { _recharge41 = value;}
		}
			
		[ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"recharge42", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge42 
		{
			get { return _recharge42;}
			set { _recharge42 = value;}
		}
			
		[ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"recharge43", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge43 
		{
			get { return _recharge43;}
			set { _recharge43 = value;}
		}
			
		[ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"recharge4_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge4_reward 
		{
			get { return _recharge4_reward;}
			set { _recharge4_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"recharge5_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge5_reward 
		{
			get { return _recharge5_reward;}
			set { _recharge5_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"recharge6_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge6_reward 
		{
			get { return _recharge6_reward;}
			set { _recharge6_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"recharge7_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge7_reward 
		{
			get { return _recharge7_reward;}
			set { _recharge7_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"recharge8_reward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge8_reward 
		{
			get { return _recharge8_reward;}
			set { _recharge8_reward = value;}
		}
			
		[ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"recharge9", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recharge9 
		{
			get { return _recharge9;}
			set { _recharge9 = value;}
		}
			
		/// <summary>
		/// The only string past tag 15, so even when empty it costs three bytes: two for the key
		/// and one for the zero length.
		/// </summary>
		[ProtoBuf.ProtoMember(35, IsRequired = true, Name=@"santo_fund_reward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string santo_fund_reward 
		{
			get { return _santo_fund_reward;}
			set { _santo_fund_reward = value;}
		}
			
		/// <summary>
		/// Tags 36 to 41 start a second name-ordered run, advanced_accumulate through
		/// vip_reward_levels, so name order holds within each run but not across tags 35 and 36.
		/// </summary>
		[ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"advanced_accumulate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int advanced_accumulate 
		{
			get { return _advanced_accumulate;}
			set { _advanced_accumulate = value;}
		}
			
		[ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"advanced_free_cnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int advanced_free_cnt 
		{
			get { return _advanced_free_cnt;}
			set { _advanced_free_cnt = value;}
		}
			
		/// <summary>
		/// Not packed: each element gets its own two-byte key (38 &lt;&lt; 3 is 304) and a varint,
		/// so three values under 128 cost nine bytes; an empty list writes nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(38, Name=@"charged_types", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> charged_types
		{
			get { return _charged_types; }
		}
			
		[ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"normal_accumulate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int normal_accumulate 
		{
			get { return _normal_accumulate;}
			set { _normal_accumulate = value;}
		}
			
		[ProtoBuf.ProtoMember(40, IsRequired = true, Name=@"normal_free_cnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int normal_free_cnt 
		{
			get { return _normal_free_cnt;}
			set { _normal_free_cnt = value;}
		}
			
		/// <summary>
		/// Same encoding as charged_types, with key 41 &lt;&lt; 3 = 328, also two bytes; when tag
		/// 41 is absent, a reader is left with an empty list, not null.
		/// </summary>
		[ProtoBuf.ProtoMember(41, Name=@"vip_reward_levels", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> vip_reward_levels
		{
			get { return _vip_reward_levels; }
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Stores fields from tags this contract lacks, so an instance that is read and then
		/// written out again keeps them; GetExtensionObject creates it only when asked to.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
