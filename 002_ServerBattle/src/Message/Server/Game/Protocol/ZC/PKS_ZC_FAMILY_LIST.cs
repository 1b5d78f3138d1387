/*
 * Declares a protobuf-net message carrying an int count under tag 1 and a repeated list of
 * PKS_ZC_FAMILY_SIMPLE_INFO under tag 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_LIST")]
public class PKS_ZC_FAMILY_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The familyCnt field is independent, and nothing here keeps it equal to familyList.Count.
        /// A sender has to set it, and readers cannot assume the two match.
        /// </summary>
        private int _familyCnt;
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO> _familyList = new System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"familyCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int familyCnt 
		{
			get { return _familyCnt;}
			set { _familyCnt = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"familyList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO> familyList
		{
			get { return _familyList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
