/*
 * Defines the protobuf-net contract for PKS_ZC_GODDESS_POOL, which holds a single required State
 * string under tag 1. PKS_ZC_GET_GODDESS_POOL nests it as its Info field.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GODDESS_POOL")]
public class PKS_ZC_GODDESS_POOL : ProtoBuf.IExtensible
{
	#region Define
        private string _State;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The string is written as length-prefixed UTF-8. An empty State writes a zero length.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"State", DataFormat = ProtoBuf.DataFormat.Default)]
		public string State 
		{
			get { return _State;}
			set { _State = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
