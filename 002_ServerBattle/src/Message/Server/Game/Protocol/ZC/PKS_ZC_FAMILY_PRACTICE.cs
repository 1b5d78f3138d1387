/*
 * Declares a protobuf-net message of three required ints under tags 1 to 3, each written as a
 * varint.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_PRACTICE")]
public class PKS_ZC_FAMILY_PRACTICE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// All three fields are written even when 0, so the smallest encoding is six bytes: 0x08
        /// 0x00 0x10 0x00 0x18 0x00.
        /// </summary>
        private int _exp;
		private int _multiple;
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int exp 
		{
			get { return _exp;}
			set { _exp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"multiple", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int multiple 
		{
			get { return _multiple;}
			set { _multiple = value;}
		}
			
		/// <summary>
		/// A negative result takes ten bytes on the wire, since TwosComplement sign-extends ints to
		/// 64 bits.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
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
		
}
}
