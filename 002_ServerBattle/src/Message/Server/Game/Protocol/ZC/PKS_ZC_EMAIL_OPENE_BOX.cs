/*
 * Wraps a list of PKS_ZC_EMAIL_ITEM entries as repeated field 1 so the whole set goes out in one
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMAIL_OPENE_BOX")]
public class PKS_ZC_EMAIL_OPENE_BOX : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Created once and exposed read-only; an empty list serializes to no bytes, so a receiver
        /// sees zero entries.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_EMAIL_ITEM> _Emails = new System.Collections.Generic.List<PKS_ZC_EMAIL_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Emails", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_EMAIL_ITEM> Emails
		{
			get { return _Emails; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
