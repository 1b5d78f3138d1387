/*
 * Bundles eleven fields into one protobuf-net message: a string list, an int list, one string and
 * eight required ints. Tags follow the alphabetical order of the property names, from Args at 1 to
 * Uid at 11, and the peer must use the same numbers. Unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_SELECT")]
public class PKS_ZC_LOVER_SELECT : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly with no setter, so protobuf-net appends incoming strings to this same instance;
        /// merging into a reused object adds to whatever it already held.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _Args = new System.Collections.Generic.List<string>();
		private int _Camp;
		private int _Identity;
		private string _Name;
		/// <summary>
		/// Unlike Args, this field is not readonly and Nums has a setter, so code may swap in
		/// another list; the serializer writes whichever list the property returns at that moment.
		/// </summary>
		private System.Collections.Generic.List<int> _Nums = new System.Collections.Generic.List<int>();
		private int _RewardId;
		private int _RewardNum;
		private int _SelectIndex;
		private int _State;
		private int _TotalDiamond;
		private int _Uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Args", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> Args
		{
			get { return _Args; }
		}
			
		/// <summary>
		/// Required, so it is written as a varint even when zero; under TwosComplement a negative
		/// value takes ten bytes. The other required ints below follow the same rule.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Camp 
		{
			get { return _Camp;}
			set { _Camp = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Identity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Identity 
		{
			get { return _Identity;}
			set { _Identity = value;}
		}
			
		/// <summary>
		/// Written under tag 4 as a length-prefixed UTF-8 string.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value;}
		}
			
		/// <summary>
		/// Repeated and unpacked: each entry gets its own tag-5 varint, so three small entries cost
		/// three tag bytes plus three value bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(5, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Nums
		{
			get { return _Nums; }
			set { _Nums = value; }
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"RewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardId 
		{
			get { return _RewardId;}
			set { _RewardId = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"RewardNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardNum 
		{
			get { return _RewardNum;}
			set { _RewardNum = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"SelectIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SelectIndex 
		{
			get { return _SelectIndex;}
			set { _SelectIndex = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"State", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int State 
		{
			get { return _State;}
			set { _State = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"TotalDiamond", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TotalDiamond 
		{
			get { return _TotalDiamond;}
			set { _TotalDiamond = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Uid 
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
		
}
}
