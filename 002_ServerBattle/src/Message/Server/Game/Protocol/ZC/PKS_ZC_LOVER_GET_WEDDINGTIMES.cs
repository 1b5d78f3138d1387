/*
 * Wraps one string, weddingTimes, in a protobuf-net contract; fields it does not recognise on read
 * are kept in extensionObject and written back out.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_GET_WEDDINGTIMES")]
public class PKS_ZC_LOVER_GET_WEDDINGTIMES : ProtoBuf.IExtensible
{
	#region Define
        private string _weddingTimes;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Required member under tag 1. The wire matches fields by number only, so the property can
		/// be renamed but the tag must match the peer.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"weddingTimes", DataFormat = ProtoBuf.DataFormat.Default)]
		public string weddingTimes 
		{
			get { return _weddingTimes;}
			set { _weddingTimes = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
