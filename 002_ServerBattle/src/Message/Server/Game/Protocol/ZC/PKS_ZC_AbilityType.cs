/*
 * Wraps a single required int, AbilityType, at tag 1. PKS_ZC_AbiltyAttribute embeds it as a
 * submessage rather than a bare int, so it costs a tag and a length prefix on top of the value.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_AbilityType")]
public class PKS_ZC_AbilityType : ProtoBuf.IExtensible
{
	#region Define
        private int _AbilityType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes a zero value get written too.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AbilityType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int AbilityType 
		{
			get { return _AbilityType;}
			set { _AbilityType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
