/*
 * Bundles a required BuyNum integer with two required flags, IsDiamond and IsFree, in one
 * protobuf-net message under fields 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PET_TREASURE")]
public class PKS_CZ_PET_TREASURE : ProtoBuf.IExtensible
{
	#region Define
        private int _BuyNum;
		private bool _IsDiamond;
		private bool _IsFree;
	#endregion
		

	#region Property
			
		/// <summary>
		/// BuyNum is written as given with no lower bound, and a negative value encodes as ten
		/// varint bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BuyNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int BuyNum 
		{
			get { return _BuyNum;}
			set { _BuyNum = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsDiamond", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsDiamond 
		{
			get { return _IsDiamond;}
			set { _IsDiamond = value;}
		}
			
		/// <summary>
		/// IsFree takes key 0x18, so BuyNum 1, IsDiamond true and IsFree false encode as 08 01 10
		/// 01 18 00.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsFree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsFree 
		{
			get { return _IsFree;}
			set { _IsFree = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
