/*
 * Message describing one candidate: four strings (Family, faceUrl, jobId and name) and four ints
 * (Votes, power, prestige and uid). Each is required and tagged 1 to 8 in ordinal name order,
 * capitals first. Strings are length-prefixed UTF-8 and the ints are plain varints, so a candidate
 * with all zeros and empty strings still produces eight fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_CANDIDATES")]
public class PKS_ZC_CAMP_CANDIDATES : ProtoBuf.IExtensible
{
	#region Define
        private string _Family;
		private int _Votes;
		private string _faceUrl;
		private string _jobId;
		private string _name;
		private int _power;
		private int _prestige;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Family", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Family 
		{
			get { return _Family;}
			set { _Family = value;}
		}
			
		/// <summary>
		/// Votes at tag 2 is a varint, so 150 votes encode as 10 96 01.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Votes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Votes 
		{
			get { return _Votes;}
			set { _Votes = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		/// <summary>
		/// jobId is a string rather than a number, so a value such as "3" is sent as 22 01 33 and
		/// must be parsed by the receiver if it is used numerically.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"prestige", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int prestige 
		{
			get { return _prestige;}
			set { _prestige = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
