/*
 * Protobuf-net contract with four required members, a float, an int and two strings, at fields 1
 * to 4, plus an extension store for fields it does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_INTERACTION")]
public class PKS_CZ_INTERACTION : ProtoBuf.IExtensible
{
	#region Define
        private float _argFloat;
		private int _argInt;
		/// <summary>
		/// The two string fields start null on a new instance, since nothing initializes them.
		/// </summary>
		private string _argString;
		private string _message;
	#endregion
		

	#region Property
			
		/// <summary>
		/// argFloat always takes four fixed bytes, even when it is 0.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"argFloat", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float argFloat 
		{
			get { return _argFloat;}
			set { _argFloat = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"argInt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int argInt 
		{
			get { return _argInt;}
			set { _argInt = value;}
		}
			
		/// <summary>
		/// Strings are length-prefixed UTF-8, so an empty string costs just its tag byte and a zero
		/// length byte.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"argString", DataFormat = ProtoBuf.DataFormat.Default)]
		public string argString 
		{
			get { return _argString;}
			set { _argString = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"message", DataFormat = ProtoBuf.DataFormat.Default)]
		public string message 
		{
			get { return _message;}
			set { _message = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
