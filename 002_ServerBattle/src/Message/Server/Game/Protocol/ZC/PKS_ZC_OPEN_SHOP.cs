/*
 * Protobuf-net message with four members: a required int shop_type (field 1), a repeated int list
 * goods (field 2), a required string nextRefreshTime (field 3) and a required int refreshCost
 * (field 4).
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_OPEN_SHOP")]
public class PKS_ZC_OPEN_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private int _shop_type;
		/// <summary>
		/// Readonly and never null. With no IsPacked, each entry is written with its own tag, and
		/// an empty list adds nothing to the encoding.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _goods = new System.Collections.Generic.List<int>();
		private string _nextRefreshTime;
		private int _refreshCost;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shop_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int shop_type 
		{
			get { return _shop_type;}
			set { _shop_type = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"goods", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> goods
		{
			get { return _goods; }
		}
			
		/// <summary>
		/// Sent as a string, so this type does no time conversion. The value is null until set.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextRefreshTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string nextRefreshTime 
		{
			get { return _nextRefreshTime;}
			set { _nextRefreshTime = value;}
		}
			
		/// <summary>
		/// A signed varint that is written even when it is 0.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"refreshCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int refreshCost 
		{
			get { return _refreshCost;}
			set { _refreshCost = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
