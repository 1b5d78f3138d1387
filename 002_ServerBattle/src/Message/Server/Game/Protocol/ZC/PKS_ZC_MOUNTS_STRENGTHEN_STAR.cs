/*
 * Has the same shape as the level-strengthening reply: a two-value RESULT and a required Info
 * holding mount strengthening data.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MOUNTS_STRENGTHEN_STAR")]
public class PKS_ZC_MOUNTS_STRENGTHEN_STAR : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_MOUNTS_STRENGTHEN_STAR.RESULT _Result;
		private PKS_ZC_PET_MOUNTS_STRENGTHEN _Info;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This RESULT is its own nested enum, distinct from PKS_ZC_MOUNTS_STRENGTHEN_LEVEL.RESULT,
		/// even though both map SUCCESS to 0 and ERROR to 1. The two cannot be assigned to each
		/// other without a cast.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_MOUNTS_STRENGTHEN_STAR.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_MOUNTS_STRENGTHEN Info 
		{
			get { return _Info;}
			set { _Info = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1
			}
	
	#endregion
}
}
