/*
 * Bundles an int uid, an int guideId and four nested messages (WonderLand state, pet list, Jjc and
 * mount strengthening data) into one protobuf-net contract, so a single serialized payload carries
 * all of them together. Each property is a plain get/set over its backing field. The field numbers
 * 1 to 6 identify the values on the wire, so they must match the peer's definition.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"MSG_WONDERLAND_PET")]
public class MSG_WONDERLAND_PET : ProtoBuf.IExtensible
{
	#region Define
        private int _uid;
		private PKS_ZC_WONDERLAND_STATE _WonderLand;
		private PKS_ZC_PET_LIST _Pets;
		private PKS_ZC_CHARACTER_JJC _Jjc;
		private int _guideId;
		private PKS_ZC_PET_MOUNTS_STRENGTHEN _MountStrengthen;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement writes the int as a standard int32 varint, so a negative uid would take
		/// ten bytes. IsRequired makes the value be written even when it is zero.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"WonderLand", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_WONDERLAND_STATE WonderLand 
		{
			get { return _WonderLand;}
			set { _WonderLand = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Pets", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_LIST Pets 
		{
			get { return _Pets;}
			set { _Pets = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Jjc", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_JJC Jjc 
		{
			get { return _Jjc;}
			set { _Jjc = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"guideId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int guideId 
		{
			get { return _guideId;}
			set { _guideId = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"MountStrengthen", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_MOUNTS_STRENGTHEN MountStrengthen 
		{
			get { return _MountStrengthen;}
			set { _MountStrengthen = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
