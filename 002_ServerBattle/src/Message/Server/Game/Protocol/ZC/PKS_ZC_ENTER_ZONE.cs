using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_ZONE")]
public class PKS_ZC_ENTER_ZONE : ProtoBuf.IExtensible
{
	#region Define
        private int _channel;
		private MyselfInfo _myself;
		private PKS_ZC_ENTER_ZONE.RESULT _result;
		private int _totalchannel;
		private int _zoneID;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int channel 
		{
			get { return _channel;}
			set { _channel = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"myself", DataFormat = ProtoBuf.DataFormat.Default)]
		public MyselfInfo myself 
		{
			get { return _myself;}
			set { _myself = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_ZONE.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totalchannel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int totalchannel 
		{
			get { return _totalchannel;}
			set { _totalchannel = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"zoneID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int zoneID 
		{
			get { return _zoneID;}
			set { _zoneID = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"MyselfInfo")]
		public class MyselfInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _currencies;
				private PKS_ZC_CHARACTER_INFO _info;
				private PKS_ZC_NATURELIST _nature;
				private PKS_ZC_CHARACTER_STAT _stat;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currencies", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int currencies 
				{
					get { return _currencies;}
					set { _currencies = value;}
				}
					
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
	
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FULLPC", Value=1)]
			FULLPC = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"LEVEL", Value=2)]
			LEVEL = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"TICKET", Value=3)]
			TICKET = 3
			}
	
	#endregion
}
}
