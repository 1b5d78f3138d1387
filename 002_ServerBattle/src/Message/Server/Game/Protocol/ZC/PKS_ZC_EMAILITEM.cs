/*
 * Describes one item entry with TypeId and Count, a 64-bit ItemUid, and SendTime and DelTime as
 * strings. All five fields are required, and both times travel as text, so their format is fixed
 * by whatever code fills them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMAILITEM")]
public class PKS_ZC_EMAILITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _Count;
		private string _DelTime;
		/// <summary>
		/// ItemUid is a ulong; with TwosComplement it is written as an unsigned varint, so values
		/// up to 2^64-1 fit without sign handling.
		/// </summary>
		private ulong _ItemUid;
		private string _SendTime;
		private int _TypeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Count 
		{
			get { return _Count;}
			set { _Count = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DelTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string DelTime 
		{
			get { return _DelTime;}
			set { _DelTime = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SendTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string SendTime 
		{
			get { return _SendTime;}
			set { _SendTime = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Unknown fields read from a newer sender are parked here and written back out when the
		/// object is serialized again.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
