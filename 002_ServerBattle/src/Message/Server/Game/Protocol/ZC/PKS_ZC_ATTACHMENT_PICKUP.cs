/*
 * Holds a single Results enum under required tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ATTACHMENT_PICKUP")]
public class PKS_ZC_ATTACHMENT_PICKUP : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ATTACHMENT_PICKUP.Results _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The enum is sent as its underlying int. RES_SUCC is 0, so with IsRequired the pair 08 00
		/// is written for that result.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ATTACHMENT_PICKUP.Results Result 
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
		/// EnumPassthru lets unlisted codes through deserialization unchanged, so a receiver may
		/// hold a Results value that matches no named member.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Results", EnumPassthru = true)]
		public enum Results
		{
			
			[ProtoBuf.ProtoEnum(Name=@"RES_SUCC", Value=0)]
			RES_SUCC = 0
			}
	
	#endregion
}
}
