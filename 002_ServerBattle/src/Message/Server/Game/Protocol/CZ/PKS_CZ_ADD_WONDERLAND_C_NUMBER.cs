/*
 * Carries one required int, Number, as protobuf field 1 in plain varint form; unknown fields are
 * kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ADD_WONDERLAND_C_NUMBER")]
public class PKS_CZ_ADD_WONDERLAND_C_NUMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _Number;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Number 5 encodes as 08 05, and 0 is still written, as 08 00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Number 
		{
			get { return _Number;}
			set { _Number = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
