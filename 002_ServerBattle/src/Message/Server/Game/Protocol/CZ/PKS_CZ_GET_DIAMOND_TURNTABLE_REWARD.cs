/*
 * Defines a protobuf-net contract with a required int Group on tag 1 and a required bool IsTen on
 * tag 2, plus an extension store for unknown tags.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD")]
public class PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Group;
		private bool _IsTen;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Group 
		{
			get { return _Group;}
			set { _Group = value;}
		}
			
		/// <summary>
		/// Tag 2's key is 0x10, so Group = 1 with IsTen = true serializes to 0x08 0x01 0x10 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsTen", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsTen 
		{
			get { return _IsTen;}
			set { _IsTen = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
