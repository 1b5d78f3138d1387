/*
 * Pairs a character_instance_id with an emot_id as required int fields 1 and 2;
 * PKS_ZC_EMOTICONLIST repeats this message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMOTICON")]
public class PKS_ZC_EMOTICON : ProtoBuf.IExtensible
{
	#region Define
        private int _character_instance_id;
		private int _emot_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The Name strings match the property names, but the wire uses only field numbers 1 and 2,
		/// so renaming a property leaves the encoded bytes unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"character_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int character_instance_id 
		{
			get { return _character_instance_id;}
			set { _character_instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"emot_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int emot_id 
		{
			get { return _emot_id;}
			set { _emot_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
