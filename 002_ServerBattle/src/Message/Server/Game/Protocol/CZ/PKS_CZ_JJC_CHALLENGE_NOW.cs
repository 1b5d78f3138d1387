/*
 * Protobuf-net contract with one required int, cost_diamond, numbered 1, and an extension store
 * for fields the class does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_JJC_CHALLENGE_NOW")]
public class PKS_CZ_JJC_CHALLENGE_NOW : ProtoBuf.IExtensible
{
	#region Define
        private int _cost_diamond;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired forces the tag out even for 0, giving the two bytes 0x08 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cost_diamond", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int cost_diamond 
		{
			get { return _cost_diamond;}
			set { _cost_diamond = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
