/*
 * Holds three required ints, diamondcount, times and value, as fields 1 to 3 of a protobuf-net
 * contract. It is the element type of the values list in PKS_ZC_EXCHANGERESULTLIST.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EXCHANGERESULT")]
public class PKS_ZC_EXCHANGERESULT : ProtoBuf.IExtensible
{
	#region Define
        private int _diamondcount;
		private int _times;
		private int _value;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"diamondcount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int diamondcount 
		{
			get { return _diamondcount;}
			set { _diamondcount = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int times 
		{
			get { return _times;}
			set { _times = value;}
		}
			
		/// <summary>
		/// Inside this setter the contextual keyword value is the incoming argument, not the
		/// property, so _value = value stores what the caller passed.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int value 
		{
			get { return _value;}
			set { _value = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
