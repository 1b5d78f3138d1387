/*
 * Reports a killerName together with two flags, loseItem and loseMax, as three required fields.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PVP_DEAD")]
public class PKS_ZC_PVP_DEAD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// killerName is length-prefixed UTF-8, so non-ASCII text takes more bytes than characters,
        /// for example three bytes for most CJK characters.
        /// </summary>
        private string _killerName;
		private bool _loseItem;
		private bool _loseMax;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"killerName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string killerName 
		{
			get { return _killerName;}
			set { _killerName = value;}
		}
			
		/// <summary>
		/// Both flags are varints holding 0 or 1. As required fields, each adds two bytes even when
		/// it is false.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"loseItem", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool loseItem 
		{
			get { return _loseItem;}
			set { _loseItem = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"loseMax", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool loseMax 
		{
			get { return _loseMax;}
			set { _loseMax = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
