/*
 * Carries one required int, CardUid, at tag 1, the same number and type as CardUid in
 * PKS_ZC_MONSTERCARD_EQUIP, so that field decodes the same way in both messages.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_UNEQUIP")]
public class PKS_ZC_MONSTERCARD_UNEQUIP : ProtoBuf.IExtensible
{
	#region Define
        private int _CardUid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CardUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CardUid 
		{
			get { return _CardUid;}
			set { _CardUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
