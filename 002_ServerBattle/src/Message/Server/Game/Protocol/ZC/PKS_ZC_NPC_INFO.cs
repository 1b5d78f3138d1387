/*
 * Protobuf-net sub-message describing one entry: an int id, a name, a quest type enum and two
 * floats, all required under fields 1 to 5. PKS_ZC_NPC_APPEAR and PKS_ZC_NPC_INFOList embed it in
 * their lists.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NPC_INFO")]
public class PKS_ZC_NPC_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private string _npcName;
		private PKS_ZC_NPC_INFO.TYPE_QUEST _quest_type;
		private float _x;
		private float _y;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"npcName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string npcName 
		{
			get { return _npcName;}
			set { _npcName = value;}
		}
			
		/// <summary>
		/// Encoded as the enum's underlying int in varint form. The nested TYPE_QUEST declares only
		/// NONE = 0.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"quest_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_NPC_INFO.TYPE_QUEST quest_type 
		{
			get { return _quest_type;}
			set { _quest_type = value;}
		}
			
		/// <summary>
		/// FixedSize stores each float in four bytes, so x and y take the same space on the wire
		/// whatever their value.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"x", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float x 
		{
			get { return _x;}
			set { _x = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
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
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru keeps numbers other than 0 when decoding instead of rejecting them.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"TYPE_QUEST", EnumPassthru = true)]
		public enum TYPE_QUEST
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
			NONE = 0
			}
	
	#endregion
}
}
