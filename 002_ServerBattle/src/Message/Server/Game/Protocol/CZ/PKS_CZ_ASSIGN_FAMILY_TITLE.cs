/*
 * Carries two required ints, memberUid and title, as protobuf fields 1 and 2; unknown fields are
 * kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ASSIGN_FAMILY_TITLE")]
public class PKS_CZ_ASSIGN_FAMILY_TITLE : ProtoBuf.IExtensible
{
	#region Define
        private int _memberUid;
		private int _title;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
			
		/// <summary>
		/// title is a bare int with no enum, so any number passes; title 2 for memberUid 9 encodes
		/// as 08 09 10 02.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int title 
		{
			get { return _title;}
			set { _title = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
