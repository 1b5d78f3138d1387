/*
 * Combines three required fields into one protobuf-net message: a bool isBorn, a
 * PKS_ZC_MONSTER_INFO under monsterInfo, and the MOVE_INFO type defined inside this class. Both
 * object fields nest as length-prefixed sub-messages. MOVE_INFO has its own extensionObject, so
 * unknown fields inside it are kept apart from the outer ones. PKS_ZC_MONSTER_INFOList carries a
 * list of these.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTER_SIMPLE_INFO")]
public class PKS_ZC_MONSTER_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private bool _isBorn;
		private PKS_ZC_MONSTER_INFO _monsterInfo;
		/// <summary>
		/// The nested type is referenced through the outer class, as
		/// PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO, and its contract Name is just MOVE_INFO.
		/// </summary>
		private PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO _moveInfo;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isBorn", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isBorn 
		{
			get { return _isBorn;}
			set { _isBorn = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"monsterInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_MONSTER_INFO monsterInfo 
		{
			get { return _monsterInfo;}
			set { _monsterInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"moveInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO moveInfo 
		{
			get { return _moveInfo;}
			set { _moveInfo = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Unlike the outer class, MOVE_INFO has no [Serializable] attribute, only the protobuf-net
		/// contract.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"MOVE_INFO")]
		public class MOVE_INFO : ProtoBuf.IExtensible
		{
			#region Define
		        private float _destX;
				private float _destY;
				private float _duration;
				private int _moveType;
				private float _speedScale;
				private int _targetId;
			#endregion
				

			#region Property
					
				/// <summary>
				/// FixedSize on a float selects the standard 32-bit encoding, so destX always costs
				/// four bytes plus its tag, whatever its value.
				/// </summary>
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"destX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float destX 
				{
					get { return _destX;}
					set { _destX = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"destY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float destY 
				{
					get { return _destY;}
					set { _destY = value;}
				}
					
				/// <summary>
				/// duration and speedScale are also four-byte floats; the four float fields
				/// together take 20 bytes with their one-byte tags.
				/// </summary>
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"duration", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float duration 
				{
					get { return _duration;}
					set { _duration = value;}
				}
					
				/// <summary>
				/// moveType and targetId stay varints; a targetId of 0 still writes two bytes
				/// because it is required.
				/// </summary>
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"moveType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int moveType 
				{
					get { return _moveType;}
					set { _moveType = value;}
				}
					
				[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"speedScale", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float speedScale 
				{
					get { return _speedScale;}
					set { _speedScale = value;}
				}
					
				[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"targetId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int targetId 
				{
					get { return _targetId;}
					set { _targetId = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
