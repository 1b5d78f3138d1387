/*
 * Carries one required int, token, under tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BACK_TO_BARRACK")]
public class PKS_ZC_BACK_TO_BARRACK : ProtoBuf.IExtensible
{
	#region Define
        private int _token;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The token is a plain varint, so a token of 300 encodes as 08 AC 02, three bytes in
		/// total. Any negative token costs eleven bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"token", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int token 
		{
			get { return _token;}
			set { _token = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
