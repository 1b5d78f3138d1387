/*
 * Holds two required strings and one required int as a protobuf-net message, with tags 1 to 3 in
 * alphabetical order of the property names; unknown fields on the wire go to extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_SEND_BULLET_SCREEN")]
public class PKS_ZC_LOVER_SEND_BULLET_SCREEN : ProtoBuf.IExtensible
{
	#region Define
        private string _BulletScreen;
		private int _Camp;
		private string _Name;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Sent as a length-prefixed UTF-8 string, so its byte length, not its character count,
		/// sets the size: three CJK characters take nine bytes plus the tag and length.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BulletScreen", DataFormat = ProtoBuf.DataFormat.Default)]
		public string BulletScreen 
		{
			get { return _BulletScreen;}
			set { _BulletScreen = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Camp 
		{
			get { return _Camp;}
			set { _Camp = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
