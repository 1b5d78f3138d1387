/*
 * Pairs an instance_id with a nested vector position, and protobuf-net marks both as required.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_STOP")]
public class PKS_ZC_CHARACTER_STOP : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private PKS_ZC_VEC2 _position;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// The position is a sub-message written length-delimited at tag 2. Unlike the list members
		/// elsewhere, it is not pre-allocated, so it stays null until it is assigned or decoded.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_VEC2 position 
		{
			get { return _position;}
			set { _position = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
