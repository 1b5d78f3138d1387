/*
 * Carries just the FruitFreeNum count, as a required int in field 1, with no result code.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_TREASURE_REFRESH")]
public class PKS_ZC_PET_TREASURE_REFRESH : ProtoBuf.IExtensible
{
	#region Define
        private int _FruitFreeNum;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This is field 1 here, whereas PKS_ZC_PET_TREASURE carries FruitFreeNum as field 6. Field
		/// numbers belong to each message, so the two need not agree.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FruitFreeNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int FruitFreeNum 
		{
			get { return _FruitFreeNum;}
			set { _FruitFreeNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
