using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_REDPACKET_WALL")]
public class PKS_ZC_GET_REDPACKET_WALL : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_REDPACKET_WALL _Info;
		private PKS_ZC_GET_REDPACKET_WALL.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_REDPACKET_WALL Info 
		{
			get { return _Info;}
			set { _Info = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_GET_REDPACKET_WALL.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"InfoInfo")]
		public class InfoInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _DaylyCount;
				private int _HistoryCount;
				private string _OpenInfo;
				private int _ResetCount;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DaylyCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int DaylyCount 
				{
					get { return _DaylyCount;}
					set { _DaylyCount = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"HistoryCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int HistoryCount 
				{
					get { return _HistoryCount;}
					set { _HistoryCount = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"OpenInfo", DataFormat = ProtoBuf.DataFormat.Default)]
				public string OpenInfo 
				{
					get { return _OpenInfo;}
					set { _OpenInfo = value;}
				}
					
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ResetCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int ResetCount 
				{
					get { return _ResetCount;}
					set { _ResetCount = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
