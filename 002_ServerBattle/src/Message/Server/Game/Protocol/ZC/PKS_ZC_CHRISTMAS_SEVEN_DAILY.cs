/*
 * Defines a protobuf-net message pairing two required ints, MaxDay at tag 1 and ReceiveDay at tag
 * 2. The class enforces no relation between them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHRISTMAS_SEVEN_DAILY")]
public class PKS_ZC_CHRISTMAS_SEVEN_DAILY : ProtoBuf.IExtensible
{
	#region Define
        private int _MaxDay;
		private int _ReceiveDay;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering either
		/// member breaks compatibility with peers that use the current numbers.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MaxDay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int MaxDay 
		{
			get { return _MaxDay;}
			set { _MaxDay = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ReceiveDay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ReceiveDay 
		{
			get { return _ReceiveDay;}
			set { _ReceiveDay = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
