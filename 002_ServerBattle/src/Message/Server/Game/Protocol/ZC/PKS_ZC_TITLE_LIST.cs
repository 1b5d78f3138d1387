/*
 * Wraps a repeated list of PKS_ZC_TITLE_INFO entries as field 1, keeping any unknown fields in
 * extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TITLE_LIST")]
public class PKS_ZC_TITLE_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list reference never changes, so callers fill it directly. Each entry becomes a
        /// length-delimited tag-1 record, and zero entries produce an empty message body.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_TITLE_INFO> _Titles = new System.Collections.Generic.List<PKS_ZC_TITLE_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Titles", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_TITLE_INFO> Titles
		{
			get { return _Titles; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
