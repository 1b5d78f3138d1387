/*
 * Carries eight required values numbered 1 to 8: two bools, one int and five strings. protobuf-net
 * writes the bools and the int as varints and the strings as length-delimited bytes, each under
 * its field number. Because of IsRequired, defaults such as false or 0 are still written.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_GET_LOVER_CARDINFO")]
public class PKS_ZC_LOVER_GET_LOVER_CARDINFO : ProtoBuf.IExtensible
{
	#region Define
        private bool _canInvitation;
		private string _faceUrl;
		/// <summary>
		/// happinessValue uses TwosComplement, so 100 takes one byte after key 0x18, while a
		/// negative value would be sign-extended to ten bytes.
		/// </summary>
		private int _happinessValue;
		private bool _isGiftBagAlreadyOpen;
		private string _jobID;
		private string _loverCardId;
		private string _loverName;
		/// <summary>
		/// weddingTime is a string, so no date format is enforced here; whatever text the sender
		/// sets is passed along as is.
		/// </summary>
		private string _weddingTime;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canInvitation", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool canInvitation 
		{
			get { return _canInvitation;}
			set { _canInvitation = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"happinessValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int happinessValue 
		{
			get { return _happinessValue;}
			set { _happinessValue = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isGiftBagAlreadyOpen", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isGiftBagAlreadyOpen 
		{
			get { return _isGiftBagAlreadyOpen;}
			set { _isGiftBagAlreadyOpen = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"jobID", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobID 
		{
			get { return _jobID;}
			set { _jobID = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"loverCardId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string loverCardId 
		{
			get { return _loverCardId;}
			set { _loverCardId = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"loverName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string loverName 
		{
			get { return _loverName;}
			set { _loverName = value;}
		}
			
		/// <summary>
		/// Field 8 gets key 0x42 ((8&lt;&lt;3)|2), the largest field number in this message.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"weddingTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string weddingTime 
		{
			get { return _weddingTime;}
			set { _weddingTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
