/*
 * Defines a protobuf-net contract carrying one required bool, useDiamond, on tag 1, together with
 * an extension store for tags it does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_FAMILY_BLESS")]
public class PKS_CZ_FAMILY_BLESS : ProtoBuf.IExtensible
{
	#region Define
        private bool _useDiamond;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Since the field is required, false is not skipped. An instance with the default value
		/// still serializes to 0x08 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"useDiamond", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool useDiamond 
		{
			get { return _useDiamond;}
			set { _useDiamond = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
