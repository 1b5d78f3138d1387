/*
 * Holds one required teamType integer as a protobuf-net message; teamType is written under field 1
 * each time.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PUBLISH_TEAM")]
public class PKS_CZ_PUBLISH_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private int _teamType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// teamType = 3 encodes as 08 03, and the setter accepts any int without checking it.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamType 
		{
			get { return _teamType;}
			set { _teamType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
