/*
 * A protobuf-net message from the barrack server to the client. It carries a list of
 * announcements, and each entry holds one required integer type.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_ANNOUNCEMENT")]
public class PKS_BC_ANNOUNCEMENT : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is readonly and created with the message, so protobuf-net adds decoded entries
        /// to it through the getter-only property.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_BC_ANNOUNCEMENT.AnnouncementInfo> _list = new System.Collections.Generic.List<PKS_BC_ANNOUNCEMENT.AnnouncementInfo>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field 1 is repeated: an empty list writes nothing, and each entry is encoded as its own
		/// nested message.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_BC_ANNOUNCEMENT.AnnouncementInfo> list
		{
			get { return _list; }
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds fields that this class does not declare, kept after decoding; GetExtensionObject
		/// creates it only when createIfMissing is true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"AnnouncementInfo")]
		public class AnnouncementInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _type;
			#endregion
				

			#region Property
					
				/// <summary>
				/// TwosComplement encodes the value as a plain varint, so a negative type takes ten
				/// bytes on the wire.
				/// </summary>
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int type 
				{
					get { return _type;}
					set { _type = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
