/*
 * Aggregates four sub-messages into one protobuf-net message: currencies, the full character info,
 * a nature list and the stat block. Each nested message is length-delimited under tags 1 to 4.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHAR_ALL_INFO")]
public class PKS_ZC_CHAR_ALL_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// These references are not allocated here, so each one stays null until a caller assigns
        /// it or decoding supplies it.
        /// </summary>
        private PKS_ZC_Currencies _currencies;
		private PKS_ZC_CHARACTER_INFO _info;
		private PKS_ZC_NATURELIST _nature;
		private PKS_ZC_CHARACTER_STAT _stat;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currencies", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_Currencies currencies 
		{
			get { return _currencies;}
			set { _currencies = value;}
		}
			
		/// <summary>
		/// The nested character info is embedded whole, so any change to its layout also changes
		/// the bytes inside this field.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_INFO info 
		{
			get { return _info;}
			set { _info = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nature", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_NATURELIST nature 
		{
			get { return _nature;}
			set { _nature = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stat", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_STAT stat 
		{
			get { return _stat;}
			set { _stat = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
