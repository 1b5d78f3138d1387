using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PetResourcesList")]
public class PKS_ZC_PetResourcesList : ProtoBuf.IExtensible
{
	#region Define
        private int _ResourcesList;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ResourcesList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ResourcesList 
		{
			get { return _ResourcesList;}
			set { _ResourcesList = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
