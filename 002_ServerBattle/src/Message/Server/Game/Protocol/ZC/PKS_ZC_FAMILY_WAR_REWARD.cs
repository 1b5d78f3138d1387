/*
 * Packs a result record into one protobuf-net message holding four scalar ints, two strings and
 * four repeated lists under tags 1 to 11. The two PKS_ZC_FAMILY_WAR_ITEM lists and the two
 * PKS_ZC_REWARD_ITEM lists are get-only, so callers add entries to them and they are never null.
 * Every scalar is required and always written. Tags received from a peer that this contract does
 * not declare are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_REWARD")]
public class PKS_ZC_FAMILY_WAR_REWARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Count under tag 1 is a single int, separate from the CountItems list under tag 2; no
        /// code in this class links the two, so they agree only if whoever fills the object keeps
        /// them in step.
        /// </summary>
        private int _Count;
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> _CountItems = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM>();
		/// <summary>
		/// IsWin is an int, not a bool, so any integer can travel in it, and this class attaches no
		/// meaning to particular values.
		/// </summary>
		private int _IsWin;
		private int _Source;
		/// <summary>
		/// SourceItems and both reward lists are readonly instances, and decoding into an object
		/// that already has entries appends to them, so use a fresh instance for each message.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> _SourceItems = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _SourceRewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _WarRewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private string _fname1;
		private string _fname2;
		private int _source1;
		private int _source2;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Count 
		{
			get { return _Count;}
			set { _Count = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"CountItems", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> CountItems
		{
			get { return _CountItems; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsWin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int IsWin 
		{
			get { return _IsWin;}
			set { _IsWin = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Source", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Source 
		{
			get { return _Source;}
			set { _Source = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"SourceItems", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> SourceItems
		{
			get { return _SourceItems; }
		}
			
		[ProtoBuf.ProtoMember(6, Name=@"SourceRewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> SourceRewards
		{
			get { return _SourceRewards; }
		}
			
		[ProtoBuf.ProtoMember(7, Name=@"WarRewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> WarRewards
		{
			get { return _WarRewards; }
		}
			
		/// <summary>
		/// The fields fname1, fname2, source1 and source2 under tags 8 to 11 are independent, and
		/// nothing in this class requires fname1 to go with source1 or fname2 with source2.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"fname1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string fname1 
		{
			get { return _fname1;}
			set { _fname1 = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"fname2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string fname2 
		{
			get { return _fname2;}
			set { _fname2 = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"source1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int source1 
		{
			get { return _source1;}
			set { _source1 = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"source2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int source2 
		{
			get { return _source2;}
			set { _source2 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
