using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACTIVITY_VALUE")]
public class PKS_ZC_ACTIVITY_VALUE : ProtoBuf.IExtensible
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
}
