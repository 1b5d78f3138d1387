/*
 * Carries one integer, skillstart, as the only serialized member of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SKILL_SKILLSTART")]
public class PKS_CZ_SKILL_SKILLSTART : ProtoBuf.IExtensible
{
	#region Define
        private int _skillstart;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag 1 varint, written even when 0 because IsRequired is set; a value of 127 still fits
		/// in one byte, while 128 needs two.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillstart", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skillstart 
		{
			get { return _skillstart;}
			set { _skillstart = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
