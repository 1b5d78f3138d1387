/*
 * Protobuf-net message with four required members: ints instance_id and result at tags 1 and 2,
 * and floats revivePosX and revivePosY at tags 3 and 4.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REVIVE")]
public class PKS_ZC_REVIVE : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private int _result;
		private float _revivePosX;
		private float _revivePosY;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// result is a raw int; no enum in this type limits its values.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		/// <summary>
		/// FixedSize writes each float as four little-endian bytes after the tag, so the position
		/// costs the same whatever its value, unlike the varint ints above.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"revivePosX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float revivePosX 
		{
			get { return _revivePosX;}
			set { _revivePosX = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"revivePosY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float revivePosY 
		{
			get { return _revivePosY;}
			set { _revivePosY = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
