/*
 * Protobuf-net message carrying a single required int quest_id at tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_QUEST_NOTIFY")]
public class PKS_ZC_QUEST_NOTIFY : ProtoBuf.IExtensible
{
	#region Define
        private int _quest_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement encodes quest_id as a plain varint: small positive ids take one or two
		/// bytes, while any negative value takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quest_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int quest_id 
		{
			get { return _quest_id;}
			set { _quest_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
