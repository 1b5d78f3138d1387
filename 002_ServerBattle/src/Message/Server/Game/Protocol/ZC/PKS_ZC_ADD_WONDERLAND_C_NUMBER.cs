/*
 * Carries two required fields through protobuf-net: an int Number under tag 1 and a RESULT code
 * under tag 2, both written as plain varints.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ADD_WONDERLAND_C_NUMBER")]
public class PKS_ZC_ADD_WONDERLAND_C_NUMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _Number;
		private PKS_ZC_ADD_WONDERLAND_C_NUMBER.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Number 
		{
			get { return _Number;}
			set { _Number = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ADD_WONDERLAND_C_NUMBER.RESULT Result 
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
		/// EnumPassthru lets a Result value outside the declared members, such as 3, deserialize as
		/// (RESULT)3 instead of failing, so callers should not assume SUCCESS is the only value
		/// they will see.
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
