/*
 * Carries a single instance_id through protobuf-net as field 1, with no logic beyond storage and
 * unknown-field capture.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_JJC_REFRESH_CHALLENGER")]
public class PKS_CZ_JJC_REFRESH_CHALLENGER : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// GetExtensionObject creates this only when createIfMissing is true, so a message with no
		/// unknown fields keeps it null.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
