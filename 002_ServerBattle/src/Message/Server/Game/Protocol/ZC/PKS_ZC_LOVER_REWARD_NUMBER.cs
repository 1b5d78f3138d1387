/*
 * Holds two repeated fields, ints under tag 1 and strings under tag 2, as a protobuf-net message;
 * both lists are readonly instances the serializer fills in place, so callers add to them rather
 * than assign.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_REWARD_NUMBER")]
public class PKS_ZC_LOVER_REWARD_NUMBER : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _MyCounts = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<string> _Numbers = new System.Collections.Generic.List<string>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Not packed, so each int is its own tag-1 varint, and a negative one takes ten bytes; an
		/// empty list writes nothing and reads back empty, not null.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"MyCounts", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> MyCounts
		{
			get { return _MyCounts; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Numbers", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> Numbers
		{
			get { return _Numbers; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
