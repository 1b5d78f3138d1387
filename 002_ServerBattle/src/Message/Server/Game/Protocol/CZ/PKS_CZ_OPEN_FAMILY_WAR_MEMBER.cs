/*
 * A protobuf-net message with two required integers, Filter under field 1 and Page under field 2,
 * both written as plain varints in field order.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_OPEN_FAMILY_WAR_MEMBER")]
public class PKS_CZ_OPEN_FAMILY_WAR_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _Filter;
		private int _Page;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Filter = 1 with Page = 3 encodes as 08 01 10 03, and both pairs appear even when a value
		/// is zero.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Filter", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Filter 
		{
			get { return _Filter;}
			set { _Filter = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Page 
		{
			get { return _Page;}
			set { _Page = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
