/*
 * Bundles three PKS_ZC_AbiltyAttribute submessages, A1, A2 and A3, with two ints, positionid and
 * recastResultNum, and a Result enum, all required, under tags 1 to 6. The attributes nest
 * further: each PKS_ZC_AbiltyAttribute carries its own PKS_ZC_AbilityType, giving two levels of
 * length-prefixed submessages inside this one.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_AbilityBook")]
public class PKS_ZC_AbilityBook : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_AbiltyAttribute _A1;
		private PKS_ZC_AbiltyAttribute _A2;
		private PKS_ZC_AbiltyAttribute _A3;
		private int _positionid;
		private int _recastResultNum;
		private PKS_ZC_AbilityBook.Result _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A1 through A3 share one type but are distinct fields keyed by tags 1, 2 and 3. Moving an
		/// attribute from A2 to A3 changes which tag it travels under, not its inner bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"A1", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_AbiltyAttribute A1 
		{
			get { return _A1;}
			set { _A1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"A2", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_AbiltyAttribute A2 
		{
			get { return _A2;}
			set { _A2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"A3", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_AbiltyAttribute A3 
		{
			get { return _A3;}
			set { _A3 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"positionid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int positionid 
		{
			get { return _positionid;}
			set { _positionid = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"recastResultNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recastResultNum 
		{
			get { return _recastResultNum;}
			set { _recastResultNum = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_AbilityBook.Result result 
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
		/// Only RET_SUCCESS is declared. EnumPassthru keeps any other int, say 4, as (Result)4
		/// after deserialization.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"RET_SUCCESS", Value=0)]
			RET_SUCCESS = 0
			}
	
	#endregion
}
}
