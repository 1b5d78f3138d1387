/*
 * Sends an applyCount together with a list of PKS_ZC_FAMILY_APPLICATION_INFO entries as a
 * protobuf-net contract. applyCount is a separate required int, and nothing in this code ties it
 * to list.Count, so a receiver can get a count that differs from the number of entries.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_APPLY_LIST")]
public class PKS_ZC_FAMILY_APPLY_LIST : ProtoBuf.IExtensible
{
	#region Define
        private int _applyCount;
		/// <summary>
		/// Decoding appends entries into this readonly list.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_APPLICATION_INFO> _list = new System.Collections.Generic.List<PKS_ZC_FAMILY_APPLICATION_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"applyCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int applyCount 
		{
			get { return _applyCount;}
			set { _applyCount = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_APPLICATION_INFO> list
		{
			get { return _list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
