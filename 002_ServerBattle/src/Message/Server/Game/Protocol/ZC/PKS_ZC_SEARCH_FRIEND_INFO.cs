/*
 * Holds one optional nested value, info, as field 1 of a protobuf-net contract. Fields the class
 * does not declare are kept in extensionObject, so they survive a read-then-write round trip.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SEARCH_FRIEND_INFO")]
public class PKS_ZC_SEARCH_FRIEND_INFO : ProtoBuf.IExtensible
{
	#region Define
        private FRIEND_SIMPLE_INFO _info;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Not required, so a payload without field 1 leaves info at its default.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
		public FRIEND_SIMPLE_INFO info 
		{
			get { return _info;}
			set { _info = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
