/*
 * Declares a protobuf-net message of three required string fields, tags 1 to 3, each written as
 * length-prefixed UTF-8 text.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_FIRST_WIN")]
public class PKS_ZC_FAMILY_DUNGEON_FIRST_WIN : ProtoBuf.IExtensible
{
	#region Define
        private string _chiefName;
		private string _familyName;
		private string _time;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chiefName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string chiefName 
		{
			get { return _chiefName;}
			set { _chiefName = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"familyName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string familyName 
		{
			get { return _familyName;}
			set { _familyName = value;}
		}
			
		/// <summary>
		/// The time field is carried as a string, not a number, so its format is whatever the
		/// sender puts in; nothing here parses or checks it.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = ProtoBuf.DataFormat.Default)]
		public string time 
		{
			get { return _time;}
			set { _time = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds fields whose tags this class does not declare, so they survive a read-and-write
		/// round trip. It stays null until first needed.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
