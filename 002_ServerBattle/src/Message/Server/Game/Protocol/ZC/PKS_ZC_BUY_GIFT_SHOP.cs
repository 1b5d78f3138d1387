/*
 * Reply message with an Id and a Result code, both required so each is written even at zero. The
 * Result enum has SUCCESS as its only named member.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BUY_GIFT_SHOP")]
public class PKS_ZC_BUY_GIFT_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private int _Id;
		private PKS_ZC_BUY_GIFT_SHOP.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// An Id of 0 is still sent, as 08 00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_BUY_GIFT_SHOP.RESULT Result 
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
		/// EnumPassthru lets any other numeric result read into RESULT as it is, so code that
		/// switches on it needs a fallback branch.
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
