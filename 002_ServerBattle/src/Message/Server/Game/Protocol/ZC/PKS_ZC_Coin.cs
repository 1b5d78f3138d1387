/*
 * Defines a protobuf-net message pairing an int type with an int value, both required.
 * PKS_ZC_Currencies carries a list of these.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_Coin")]
public class PKS_ZC_Coin : ProtoBuf.IExtensible
{
	#region Define
        private int _type;
		private int _value;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type 
		{
			get { return _type;}
			set { _type = value;}
		}
			
		/// <summary>
		/// The setter's parameter is also named value, which refers to the incoming argument. The
		/// assignment therefore stores the new number in _value, not the property itself.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int value 
		{
			get { return _value;}
			set { _value = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
