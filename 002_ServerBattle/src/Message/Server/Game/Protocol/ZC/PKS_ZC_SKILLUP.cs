/*
 * Returns a RESULT code together with a skill id and skill level as three required protobuf-net
 * fields, tags 1 to 3. Unknown fields go to extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SKILLUP")]
public class PKS_ZC_SKILLUP : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_SKILLUP.RESULT _Result;
		private int _skillid;
		private int _skilllevel;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written as a varint of its enum number, so the default OK encodes as key byte 0x08
		/// followed by 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_SKILLUP.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skillid 
		{
			get { return _skillid;}
			set { _skillid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skilllevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skilllevel 
		{
			get { return _skilllevel;}
			set { _skilllevel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// OK (0) is the only named value; EnumPassthru keeps any other number instead of rejecting
		/// it.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
			OK = 0
			}
	
	#endregion
}
}
