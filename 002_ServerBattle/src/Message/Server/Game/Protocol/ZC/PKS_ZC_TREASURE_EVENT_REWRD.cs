/*
 * Sends a Type plus two integer lists, Ids and Nums, as protobuf-net fields. The lists are
 * repeated, unpacked varints, and Type is required.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TREASURE_EVENT_REWRD")]
public class PKS_ZC_TREASURE_EVENT_REWRD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The two lists are independent: this class keeps no relation between their lengths or
        /// their order.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _Ids = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _Nums = new System.Collections.Generic.List<int>();
		private int _Type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Without IsPacked, each id is written with its own key and varint; for example, Ids [5,
		/// 7] becomes 08 05 08 07.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Ids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Ids
		{
			get { return _Ids; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Nums
		{
			get { return _Nums; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
