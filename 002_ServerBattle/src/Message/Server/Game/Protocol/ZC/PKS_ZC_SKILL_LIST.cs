/*
 * Holds six skill ids in fixed slots SkillId1 to SkillId6. Each is a required varint at the tag
 * matching its slot number, and unknown fields are retained in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SKILL_LIST")]
public class PKS_ZC_SKILL_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The slots are separate fields, not a list, so the count is fixed at six and every slot
        /// is always sent, including those left at 0.
        /// </summary>
        private int _SkillId1;
		private int _SkillId2;
		private int _SkillId3;
		private int _SkillId4;
		private int _SkillId5;
		private int _SkillId6;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag n holds SkillIdn; for example, SkillId3 = 1001 is written as key 0x18 followed by
		/// the two-byte varint E9 07.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SkillId1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId1 
		{
			get { return _SkillId1;}
			set { _SkillId1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SkillId2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId2 
		{
			get { return _SkillId2;}
			set { _SkillId2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SkillId3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId3 
		{
			get { return _SkillId3;}
			set { _SkillId3 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SkillId4", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId4 
		{
			get { return _SkillId4;}
			set { _SkillId4 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"SkillId5", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId5 
		{
			get { return _SkillId5;}
			set { _SkillId5 = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"SkillId6", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId6 
		{
			get { return _SkillId6;}
			set { _SkillId6 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
