/*
 * Reports an outcome as a single required int, Result, at tag 1. Unlike the enum-typed results
 * elsewhere in this document, it accepts any integer, and the meaning of each value is left to the
 * reading code.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACCUMULATE_DIAMOND_REWARD")]
public class PKS_ZC_ACCUMULATE_DIAMOND_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Result 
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
		
}
}
