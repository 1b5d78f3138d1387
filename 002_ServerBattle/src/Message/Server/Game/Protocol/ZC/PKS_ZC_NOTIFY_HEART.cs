/*
 * Protobuf-net message holding one required string, name, as field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NOTIFY_HEART")]
public class PKS_ZC_NOTIFY_HEART : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Null until assigned. As a Default-format string, the value is sent as UTF-8 bytes with a
        /// length prefix.
        /// </summary>
        private string _name;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
