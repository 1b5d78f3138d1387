/*
 * Defines the protobuf-net contract for PKS_ZC_INSTANCES_REMOVE, which holds a list of integer
 * instanceList values under tag 1. The list has a getter only, so deserialization adds to it in
 * place.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_INSTANCES_REMOVE")]
public class PKS_ZC_INSTANCES_REMOVE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created at construction, so the list is never null. An empty list writes no
        /// bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _instanceList = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// This field is not packed. For example, ids 5 and 7 are written as two separate tag-1
		/// varints.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"instanceList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> instanceList
		{
			get { return _instanceList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
