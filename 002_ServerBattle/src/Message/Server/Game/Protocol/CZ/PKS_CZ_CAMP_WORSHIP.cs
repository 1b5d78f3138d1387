/*
 * A protobuf-net message carrying one required flag, IsDiamond, under tag 1. Undeclared fields
 * survive in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CAMP_WORSHIP")]
public class PKS_CZ_CAMP_WORSHIP : ProtoBuf.IExtensible
{
	#region Define
        private bool _IsDiamond;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, false is still written as a varint 0 with its tag rather
		/// than left out, making two bytes either way.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsDiamond", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsDiamond 
		{
			get { return _IsDiamond;}
			set { _IsDiamond = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
