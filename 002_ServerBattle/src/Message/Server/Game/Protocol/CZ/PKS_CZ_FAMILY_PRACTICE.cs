/*
 * Defines a protobuf-net contract with a required int id on tag 1 and two required bools, single
 * on tag 2 and useItem on tag 3. All three are always written, so a default instance yields 0x08
 * 0x00 0x10 0x00 0x18 0x00.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_FAMILY_PRACTICE")]
public class PKS_CZ_FAMILY_PRACTICE : ProtoBuf.IExtensible
{
	#region Define
        private int _id;
		private bool _single;
		private bool _useItem;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id 
		{
			get { return _id;}
			set { _id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"single", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool single 
		{
			get { return _single;}
			set { _single = value;}
		}
			
		/// <summary>
		/// The tag-3 key is 0x18, so useItem = true adds 0x18 0x01 after the other two fields.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"useItem", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool useItem 
		{
			get { return _useItem;}
			set { _useItem = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
