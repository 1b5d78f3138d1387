/*
 * Carries one guide identifier as a required int in a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SAVE_GUIDE")]
public class PKS_CZ_SAVE_GUIDE : ProtoBuf.IExtensible
{
	#region Define
        private int _GuideId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// GuideId is emitted under tag 1 every time, even at the default 0, so a receiver cannot
		/// tell an unset value from an explicit zero.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GuideId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int GuideId 
		{
			get { return _GuideId;}
			set { _GuideId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
