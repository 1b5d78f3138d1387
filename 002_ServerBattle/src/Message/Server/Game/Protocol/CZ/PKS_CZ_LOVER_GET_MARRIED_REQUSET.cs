/*
 * Carries three required values through protobuf-net: loverUid and uid as ints in fields 1 and 2,
 * and weddingTime as a string in field 3.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LOVER_GET_MARRIED_REQUSET")]
public class PKS_CZ_LOVER_GET_MARRIED_REQUSET : ProtoBuf.IExtensible
{
	#region Define
        private int _loverUid;
		private int _uid;
		private string _weddingTime;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"loverUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int loverUid 
		{
			get { return _loverUid;}
			set { _loverUid = value;}
		}
			
		/// <summary>
		/// uid uses tag 0x10, so a uid of 7 encodes as 0x10 0x07, written right after the loverUid
		/// entry.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		/// <summary>
		/// Tag 0x1A marks field 3 as length-delimited UTF-8 text, so the prefix counts bytes, not
		/// characters.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"weddingTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string weddingTime 
		{
			get { return _weddingTime;}
			set { _weddingTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
