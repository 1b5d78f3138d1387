/*
 * Protobuf-net reply whose single member is a required int result at tag 1, encoded as a varint.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SAVE_FAMILY_WAR_MEMBER")]
public class PKS_ZC_SAVE_FAMILY_WAR_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A result of 0 is still written, and a negative value takes ten bytes on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
