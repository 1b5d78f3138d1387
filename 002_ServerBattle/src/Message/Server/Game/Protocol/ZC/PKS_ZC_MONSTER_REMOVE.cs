/*
 * Carries an int instance_id and a bool isDead under tags 1 and 2, both required, as a
 * protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTER_REMOVE")]
public class PKS_ZC_MONSTER_REMOVE : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private bool _isDead;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// The bool is a one-byte varint, 0 or 1, and because it is required it is written even
		/// when false, so a body with a small instance_id is four bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isDead", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isDead 
		{
			get { return _isDead;}
			set { _isDead = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
