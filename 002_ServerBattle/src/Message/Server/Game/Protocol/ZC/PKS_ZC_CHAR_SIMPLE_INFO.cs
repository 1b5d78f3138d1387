/*
 * Compact character record used as the element of the enter-list message, carrying identity,
 * appearance slots, job, level, name, hp, position, speed and a nested movement block. Its tags
 * are numbered independently of the full character info message. Every shared field name except
 * Fid sits at a different tag in the two contracts, so values have to be copied property by
 * property and encoded bytes cannot be reused. The nested movement type is its own protobuf-net
 * contract with its own extension storage.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHAR_SIMPLE_INFO")]
public class PKS_ZC_CHAR_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _Fid;
		private int _TitleId;
		private int _angle;
		private int _brickId;
		private int _camp;
		private int _dummyBLWeapon;
		private int _dummyHead;
		private int _dummyHeadMiddle;
		private int _dummyHeadTop;
		private int _dummyMount;
		private int _dummyRoot;
		private string _faceUrl;
		/// <summary>
		/// hp and maxHp travel as independent varints, and nothing derives one from the other. For
		/// example, hp = 50 and maxHp = 200 are encoded as 50 and 200.
		/// </summary>
		private int _hp;
		private int _id;
		private bool _isFlying;
		private string _jobID;
		private int _lastMount;
		private int _level;
		private int _maxHp;
		/// <summary>
		/// The nested movement block is not pre-allocated, so it stays null until it is assigned or
		/// decoded from tag 20.
		/// </summary>
		private PKS_ZC_CHAR_SIMPLE_INFO.MOVE_INFO _moveInfo;
		private string _name;
		private float _posX;
		private float _posY;
		private int _speed;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Fid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Fid 
		{
			get { return _Fid;}
			set { _Fid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TitleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TitleId 
		{
			get { return _TitleId;}
			set { _TitleId = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"angle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int angle 
		{
			get { return _angle;}
			set { _angle = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"brickId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int brickId 
		{
			get { return _brickId;}
			set { _brickId = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dummyBLWeapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyBLWeapon 
		{
			get { return _dummyBLWeapon;}
			set { _dummyBLWeapon = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"dummyHead", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHead 
		{
			get { return _dummyHead;}
			set { _dummyHead = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"dummyHeadMiddle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadMiddle 
		{
			get { return _dummyHeadMiddle;}
			set { _dummyHeadMiddle = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"dummyHeadTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadTop 
		{
			get { return _dummyHeadTop;}
			set { _dummyHeadTop = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"dummyMount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyMount 
		{
			get { return _dummyMount;}
			set { _dummyMount = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"dummyRoot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyRoot 
		{
			get { return _dummyRoot;}
			set { _dummyRoot = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp 
		{
			get { return _hp;}
			set { _hp = value;}
		}
			
		[ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id 
		{
			get { return _id;}
			set { _id = value;}
		}
			
		[ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"isFlying", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isFlying 
		{
			get { return _isFlying;}
			set { _isFlying = value;}
		}
			
		[ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"jobID", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobID 
		{
			get { return _jobID;}
			set { _jobID = value;}
		}
			
		[ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"lastMount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastMount 
		{
			get { return _lastMount;}
			set { _lastMount = value;}
		}
			
		[ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"maxHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int maxHp 
		{
			get { return _maxHp;}
			set { _maxHp = value;}
		}
			
		/// <summary>
		/// Written as a length-delimited sub-message: first the key (20&lt;&lt;3)|2 = 162 as the
		/// two varint bytes 0xA2 0x01, then the byte length of the nested block, then its fields.
		/// </summary>
		[ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"moveInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHAR_SIMPLE_INFO.MOVE_INFO moveInfo 
		{
			get { return _moveInfo;}
			set { _moveInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// The position coordinates are fixed 32-bit floats at tags 22 and 23. Each costs a
		/// two-byte key, since (22&lt;&lt;3)|5 = 181, plus four payload bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"posX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posX 
		{
			get { return _posX;}
			set { _posX = value;}
		}
			
		[ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"posY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posY 
		{
			get { return _posY;}
			set { _posY = value;}
		}
			
		/// <summary>
		/// speed is an int and carries no fractional part. The float speedScale in the nested block
		/// is a separate field.
		/// </summary>
		[ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"speed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int speed 
		{
			get { return _speed;}
			set { _speed = value;}
		}
			
		/// <summary>
		/// uid has the highest tag and is written after speed, because protobuf-net orders its
		/// output by tag number.
		/// </summary>
		[ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Keeps fields unknown to this build so they survive a decode and re-encode.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Movement block holding a destination x and y, a duration, an integer move type, a speed
		/// scale and a target id, all of them required.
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
				/// Tags inside this nested contract restart at 1 and do not clash with the outer
				/// tags, because the block is decoded from its own length-delimited bytes.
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
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"duration", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float duration 
				{
					get { return _duration;}
					set { _duration = value;}
				}
					
				/// <summary>
				/// moveType is a bare int with no enum attached, so any value is accepted and
				/// encoded. A value of 0 is still written because of IsRequired.
				/// </summary>
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"moveType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int moveType 
				{
					get { return _moveType;}
					set { _moveType = value;}
				}
					
				/// <summary>
				/// Written as four fixed bytes; for example, 1.0f appears as 00 00 80 3F in
				/// little-endian order.
				/// </summary>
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
				
				/// <summary>
				/// Extension storage separate from the outer record, so unknown fields inside the
				/// movement block are kept with the block itself.
				/// </summary>
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
