/*
 * A protobuf-net message describing one character as the barrack server sends it. It holds the
 * name, uid, level, exp, job id, face url and five dummy integers, all required fields numbered 1
 * to 11. The same type is nested as the character field of PKS_BC_CREATE_CHARACTER.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_CHARACTER_INFO")]
public class PKS_BC_CHARACTER_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The string fields start as null and the integer fields start as 0 until they are set or
        /// decoded.
        /// </summary>
        private string _charName;
		private int _dummyBLWeapon;
		private int _dummyBRWeapon;
		private int _dummyHeadMiddle;
		private int _dummyHeadTop;
		private int _dummyRoot;
		private int _exp;
		private string _faceUrl;
		private string _jobID;
		private int _level;
		private int _uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The wire identifies fields by their number, not their name. A property can be renamed
		/// safely, but changing its number breaks messages from the server.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string charName 
		{
			get { return _charName;}
			set { _charName = value;}
		}
			
		/// <summary>
		/// Integer fields use TwosComplement, a plain varint, so small non-negative values take one
		/// or two bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dummyBLWeapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyBLWeapon 
		{
			get { return _dummyBLWeapon;}
			set { _dummyBLWeapon = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dummyBRWeapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyBRWeapon 
		{
			get { return _dummyBRWeapon;}
			set { _dummyBRWeapon = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dummyHeadMiddle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadMiddle 
		{
			get { return _dummyHeadMiddle;}
			set { _dummyHeadMiddle = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dummyHeadTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyHeadTop 
		{
			get { return _dummyHeadTop;}
			set { _dummyHeadTop = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dummyRoot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dummyRoot 
		{
			get { return _dummyRoot;}
			set { _dummyRoot = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int exp 
		{
			get { return _exp;}
			set { _exp = value;}
		}
			
		/// <summary>
		/// A string field with DataFormat.Default is written as length-prefixed UTF-8.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"jobID", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobID 
		{
			get { return _jobID;}
			set { _jobID = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds decoded fields that this class does not declare, so they are not lost.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
