/*
 * Carries a command number, a string named now and any number of string arguments as one
 * protobuf-net message. Each property maps to a fixed field tag, and extensionObject keeps fields
 * this class does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SEND")]
public class PKS_ZC_SEND : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Repeated field with no setter: protobuf-net fills the existing list on read, each string
        /// is written as its own tag-1 entry, and an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _argsString = new System.Collections.Generic.List<string>();
		private int _commandID;
		private string _now;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"argsString", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> argsString
		{
			get { return _argsString; }
		}
			
		/// <summary>
		/// Required, so it is written even when 0. TwosComplement is a plain varint: 5 takes one
		/// byte, but any negative value takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"commandID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int commandID 
		{
			get { return _commandID;}
			set { _commandID = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"now", DataFormat = ProtoBuf.DataFormat.Default)]
		public string now 
		{
			get { return _now;}
			set { _now = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
