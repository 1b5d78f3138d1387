/*
 * Wire message for one entry in PKS_ZC_BUFFS: a count, an id, an unsigned uid and two float times,
 * all required so zeros still go on the wire.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BUFF_ITEM")]
public class PKS_ZC_BUFF_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _Count;
		private float _HoldingTime;
		private int _Id;
		private float _Time;
		private uint _Uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement keeps plain varints, so a negative Count such as -1 costs ten bytes on
		/// the wire, while small positive counts take one.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Count 
		{
			get { return _Count;}
			set { _Count = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"HoldingTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float HoldingTime 
		{
			get { return _HoldingTime;}
			set { _HoldingTime = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Time", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float Time 
		{
			get { return _Time;}
			set { _Time = value;}
		}
			
		/// <summary>
		/// Declared uint, so values above int.MaxValue stay positive here; a peer reading tag 5 as
		/// a signed 32-bit int would see them as negative.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public uint Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
