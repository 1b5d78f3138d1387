/*
 * Defines a protobuf-net message with three required fields: an integer cost in field 1, a string
 * in field 2 and an integer result code in field 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHANGE_NAME")]
public class PKS_ZC_CHANGE_NAME : ProtoBuf.IExtensible
{
	#region Define
        private int _costDiamond;
		/// <summary>
		/// Null until set. Strings go on the wire as length-prefixed UTF-8, so an empty name is
		/// still a present field of length zero.
		/// </summary>
		private string _name;
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"costDiamond", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int costDiamond 
		{
			get { return _costDiamond;}
			set { _costDiamond = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// A plain int rather than an enum, so no named result values limit what arrives here.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
