/*
 * Wraps one repeated field, pet_list, so that a list of PKS_ZC_PET_SIMPLE_INFO entries can travel
 * as a single protobuf message. Any unknown fields met while reading are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_INFOList")]
public class PKS_ZC_PET_INFOList : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_PET_SIMPLE_INFO> _pet_list = new System.Collections.Generic.List<PKS_ZC_PET_SIMPLE_INFO>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field 1 is repeated. An empty list writes nothing, and reading appends to the list
		/// instance that the getter returns, since there is no setter.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"pet_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PET_SIMPLE_INFO> pet_list
		{
			get { return _pet_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
