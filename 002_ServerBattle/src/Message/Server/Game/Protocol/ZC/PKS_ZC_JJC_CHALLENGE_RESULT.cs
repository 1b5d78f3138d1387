/*
 * Protobuf-net contract holding two int lists, Ids and Nums, a required int isWin and a required
 * RESULT code, numbered 1 to 4. The lists are optional and readonly, so an empty list writes
 * nothing. Deserialization appends to the existing instances.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_CHALLENGE_RESULT")]
public class PKS_ZC_JJC_CHALLENGE_RESULT : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Ids and Nums are independent lists; this class does not check that their lengths are
        /// equal.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _Ids = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _Nums = new System.Collections.Generic.List<int>();
		private int _isWin;
		private PKS_ZC_JJC_CHALLENGE_RESULT.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Ids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Ids
		{
			get { return _Ids; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Nums
		{
			get { return _Nums; }
		}
			
		/// <summary>
		/// isWin is an int, not a bool, so it is sent as a varint; this class does not limit its
		/// values.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isWin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isWin 
		{
			get { return _isWin;}
			set { _isWin = value;}
		}
			
		/// <summary>
		/// Required, so Result is written even when it is 0 (SUCCESS).
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_JJC_CHALLENGE_RESULT.RESULT result 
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
		/// Nine named codes run from 0 to 8; EnumPassthru lets a 9 or higher through as an unnamed
		/// value, so a switch over RESULT needs a default case.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"RESET_CHALLENGER", Value=1)]
			RESET_CHALLENGER = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"CHALLENGED_TIME", Value=2)]
			CHALLENGED_TIME = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"STILL_CD", Value=3)]
			STILL_CD = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"IS_CHALLENGED", Value=4)]
			IS_CHALLENGED = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"ERROR", Value=5)]
			ERROR = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"IN_TEAM", Value=6)]
			IN_TEAM = 6,

			
			[ProtoBuf.ProtoEnum(Name=@"WRONG_UID", Value=7)]
			WRONG_UID = 7,

			
			[ProtoBuf.ProtoEnum(Name=@"WRONG_INDEX", Value=8)]
			WRONG_INDEX = 8
			}
	
	#endregion
}
}
