using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_ACTIVITY_REWARD")]
public class PKS_ZC_GET_ACTIVITY_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<RewardsItem> _Rewards = new System.Collections.Generic.List<RewardsItem>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<RewardsItem> Rewards
		{
			get { return _Rewards; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RewardsItem")]
		public class RewardsItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _Number;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Number 
				{
					get { return _Number;}
					set { _Number = value;}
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
