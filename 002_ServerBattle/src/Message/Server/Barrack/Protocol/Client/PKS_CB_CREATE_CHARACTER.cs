/*
 * Carries six required fields for a character to be created, two strings and four ints, as a
 * protobuf-net message. Field numbers 1 to 6 follow the alphabetical order of the names. Ints
 * travel as plain varints and strings as length-delimited UTF-8, and unknown fields are kept in
 * extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_CREATE_CHARACTER")]
public class PKS_CB_CREATE_CHARACTER : ProtoBuf.IExtensible
{
	#region Define
        private string _charName;
		private int _dummyEye;
		private int _dummyHead;
		private int _hairColor;
		/// <summary>
		/// jobID is a string, not an int, so it travels as length-delimited text under field 5,
		/// with key byte 2A.
		/// </summary>
		private string _jobID;
		private int _mainId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string charName 
		{
			get { return _charName;}
			set { _charName = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dummyEye", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyEye 
		{
			get { return _dummyEye;}
			set { _dummyEye = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dummyHead", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHead 
		{
			get { return _dummyHead;}
			set { _dummyHead = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hairColor", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hairColor 
		{
			get { return _hairColor;}
			set { _hairColor = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"jobID", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobID 
		{
			get { return _jobID;}
			set { _jobID = value;}
		}
			
		/// <summary>
		/// mainId is field 6 with key byte 30, so mainId 1 encodes as 30 01.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mainId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mainId 
		{
			get { return _mainId;}
			set { _mainId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
