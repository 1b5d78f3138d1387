/*
 * Carries a CAPTCHA string, an ip string and an int port, all required, as fields 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_OTHER_ZONE")]
public class PKS_ZC_ENTER_OTHER_ZONE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The address is split into an ip string and a separate port number, so a consumer must
        /// combine them; nothing here checks the port range 0 to 65535 or the ip format.
        /// </summary>
        private string _CAPTCHA;
		private string _ip;
		private int _port;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CAPTCHA", DataFormat = ProtoBuf.DataFormat.Default)]
		public string CAPTCHA 
		{
			get { return _CAPTCHA;}
			set { _CAPTCHA = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ip", DataFormat = ProtoBuf.DataFormat.Default)]
		public string ip 
		{
			get { return _ip;}
			set { _ip = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int port 
		{
			get { return _port;}
			set { _port = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
