/*
 * Quest list message contract serialized with protobuf-net. It has four single nested messages at
 * tags 1, 2, 4 and 8 and four repeated quest lists at tags 3, 5, 6 and 7. The single members have
 * public setters. The lists are created once and exposed without setters, so callers and the
 * deserializer fill them in place.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_QUEST_LIST")]
public class PKS_ZC_QUEST_LIST : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ACQUISITION_TASK _AcquisitionManager;
		private PKS_ZC_QUEST _AcquisitionTask;
		/// <summary>
		/// Repeated members are readonly and created with the object, so their getters never return
		/// null. Protobuf-net appends each decoded element to the existing list, and an empty list
		/// puts nothing on the wire.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _ActicityList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private PKS_ZC_ACTIVITY_VALUE _ActicityValue;
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _BranchList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _CampDailyList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _MainList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private PKS_ZC_QUEST _Treasure;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net always write tags 1, 2, 4 and 8. Unlike the lists, these
		/// members hold references that start out null until assigned.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AcquisitionManager", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_ACQUISITION_TASK AcquisitionManager 
		{
			get { return _AcquisitionManager;}
			set { _AcquisitionManager = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AcquisitionTask", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_QUEST AcquisitionTask 
		{
			get { return _AcquisitionTask;}
			set { _AcquisitionTask = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"ActicityList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> ActicityList
		{
			get { return _ActicityList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ActicityValue", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_ACTIVITY_VALUE ActicityValue 
		{
			get { return _ActicityValue;}
			set { _ActicityValue = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"BranchList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> BranchList
		{
			get { return _BranchList; }
		}
			
		[ProtoBuf.ProtoMember(6, Name=@"CampDailyList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> CampDailyList
		{
			get { return _CampDailyList; }
		}
			
		[ProtoBuf.ProtoMember(7, Name=@"MainList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_QUEST> MainList
		{
			get { return _MainList; }
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Treasure", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_QUEST Treasure 
		{
			get { return _Treasure;}
			set { _Treasure = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Lazily creates the store for fields whose tags match no member here, so they survive a
		/// decode and re-encode. With createIfMissing false it can return null.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
