/*
 * Sends challenge_time, rank and a RESULT code as required varints under tags 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BATTLE_ENTER")]
public class PKS_ZC_BATTLE_ENTER : ProtoBuf.IExtensible
{
	#region Define
        private int _challenge_time;
		private int _rank;
		private PKS_ZC_BATTLE_ENTER.RESULT _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The int fields are not range-checked, and a value of 0 is still written because
		/// IsRequired emits defaults.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"challenge_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int challenge_time 
		{
			get { return _challenge_time;}
			set { _challenge_time = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_BATTLE_ENTER.RESULT result 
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
		
	#region Nested Types
		/// <summary>
		/// The only declared member is NO_JJC at 0, which makes it the default for result on a new
		/// instance. Any other code arrives intact because EnumPassthru is set, so this enum names
		/// one case rather than the full range of values.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NO_JJC", Value=0)]
			NO_JJC = 0
			}
	
	#endregion
}
}
