/*
 * Declares a protobuf-net message contract with four tagged fields. They are a repeated list of
 * PKS_ZC_FAMILY_ACCUMULATE_DAMAGE entries, one more entry of that type held apart from the list,
 * and two ints. Unknown tags read from the wire are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_ACCUMULATE_DAMAGE_LIST")]
public class PKS_ZC_FAMILY_DUNGEON_ACCUMULATE_DAMAGE_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The field is readonly and created up front, so the list is never null. Fill it with Add,
        /// since the property has no setter; the serializer also appends into it when reading.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_ACCUMULATE_DAMAGE> _Infos = new System.Collections.Generic.List<PKS_ZC_FAMILY_ACCUMULATE_DAMAGE>();
		private PKS_ZC_FAMILY_ACCUMULATE_DAMAGE _myself;
		private int _rank;
		private int _totle;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_ACCUMULATE_DAMAGE> Infos
		{
			get { return _Infos; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"myself", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FAMILY_ACCUMULATE_DAMAGE myself 
		{
			get { return _myself;}
			set { _myself = value;}
		}
			
		/// <summary>
		/// TwosComplement writes a plain varint. A rank of 3 goes out as tag byte 0x18 then 0x03,
		/// while a negative value takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int totle 
		{
			get { return _totle;}
			set { _totle = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
