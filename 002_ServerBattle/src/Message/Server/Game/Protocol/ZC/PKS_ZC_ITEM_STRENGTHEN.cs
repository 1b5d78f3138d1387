/*
 * Protobuf-net contract holding a star level and a strengthen level, two int lists and a list of
 * PKS_ZC_BAPTIZE_NatureGrade entries, numbered 1 to 5. Only the two levels are required. The lists
 * are optional, so an empty one writes nothing.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_STRENGTHEN")]
public class PKS_ZC_ITEM_STRENGTHEN : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The two int lists are readonly and created here, so deserialization appends to the
        /// existing instance, and callers fill them through Add rather than by assignment.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _Mosaics = new System.Collections.Generic.List<int>();
		private int _StarLevel;
		private int _StrengthenLevel;
		private readonly System.Collections.Generic.List<int> _VipMosaics = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Unlike the int lists, this field is not readonly and has a setter, so callers may swap
		/// in a different list instance.
		/// </summary>
		private System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> _baptizes = new System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// The list is repeated and not packed, so each int is written with its own field-1 tag; an
		/// empty list adds no bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Mosaics", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Mosaics
		{
			get { return _Mosaics; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StarLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StarLevel 
		{
			get { return _StarLevel;}
			set { _StarLevel = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StrengthenLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StrengthenLevel 
		{
			get { return _StrengthenLevel;}
			set { _StrengthenLevel = value;}
		}
			
		[ProtoBuf.ProtoMember(4, Name=@"VipMosaics", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> VipMosaics
		{
			get { return _VipMosaics; }
		}
			
		/// <summary>
		/// DataFormat.Default lets protobuf-net encode each element in the default way for its
		/// type.
		/// </summary>
		[ProtoBuf.ProtoMember(5, Name=@"baptizes", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BAPTIZE_NatureGrade> baptizes
		{
			get { return _baptizes; }
			set { _baptizes = value; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
