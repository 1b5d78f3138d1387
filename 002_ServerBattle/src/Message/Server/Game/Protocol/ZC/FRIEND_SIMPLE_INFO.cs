/*
 * Carries one friend entry as a protobuf-net message made of thirteen scalar fields at tags 1 to
 * 13. Each field is marked required, so it is written on every serialization even when it holds
 * its default. Values move through plain get/set properties that do no checks, and the serializer
 * reads and writes the backing fields through those properties. Fields that arrive with tags this
 * type does not declare go into a lazily created extension store, so they survive a
 * read-then-write round trip.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"FRIEND_SIMPLE_INFO")]
public class FRIEND_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// These backing fields only hold state. The wire layout comes from the ProtoMember tags on
        /// the properties below, so reordering these declarations changes nothing on the wire.
        /// </summary>
        private int _level;
		private int _uid;
		private int _fDegree;
		private string _faceUrl;
		private bool _isLogin;
		private bool _isReceiveHeart;
		private bool _isSendHeart;
		private string _jobId;
		private string _lastLoginTime;
		private string _lastSendTime;
		private string _name;
		private int _power;
		private int _rootId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The binary form identifies fields by tag number, not by property name, so changing a tag
		/// breaks decoding against any peer that still uses the old number. TwosComplement writes
		/// ints as plain varints, in which a negative value costs ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"fDegree", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fDegree 
		{
			get { return _fDegree;}
			set { _fDegree = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isLogin", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isLogin 
		{
			get { return _isLogin;}
			set { _isLogin = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isReceiveHeart", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isReceiveHeart 
		{
			get { return _isReceiveHeart;}
			set { _isReceiveHeart = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"isSendHeart", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isSendHeart 
		{
			get { return _isSendHeart;}
			set { _isSendHeart = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		/// <summary>
		/// Login and send times travel as strings. This type neither parses nor validates them, so
		/// sender and reader must agree on the format.
		/// </summary>
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"lastLoginTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string lastLoginTime 
		{
			get { return _lastLoginTime;}
			set { _lastLoginTime = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"lastSendTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string lastSendTime 
		{
			get { return _lastSendTime;}
			set { _lastSendTime = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"rootId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rootId 
		{
			get { return _rootId;}
			set { _rootId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Stays null until GetExtensionObject is called with createIfMissing set to true. It then
		/// holds the unknown fields that are kept for round-tripping.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
