/*
 * A key/value pair, with a string key as field 1 and an int value as field 2, both required.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PROPERTY")]
public class PKS_ZC_PROPERTY : ProtoBuf.IExtensible
{
	#region Define
        private string _key;
		private int _value;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = ProtoBuf.DataFormat.Default)]
		public string key 
		{
			get { return _key;}
			set { _key = value;}
		}
			
		/// <summary>
		/// The property is itself named value. Its setter still assigns the incoming value to the
		/// field _value, so it stores what callers pass.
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
