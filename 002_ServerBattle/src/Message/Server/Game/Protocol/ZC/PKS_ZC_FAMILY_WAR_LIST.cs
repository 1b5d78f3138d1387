/*
 * Pairs a repeated list of PKS_ZC_FAMILY_WAR_ITEM entries under tag 1 with a required winner
 * string under tag 2 in one protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_LIST")]
public class PKS_ZC_FAMILY_WAR_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is get-only and initialized here, so readers can iterate it without a null
        /// check, and decoding adds to whatever entries it already holds.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> _list = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM>();
		private string _winner;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> list
		{
			get { return _list; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"winner", DataFormat = ProtoBuf.DataFormat.Default)]
		public string winner 
		{
			get { return _winner;}
			set { _winner = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
