/*
 * Serializes a job-change message with protobuf-net: a string job, an int sex and a RESULT
 * outcome, all required at tags 1 to 3. Unknown fields received with the message survive round
 * trips through the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CC_CHANGEJOB")]
public class PKS_CC_CHANGEJOB : ProtoBuf.IExtensible
{
	#region Define
        private string _job;
		private PKS_CC_CHANGEJOB.RESULT _result;
		private int _sex;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.Default)]
		public string job 
		{
			get { return _job;}
			set { _job = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CC_CHANGEJOB.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int sex 
		{
			get { return _sex;}
			set { _sex = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// RESULT declares only SUCCESS, at 0. Because of EnumPassthru, any other number decoded
		/// from the wire is kept as a raw enum value rather than rejected.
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
