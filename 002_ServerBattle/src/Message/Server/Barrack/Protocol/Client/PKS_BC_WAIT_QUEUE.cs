/*
 * Carries one required int, num, as protobuf field 1, written even when 0; num 3 gives the bytes
 * 08 03, and unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_WAIT_QUEUE")]
public class PKS_BC_WAIT_QUEUE : ProtoBuf.IExtensible
{
	#region Define
        private int _num;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
