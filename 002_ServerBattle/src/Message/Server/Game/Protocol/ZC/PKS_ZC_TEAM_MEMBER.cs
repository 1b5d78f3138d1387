/*
 * Describes one team member as eight required protobuf-net fields: uid, level, name, job, online
 * flag, current and maximum hp, and a face URL. Each property simply wraps its backing field, and
 * no check ties hp to maxHp or validates any other value.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TEAM_MEMBER")]
public class PKS_ZC_TEAM_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _uid;
		private int _level;
		/// <summary>
		/// The three strings (charName, job and faceUrl) are null on a new instance and are written
		/// as length-prefixed UTF-8.
		/// </summary>
		private string _charName;
		private string _job;
		private bool _isOnline;
		private int _hp;
		private int _maxHp;
		private string _faceUrl;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string charName 
		{
			get { return _charName;}
			set { _charName = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.Default)]
		public string job 
		{
			get { return _job;}
			set { _job = value;}
		}
			
		/// <summary>
		/// isOnline is required, so an offline member (false) is still written explicitly as 0.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isOnline", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isOnline 
		{
			get { return _isOnline;}
			set { _isOnline = value;}
		}
			
		/// <summary>
		/// hp and maxHp are separate int32 varints, and the message does not enforce hp &lt;=
		/// maxHp. A consumer computing a ratio such as 350/700 = 0.5 must guard against a maxHp of
		/// zero itself.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp 
		{
			get { return _hp;}
			set { _hp = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"maxHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int maxHp 
		{
			get { return _maxHp;}
			set { _maxHp = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
