/*
 * Holds two required integers, targetID under field 1 and targetType under field 2, as one
 * protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_QUEST_WRAP")]
public class PKS_CZ_QUEST_WRAP : ProtoBuf.IExtensible
{
	#region Define
        private int _targetID;
		private int _targetType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// targetID 10 with targetType 2 encodes as 08 0A 10 02, and both pairs appear even when a
		/// value is zero.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int targetID 
		{
			get { return _targetID;}
			set { _targetID = value;}
		}
			
		/// <summary>
		/// Neither property checks its value, so any pairing of the two integers is accepted here.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int targetType 
		{
			get { return _targetType;}
			set { _targetType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
