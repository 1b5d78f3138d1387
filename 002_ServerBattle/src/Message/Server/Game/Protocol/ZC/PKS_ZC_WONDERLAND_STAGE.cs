using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WONDERLAND_STAGE")]
public class PKS_ZC_WONDERLAND_STAGE : ProtoBuf.IExtensible
{
	#region Define
        private BoxRewardInfo _BoxReward;
		private readonly System.Collections.Generic.List<InfosItem> _Infos = new System.Collections.Generic.List<InfosItem>();
		private int _Stage;
		private int _TotalStarCount;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BoxReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public BoxRewardInfo BoxReward 
		{
			get { return _BoxReward;}
			set { _BoxReward = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<InfosItem> Infos
		{
			get { return _Infos; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Stage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Stage 
		{
			get { return _Stage;}
			set { _Stage = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TotalStarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TotalStarCount 
		{
			get { return _TotalStarCount;}
			set { _TotalStarCount = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"BoxRewardInfo")]
		public class BoxRewardInfo : ProtoBuf.IExtensible
		{
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
		[ProtoBuf.ProtoContract(Name=@"InfosItem")]
		public class InfosItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _StarCount;
				private string _StarState;
				private int _WonderlandId;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"StarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int StarCount 
				{
					get { return _StarCount;}
					set { _StarCount = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StarState", DataFormat = ProtoBuf.DataFormat.Default)]
				public string StarState 
				{
					get { return _StarState;}
					set { _StarState = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"WonderlandId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int WonderlandId 
				{
					get { return _WonderlandId;}
					set { _WonderlandId = value;}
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
