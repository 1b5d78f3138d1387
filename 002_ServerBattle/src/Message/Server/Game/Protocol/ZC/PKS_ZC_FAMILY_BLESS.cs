/*
 * Returns contribution, extReward and result as three required ints in a protobuf-net contract,
 * fields 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_BLESS")]
public class PKS_ZC_FAMILY_BLESS : ProtoBuf.IExtensible
{
	#region Define
        private int _contribution;
		private int _extReward;
		private int _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// contribution = 150 is encoded as tag 0x08 followed by 0x96 0x01. Each field carries its
		/// own tag, so readers match fields by number, not by position.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"contribution", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int contribution 
		{
			get { return _contribution;}
			set { _contribution = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"extReward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int extReward 
		{
			get { return _extReward;}
			set { _extReward = value;}
		}
			
		/// <summary>
		/// result is a plain int, so this contract sets no allowed range of codes.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
