using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TREASURE_EVENT_REWRD")]
public class PKS_ZC_TREASURE_EVENT_REWRD : ProtoBuf.IExtensible
{
	#region Define
        private int _Ids;
		private int _Nums;
		private int _Type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Ids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Ids 
		{
			get { return _Ids;}
			set { _Ids = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Nums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Nums 
		{
			get { return _Nums;}
			set { _Nums = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
