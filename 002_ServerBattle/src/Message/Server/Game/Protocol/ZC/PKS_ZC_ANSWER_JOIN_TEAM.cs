/*
 * Carries a single bool, agree, as required tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ANSWER_JOIN_TEAM")]
public class PKS_ZC_ANSWER_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private bool _agree;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Booleans encode as a varint of 0 or 1, and IsRequired means false is still written, so
		/// the two bytes 08 00 appear on the wire for false.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool agree 
		{
			get { return _agree;}
			set { _agree = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
