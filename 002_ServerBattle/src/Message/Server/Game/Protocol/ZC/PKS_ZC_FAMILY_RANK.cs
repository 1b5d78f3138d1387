/*
 * Declares a protobuf-net message with a repeated list of PKS_ZC_FAMILY_SIMPLE_INFO, one more such
 * record held apart under tag 2, and an int under tag 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_RANK")]
public class PKS_ZC_FAMILY_RANK : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO> _list = new System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO>();
		/// <summary>
		/// The myFamily field shares the list's element type but is a separate field; nothing here
		/// requires it to also appear in the list.
		/// </summary>
		private PKS_ZC_FAMILY_SIMPLE_INFO _myFamily;
		private int _type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_SIMPLE_INFO> list
		{
			get { return _list; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"myFamily", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FAMILY_SIMPLE_INFO myFamily 
		{
			get { return _myFamily;}
			set { _myFamily = value;}
		}
			
		/// <summary>
		/// The type field is a bare int, and no enum in this class limits its values.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
}
