/*
 * Message with one required int, winner, at tag 1. Because it is always written, a winner of 0
 * reaches the peer as 08 00 rather than being omitted. Its bytes match
 * PKS_ZC_CAMPBATTLE_LAST_WINNER, so the type must be known from outside the body.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_EQUAL")]
public class PKS_ZC_CAMPBATTLE_EQUAL : ProtoBuf.IExtensible
{
	#region Define
        private int _winner;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"winner", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int winner 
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
