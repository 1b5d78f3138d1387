/*
 * Carries two required integers, activebtn and skillid_btn1, as tags 1 and 2 of a protobuf-net
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SKILLBOTTON")]
public class PKS_CZ_SKILLBOTTON : ProtoBuf.IExtensible
{
	#region Define
        private int _activebtn;
		private int _skillid_btn1;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag 1; IsRequired writes it even at 0, which leaves no way to mark the value as absent.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activebtn", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int activebtn 
		{
			get { return _activebtn;}
			set { _activebtn = value;}
		}
			
		/// <summary>
		/// Tag 2 follows tag 1 on the wire; renumbering either tag breaks decoding by peers built
		/// against this contract.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillid_btn1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int skillid_btn1 
		{
			get { return _skillid_btn1;}
			set { _skillid_btn1 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
