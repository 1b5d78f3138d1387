/*
 * Wraps a repeated list of PKS_ZC_ADD_FAMILY_WAR_BUFF messages under tag 1 for protobuf-net; the
 * list is created with the object and only its contents change afterwards.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_BUFFS")]
public class PKS_ZC_FAMILY_WAR_BUFFS : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// This field is readonly and never null, so deserialization appends decoded entries to
        /// this existing list instead of replacing it, and an empty list writes no bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_ADD_FAMILY_WAR_BUFF> _Buffs = new System.Collections.Generic.List<PKS_ZC_ADD_FAMILY_WAR_BUFF>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Buffs", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ADD_FAMILY_WAR_BUFF> Buffs
		{
			get { return _Buffs; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
