/*
 * Defines the protobuf-net contract for PKS_ZC_GET_GODDESS_POOL, which pairs a nested
 * PKS_ZC_GODDESS_POOL under tag 1 with an integer Result under tag 2. The nested message is
 * serialized through its own contract, declared further down in this document.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_GODDESS_POOL")]
public class PKS_ZC_GET_GODDESS_POOL : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_GODDESS_POOL _Info;
		private int _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Info is written as a length-delimited sub-message that contains PKS_ZC_GODDESS_POOL's
		/// State field.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_GODDESS_POOL Info 
		{
			get { return _Info;}
			set { _Info = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
