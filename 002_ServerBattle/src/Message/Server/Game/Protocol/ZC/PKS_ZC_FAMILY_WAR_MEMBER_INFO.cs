/*
 * Holds one six-field protobuf message made of two flags, two strings and two ints. Each field is
 * required, and protobuf-net writes them in tag order from 1 to 6.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_MEMBER_INFO")]
public class PKS_ZC_FAMILY_WAR_MEMBER_INFO : ProtoBuf.IExtensible
{
	#region Define
        private bool _isInWar;
		private bool _isOnline;
		private string _lastLoginTime;
		private string _name;
		private int _power;
		private int _uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Bools use the Default format, a one-byte varint of 0 or 1, and since the member is
		/// required, false is still sent rather than left out.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isInWar", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isInWar 
		{
			get { return _isInWar;}
			set { _isInWar = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOnline", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isOnline 
		{
			get { return _isOnline;}
			set { _isOnline = value;}
		}
			
		/// <summary>
		/// The time travels as a string, not a number, so its format is whatever the sender puts in
		/// it, and nothing in this class parses or checks it.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lastLoginTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string lastLoginTime 
		{
			get { return _lastLoginTime;}
			set { _lastLoginTime = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// Tags 5 and 6 are plain varints, and changing any tag number breaks decoding against
		/// peers that still use the old numbering.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
