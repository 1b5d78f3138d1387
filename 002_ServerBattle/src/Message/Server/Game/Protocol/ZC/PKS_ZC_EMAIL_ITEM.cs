/*
 * Carries seven required fields for one list entry: read and receive flags, send time, sender
 * name, title, an int Type and an int Uid. PKS_ZC_EMAIL_OPENE_BOX holds a list of these.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_EMAIL_ITEM")]
public class PKS_ZC_EMAIL_ITEM : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both flags are bools encoded as varint 0 or 1; because they are required, false is still
        /// written rather than omitted.
        /// </summary>
        private bool _IsRead;
		private bool _IsReceive;
		private string _SendTime;
		private string _SenderName;
		private string _Title;
		private int _Type;
		private int _Uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsRead", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsRead 
		{
			get { return _IsRead;}
			set { _IsRead = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsReceive", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsReceive 
		{
			get { return _IsReceive;}
			set { _IsReceive = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SendTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string SendTime 
		{
			get { return _SendTime;}
			set { _SendTime = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SenderName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string SenderName 
		{
			get { return _SenderName;}
			set { _SenderName = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Title", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Title 
		{
			get { return _Title;}
			set { _Title = value;}
		}
			
		/// <summary>
		/// Type is a bare int with no enum in this contract, so its meaning lives in the code that
		/// sets and reads it.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
			
		/// <summary>
		/// Uid is a 32-bit int here, unlike the ulong ItemUid in PKS_ZC_EMAILITEM, so values above
		/// int.MaxValue cannot be carried.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Uid 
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
