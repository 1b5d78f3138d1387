/*
 * Declares a protobuf-net message with a repeated list of PKS_ZC_FAMILY_DUNGEON_STATE records
 * under tag 1 and four required scalar fields under tags 2 to 5. Each list entry is written as its
 * own length-delimited record carrying all nine of that type's fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_NOTIFY")]
public class PKS_ZC_FAMILY_NOTIFY : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list starts empty and has no setter. A message with no dungeon entries writes no tag
        /// 1 at all and decodes to an empty list.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_STATE> _dungeons = new System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_STATE>();
		private int _fild;
		private bool _hasApplication;
		private int _level;
		private int _title;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"dungeons", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_STATE> dungeons
		{
			get { return _dungeons; }
		}
			
		/// <summary>
		/// The fild field is written under tag 2 even when it is 0, because IsRequired forces
		/// default values out.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fild", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fild 
		{
			get { return _fild;}
			set { _fild = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hasApplication", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool hasApplication 
		{
			get { return _hasApplication;}
			set { _hasApplication = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"title", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int title 
		{
			get { return _title;}
			set { _title = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
