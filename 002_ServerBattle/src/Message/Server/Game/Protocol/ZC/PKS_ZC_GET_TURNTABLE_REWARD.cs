/*
 * Defines the protobuf-net contract for PKS_ZC_GET_TURNTABLE_REWARD, which carries four required
 * fields: Group and Id integers, an IsTen flag and a RESULT enum, under tags 1 to 4. All four are
 * written even when zero or false. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_TURNTABLE_REWARD")]
public class PKS_ZC_GET_TURNTABLE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Group;
		private int _Id;
		private bool _IsTen;
		private PKS_ZC_GET_TURNTABLE_REWARD.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Group 
		{
			get { return _Group;}
			set { _Group = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		/// <summary>
		/// A bool with DataFormat.Default is written as a varint 0 or 1, so IsTen always takes two
		/// bytes including its tag.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsTen", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsTen 
		{
			get { return _IsTen;}
			set { _IsTen = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_GET_TURNTABLE_REWARD.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// OK (0) is the default of _Result, so a freshly built message reports OK until it is set.
		/// ERROR is 1, and EnumPassthru admits other numbers too.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1
			}
	
	#endregion
}
}
