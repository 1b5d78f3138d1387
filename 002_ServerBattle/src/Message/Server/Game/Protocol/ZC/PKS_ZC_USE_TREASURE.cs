/*
 * Message carrying an integer ItemId, a PosX and PosY pair of floats and an integer ZoneId under
 * tags 1 to 4, all required, so each is written even at zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_USE_TREASURE")]
public class PKS_ZC_USE_TREASURE : ProtoBuf.IExtensible
{
	#region Define
        private int _ItemId;
		private float _PosX;
		private float _PosY;
		private int _ZoneId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ItemId 
		{
			get { return _ItemId;}
			set { _ItemId = value;}
		}
			
		/// <summary>
		/// FixedSize writes each float as four bytes with wire type fixed32, so the value
		/// round-trips exactly.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PosX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float PosX 
		{
			get { return _PosX;}
			set { _PosX = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PosY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float PosY 
		{
			get { return _PosY;}
			set { _PosY = value;}
		}
			
		/// <summary>
		/// Tags 1 to 4 fix the layout: renaming a property changes nothing on the wire, while
		/// renumbering a tag breaks readers built on the old numbers.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ZoneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ZoneId 
		{
			get { return _ZoneId;}
			set { _ZoneId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
