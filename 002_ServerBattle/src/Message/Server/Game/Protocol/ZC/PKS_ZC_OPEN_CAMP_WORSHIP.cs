/*
 * Protobuf-net message carrying one required string, LeaderName, as field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_OPEN_CAMP_WORSHIP")]
public class PKS_ZC_OPEN_CAMP_WORSHIP : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Null until assigned, because the backing field has no initializer. The serializer reads
        /// and writes it through the LeaderName property.
        /// </summary>
        private string _LeaderName;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"LeaderName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string LeaderName 
		{
			get { return _LeaderName;}
			set { _LeaderName = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
