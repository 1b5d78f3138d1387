using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_QUEST_LIST")]
public class PKS_ZC_QUEST_LIST : ProtoBuf.IExtensible
{
	#region Define
        private AcquisitionManagerInfo _AcquisitionManager;
		private PKS_ZC_QUEST _AcquisitionTask;
		private readonly System.Collections.Generic.List<ActicityListItem> _ActicityList = new System.Collections.Generic.List<ActicityListItem>();
		private ActicityValueInfo _ActicityValue;
		private readonly System.Collections.Generic.List<int> _BranchList = new System.Collections.Generic.List<int>();
		private int _CampDailyList;
		private readonly System.Collections.Generic.List<PKS_ZC_QUEST> _MainList = new System.Collections.Generic.List<PKS_ZC_QUEST>();
		private PKS_ZC_QUEST _Treasure;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AcquisitionManager", DataFormat = ProtoBuf.DataFormat.Default)]
		public AcquisitionManagerInfo AcquisitionManager 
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
		public System.Collections.Generic.List<ActicityListItem> ActicityList
		{
			get { return _ActicityList; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ActicityValue", DataFormat = ProtoBuf.DataFormat.Default)]
		public ActicityValueInfo ActicityValue 
		{
			get { return _ActicityValue;}
			set { _ActicityValue = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"BranchList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> BranchList
		{
			get { return _BranchList; }
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"CampDailyList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CampDailyList 
		{
			get { return _CampDailyList;}
			set { _CampDailyList = value;}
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
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"AcquisitionManagerInfo")]
		public class AcquisitionManagerInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _AcquisitionCount;
				private int _BlessingCount;
				private int _GemId;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AcquisitionCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int AcquisitionCount 
				{
					get { return _AcquisitionCount;}
					set { _AcquisitionCount = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BlessingCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int BlessingCount 
				{
					get { return _BlessingCount;}
					set { _BlessingCount = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int GemId 
				{
					get { return _GemId;}
					set { _GemId = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
		[ProtoBuf.ProtoContract(Name=@"ActicityListItem")]
		public class ActicityListItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _quest_id;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quest_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int quest_id 
				{
					get { return _quest_id;}
					set { _quest_id = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
		[ProtoBuf.ProtoContract(Name=@"ActicityValueInfo")]
		public class ActicityValueInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _BoxState;
				private int _Num;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BoxState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int BoxState 
				{
					get { return _BoxState;}
					set { _BoxState = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Num 
				{
					get { return _Num;}
					set { _Num = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
