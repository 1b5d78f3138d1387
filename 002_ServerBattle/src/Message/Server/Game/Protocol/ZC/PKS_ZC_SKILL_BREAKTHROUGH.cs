/*
 * Reports a RESULT code, a SkillId and a NextId as required protobuf-net fields. Wire order
 * follows tag numbers 1 to 3, which are NextId, Result and SkillId, the alphabetical order of the
 * names.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SKILL_BREAKTHROUGH")]
public class PKS_ZC_SKILL_BREAKTHROUGH : ProtoBuf.IExtensible
{
	#region Define
        private int _NextId;
		private PKS_ZC_SKILL_BREAKTHROUGH.RESULT _Result;
		private int _SkillId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"NextId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int NextId 
		{
			get { return _NextId;}
			set { _NextId = value;}
		}
			
		/// <summary>
		/// Result sits at tag 2 between the two ids. All three are varints, so swapping tags would
		/// still parse but would silently mix up the values.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_SKILL_BREAKTHROUGH.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SkillId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
		
	#region Nested Types
		/// <summary>
		/// SUCCESS (0) is the only declared member; with EnumPassthru a peer sending another number
		/// still deserializes, leaving an undeclared RESULT value.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
