/*
 * Protobuf-net message with three required fields: Day (int, field 1), GetTime (string, field 2)
 * and ReceiveTime (int, field 3).
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ONLINE_REWARD")]
public class PKS_ZC_ONLINE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Day;
		/// <summary>
		/// GetTime is carried as text, so no time parsing or format is applied here. Whatever
		/// string is set is sent as its UTF-8 bytes.
		/// </summary>
		private string _GetTime;
		private int _ReceiveTime;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Day", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Day 
		{
			get { return _Day;}
			set { _Day = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GetTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string GetTime 
		{
			get { return _GetTime;}
			set { _GetTime = value;}
		}
			
		/// <summary>
		/// Unlike GetTime, ReceiveTime is a varint int, so its encoded size grows with its
		/// magnitude.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ReceiveTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ReceiveTime 
		{
			get { return _ReceiveTime;}
			set { _ReceiveTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
