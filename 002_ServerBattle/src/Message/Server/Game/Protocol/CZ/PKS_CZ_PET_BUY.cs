/*
 * A protobuf-net message with one required pet_id integer, written as a varint under field 1 on
 * every serialization.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PET_BUY")]
public class PKS_CZ_PET_BUY : ProtoBuf.IExtensible
{
	#region Define
        private int _pet_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, pet_id = 0 still yields the two bytes 08 00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pet_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int pet_id 
		{
			get { return _pet_id;}
			set { _pet_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
