/*
 * Wraps one required int, bossId, under tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BOSSWORNING")]
public class PKS_ZC_BOSSWORNING : ProtoBuf.IExtensible
{
	#region Define
        private int _bossId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written as a plain varint. An id of 0 is still emitted because IsRequired forces
		/// defaults out, so the receiver sees the field present either way.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int bossId 
		{
			get { return _bossId;}
			set { _bossId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
