/*
 * Carries a bundle: a list of PKS_ZC_EMAILITEM entries, a GiftShopNewItems count, a
 * PKS_ZC_PET_MOUNTS_STRENGTHEN sub-message, a list of PKS_ZC_SKILL_EW, a challangeHasNew int, a
 * list of PKS_ZC_ITEM and a RESULT code. The three lists are getter-only and filled in place on
 * read; the other four members are marked required.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_WORLD")]
public class PKS_ZC_ENTER_WORLD : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_EMAILITEM> _EmailItems = new System.Collections.Generic.List<PKS_ZC_EMAILITEM>();
		private int _GiftShopNewItems;
		/// <summary>
		/// MountStrengthen starts null and stays null after a read that lacks field 3.
		/// </summary>
		private PKS_ZC_PET_MOUNTS_STRENGTHEN _MountStrengthen;
		private readonly System.Collections.Generic.List<PKS_ZC_SKILL_EW> _Skill = new System.Collections.Generic.List<PKS_ZC_SKILL_EW>();
		private int _challangeHasNew;
		private readonly System.Collections.Generic.List<PKS_ZC_ITEM> _items_list = new System.Collections.Generic.List<PKS_ZC_ITEM>();
		/// <summary>
		/// Member 0 of this RESULT is FAIL_NO_ZONE and there is no SUCCESS member, so a freshly
		/// built message reports FAIL_NO_ZONE unless result is assigned.
		/// </summary>
		private PKS_ZC_ENTER_WORLD.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"EmailItems", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EMAILITEM> EmailItems
		{
			get { return _EmailItems; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GiftShopNewItems", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int GiftShopNewItems 
		{
			get { return _GiftShopNewItems;}
			set { _GiftShopNewItems = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"MountStrengthen", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_MOUNTS_STRENGTHEN MountStrengthen 
		{
			get { return _MountStrengthen;}
			set { _MountStrengthen = value;}
		}
			
		[ProtoBuf.ProtoMember(4, Name=@"Skill", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_SKILL_EW> Skill
		{
			get { return _Skill; }
		}
			
		/// <summary>
		/// challangeHasNew and GiftShopNewItems are ints on the wire, so any number, negative
		/// included, passes; 0 is still written because both are required.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"challangeHasNew", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int challangeHasNew 
		{
			get { return _challangeHasNew;}
			set { _challangeHasNew = value;}
		}
			
		[ProtoBuf.ProtoMember(6, Name=@"items_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ITEM> items_list
		{
			get { return _items_list; }
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_WORLD.RESULT result 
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
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru keeps an unlisted number such as 3 as (RESULT)3 instead of failing the
		/// read.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_ZONE", Value=0)]
			FAIL_NO_ZONE = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_CHARACTER", Value=1)]
			FAIL_NO_CHARACTER = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FREEZE", Value=2)]
			FREEZE = 2
			}
	
	#endregion
}
}
