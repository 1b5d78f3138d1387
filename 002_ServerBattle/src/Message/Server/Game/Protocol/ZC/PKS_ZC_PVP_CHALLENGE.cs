/*
 * Pairs an agree flag with a destName string. Both are required, so false is still written.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PVP_CHALLENGE")]
public class PKS_ZC_PVP_CHALLENGE : ProtoBuf.IExtensible
{
	#region Define
        private bool _agree;
		private string _destName;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is IsRequired, a false agree still goes out as one tag byte and one
		/// zero byte, two bytes in all.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool agree 
		{
			get { return _agree;}
			set { _agree = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"destName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string destName 
		{
			get { return _destName;}
			set { _destName = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
