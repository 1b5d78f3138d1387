/*
 * Holds three required ints (AcquisitionCount, BlessingCount and GemId) at tags 1 to 3 as a
 * protobuf-net message, with plain properties and an extension store for unrecognised fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACQUISITION_TASK")]
public class PKS_ZC_ACQUISITION_TASK : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The counts are signed ints with no lower bound enforced here. A negative count
        /// serializes as a ten-byte varint.
        /// </summary>
        private int _AcquisitionCount;
		private int _BlessingCount;
		private int _GemId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AcquisitionCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int AcquisitionCount 
		{
			get { return _AcquisitionCount;}
			set { _AcquisitionCount = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BlessingCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int BlessingCount 
		{
			get { return _BlessingCount;}
			set { _BlessingCount = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int GemId 
		{
			get { return _GemId;}
			set { _GemId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
