/*
 * Reports hp and maxHp for the entry identified by uid, as three required varint fields at tags 1
 * to 3 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TEAM_MEMBER_HP")]
public class PKS_ZC_TEAM_MEMBER_HP : ProtoBuf.IExtensible
{
	#region Define
        private int _hp;
		private int _maxHp;
		private int _uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Values pass through unchanged; hp 150 with maxHp 100 serializes exactly as given, and
		/// any negative value takes ten varint bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp 
		{
			get { return _hp;}
			set { _hp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int maxHp 
		{
			get { return _maxHp;}
			set { _maxHp = value;}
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
