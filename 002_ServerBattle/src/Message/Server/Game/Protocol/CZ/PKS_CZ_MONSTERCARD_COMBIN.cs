/*
 * Carries two required ints through protobuf-net, CardId in field 1 and Type in field 2, plus
 * storage for unknown fields.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_MONSTERCARD_COMBIN")]
public class PKS_CZ_MONSTERCARD_COMBIN : ProtoBuf.IExtensible
{
	#region Define
        private int _CardId;
		private int _Type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CardId 
		{
			get { return _CardId;}
			set { _CardId = value;}
		}
			
		/// <summary>
		/// Type is a plain int with no enum mapping, so any value is accepted; a negative one costs
		/// ten bytes on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
