/*
 * Wraps one required int, Card, under tag 1 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_REINFORCE")]
public class PKS_ZC_MONSTERCARD_REINFORCE : ProtoBuf.IExtensible
{
	#region Define
        private int _Card;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Named Card where the equip and unequip messages use CardUid; the wire carries only the
		/// number 1, so the names need not match.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Card", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Card 
		{
			get { return _Card;}
			set { _Card = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
