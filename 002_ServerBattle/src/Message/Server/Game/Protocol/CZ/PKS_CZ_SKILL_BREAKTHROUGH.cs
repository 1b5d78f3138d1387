/*
 * Holds a single SkillId integer in a protobuf-net message, with nothing else serialized.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SKILL_BREAKTHROUGH")]
public class PKS_CZ_SKILL_BREAKTHROUGH : ProtoBuf.IExtensible
{
	#region Define
        private int _SkillId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Required tag 1 varint; because TwosComplement is used rather than ZigZag, -1 costs ten
		/// bytes while small positive ids take one.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SkillId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId 
		{
			get { return _SkillId;}
			set { _SkillId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
