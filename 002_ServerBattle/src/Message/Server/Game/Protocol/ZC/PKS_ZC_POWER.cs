/*
 * Carries one required int, Power, as protobuf field 1, plus extension data for unknown fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_POWER")]
public class PKS_ZC_POWER : ProtoBuf.IExtensible
{
	#region Define
        private int _Power;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Varint width grows with the value: 1000 needs two bytes, 100000 needs three, and any
		/// negative value needs ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Power 
		{
			get { return _Power;}
			set { _Power = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
