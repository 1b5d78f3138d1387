/*
 * Defines the protobuf-net contract for PKS_ZC_GET_SHOP, which holds a list of integer goods under
 * tag 1. The list has a getter only, so deserialization adds to it in place.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_SHOP")]
public class PKS_ZC_GET_SHOP : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created at construction, so goods is never null. An empty list serializes
        /// to no bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _goods = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// This repeated field is not packed. For example, three values are written as three
		/// separate tag-1 varints.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"goods", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> goods
		{
			get { return _goods; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
