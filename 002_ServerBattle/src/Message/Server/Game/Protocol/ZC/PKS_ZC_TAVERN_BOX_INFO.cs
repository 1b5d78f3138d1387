/*
 * Sends three integers, Card1 to Card3, and a fourth, SpecialCard, as required protobuf-net fields
 * 1 to 4, with unrecognised wire data kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TAVERN_BOX_INFO")]
public class PKS_ZC_TAVERN_BOX_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// These are separate fields rather than a list, so exactly four values always travel, each
        /// written even when 0.
        /// </summary>
        private int _Card1;
		private int _Card2;
		private int _Card3;
		private int _SpecialCard;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Card1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Card1 
		{
			get { return _Card1;}
			set { _Card1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Card2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Card2 
		{
			get { return _Card2;}
			set { _Card2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Card3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Card3 
		{
			get { return _Card3;}
			set { _Card3 = value;}
		}
			
		/// <summary>
		/// SpecialCard is tag 4, key byte 0x20. Any further field needs a new tag after 4; existing
		/// tags must not be reused.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SpecialCard", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SpecialCard 
		{
			get { return _SpecialCard;}
			set { _SpecialCard = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
