/*
 * Defines a protobuf-net contract with three required fields: currenciesType and num as int
 * varints on tags 1 and 2, and a bool series on tag 3. All three are written on every
 * serialization, even at their defaults.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EXCHANGE")]
public class PKS_CZ_EXCHANGE : ProtoBuf.IExtensible
{
	#region Define
        private int _currenciesType;
		private int _num;
		private bool _series;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currenciesType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currenciesType 
		{
			get { return _currenciesType;}
			set { _currenciesType = value;}
		}
			
		/// <summary>
		/// No range check is made. A negative num under TwosComplement costs ten bytes, for example
		/// -1 as 0x10 followed by nine 0xFF bytes and a final 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
			
		/// <summary>
		/// Tag 3 with wire type 0 gives key byte 0x18, so series = true is sent as 0x18 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"series", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool series 
		{
			get { return _series;}
			set { _series = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
