/*
 * Declares a protobuf-net message with two repeated lists of PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM under
 * tags 1 and 2 and one required int under tag 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_VIEW")]
public class PKS_ZC_FAMILY_DUNGEON_VIEW : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Current and Single have the same element type, so only the tag number tells a reader
        /// which list an entry belongs to. Swapping their tags would silently move entries from one
        /// list to the other.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM> _Current = new System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM> _Single = new System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM>();
		private int _pcNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Current", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM> Current
		{
			get { return _Current; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Single", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM> Single
		{
			get { return _Single; }
		}
			
		/// <summary>
		/// The pcNum field is sent separately from the lists, and nothing here ties it to either
		/// list's Count.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pcNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int pcNum 
		{
			get { return _pcNum;}
			set { _pcNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
