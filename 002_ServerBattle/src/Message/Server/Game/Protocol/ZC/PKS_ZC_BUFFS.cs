/*
 * Wire message pairing an owner id with a list of PKS_ZC_BUFF_ITEM entries. Buffs is repeated tag
 * 1 and OwnerId is required tag 2, so OwnerId is written even when zero, while an empty Buffs list
 * writes nothing.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BUFFS")]
public class PKS_ZC_BUFFS : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// There is no setter, so callers fill or clear this existing list rather than replacing
        /// it.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_BUFF_ITEM> _Buffs = new System.Collections.Generic.List<PKS_ZC_BUFF_ITEM>();
		private int _OwnerId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Buffs", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BUFF_ITEM> Buffs
		{
			get { return _Buffs; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"OwnerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int OwnerId 
		{
			get { return _OwnerId;}
			set { _OwnerId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
