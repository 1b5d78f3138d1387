/*
 * Protobuf-net reply with a repeated list of AbilityBook entries at tag 1 and a required result at
 * tag 2. The result is typed by a nested enum of five codes, numbered 0 to 4.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_RecastResult")]
public class PKS_ZC_RecastResult : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// books is created once and is never null. Decoding appends entries, and an empty list
        /// sends no tag 1, so a receiver sees the same thing as when no books are sent.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_AbilityBook> _books = new System.Collections.Generic.List<PKS_ZC_AbilityBook>();
		private PKS_ZC_RecastResult.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"books", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_AbilityBook> books
		{
			get { return _books; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_RecastResult.RESULT result 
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
		/// Both SUCCESS (0) and CHOOSE_SUCCESS (4) are declared alongside the failure codes, and
		/// passthru keeps any other number as it arrived.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_UNKNOWN", Value=1)]
			FAIL_UNKNOWN = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_BOOK_EXIST", Value=2)]
			NOT_BOOK_EXIST = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_INTELLIGENCE", Value=3)]
			NOT_ENOUGH_INTELLIGENCE = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"CHOOSE_SUCCESS", Value=4)]
			CHOOSE_SUCCESS = 4
			}
	
	#endregion
}
}
