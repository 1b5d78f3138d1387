/*
 * Carries three required fields for one entry: a level, an online flag and a uid, tagged 1 to 3
 * for protobuf-net. The lower-case member names are also the wire names given in each ProtoMember.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"STRANGE_SIMPLE_INFO")]
public class STRANGE_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _level;
		private bool _online;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		/// <summary>
		/// The bool uses the default format, a varint of 0 or 1. As a required field it is written
		/// even when false.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"online", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool online 
		{
			get { return _online;}
			set { _online = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
