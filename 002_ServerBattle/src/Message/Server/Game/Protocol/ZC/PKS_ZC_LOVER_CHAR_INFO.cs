/*
 * Describes one character with six required fields: level and uid as varints, name, face url and
 * job id as strings, and an online flag as a bool. protobuf-net keys each value on the wire by its
 * field number, 1 to 6, rather than by property name.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_CHAR_INFO")]
public class PKS_ZC_LOVER_CHAR_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _charLevel;
		private string _charName;
		private string _faceUrl;
		/// <summary>
		/// isOnline is bool field 4, written as key 0x20 followed by 0x00 or 0x01.
		/// </summary>
		private bool _isOnline;
		/// <summary>
		/// jobId is a string here, not an int, so it is written length-delimited under key 0x2A
		/// ((5&lt;&lt;3)|2).
		/// </summary>
		private string _jobId;
		private int _loverUid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int charLevel 
		{
			get { return _charLevel;}
			set { _charLevel = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string charName 
		{
			get { return _charName;}
			set { _charName = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isOnline", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isOnline 
		{
			get { return _isOnline;}
			set { _isOnline = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"loverUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int loverUid 
		{
			get { return _loverUid;}
			set { _loverUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
