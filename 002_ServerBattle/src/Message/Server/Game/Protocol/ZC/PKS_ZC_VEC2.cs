/*
 * Two-component float vector with x under tag 1 and y under tag 2, each sent as four fixed bytes.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_VEC2")]
public class PKS_ZC_VEC2 : ProtoBuf.IExtensible
{
	#region Define
        private float _x;
		private float _y;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired keeps zero coordinates on the wire, so (0,0) still encodes as two fields of
		/// five bytes each: one key byte plus four data bytes, ten bytes in all.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float x 
		{
			get { return _x;}
			set { _x = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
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
