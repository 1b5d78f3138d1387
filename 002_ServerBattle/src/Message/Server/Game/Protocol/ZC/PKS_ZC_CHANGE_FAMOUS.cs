/*
 * Defines a protobuf-net message whose only field is a required boolean under field number 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHANGE_FAMOUS")]
public class PKS_ZC_CHANGE_FAMOUS : ProtoBuf.IExtensible
{
	#region Define
        private bool _IsFamous;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Required, so false is still written on the wire instead of being omitted as a default.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsFamous", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsFamous 
		{
			get { return _IsFamous;}
			set { _IsFamous = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
