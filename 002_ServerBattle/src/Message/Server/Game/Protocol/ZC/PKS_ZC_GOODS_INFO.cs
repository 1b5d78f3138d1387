/*
 * Defines the protobuf-net contract for PKS_ZC_GOODS_INFO, which carries a goodsName string, an
 * instance_id integer, and x and y floats under tags 1 to 4. All four are required, so each is
 * written even when empty or zero. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GOODS_INFO")]
public class PKS_ZC_GOODS_INFO : ProtoBuf.IExtensible
{
	#region Define
        private string _goodsName;
		private int _instance_id;
		private float _x;
		private float _y;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string goodsName 
		{
			get { return _goodsName;}
			set { _goodsName = value;}
		}
			
		/// <summary>
		/// instance_id is a plain varint, so small positive ids take one or two bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// FixedSize writes a float as 4 raw bytes. For example, x = 1.5f always costs 4 bytes plus
		/// its tag, whatever its value.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float x 
		{
			get { return _x;}
			set { _x = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float y 
		{
			get { return _y;}
			set { _y = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
