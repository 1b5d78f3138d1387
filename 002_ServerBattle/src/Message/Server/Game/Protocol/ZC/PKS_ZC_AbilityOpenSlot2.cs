/*
 * Pairs an int positionid (tag 1) with a RESULT code (tag 2), both required plain varints.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_AbilityOpenSlot2")]
public class PKS_ZC_AbilityOpenSlot2 : ProtoBuf.IExtensible
{
	#region Define
        private int _positionid;
		private PKS_ZC_AbilityOpenSlot2.RESULT _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// positionid has no range check here; whatever int is set is encoded as-is.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"positionid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int positionid 
		{
			get { return _positionid;}
			set { _positionid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_AbilityOpenSlot2.RESULT result 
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
		/// RESULT declares four codes, 0 to 3. SUCCESS is 0 and is the default for a new instance,
		/// so a result left unset goes out as success. Any other value, such as 7, still
		/// deserializes because EnumPassthru is on, so code that switches on result needs a default
		/// branch.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"ALREADY_OPEN", Value=1)]
			ALREADY_OPEN = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_BOOK_EXIST", Value=2)]
			NOT_BOOK_EXIST = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=3)]
			NOT_ENOUGH_DIAMOND = 3
			}
	
	#endregion
}
}
