/*
 * Two required varint ints, num at tag 1 and positionid at tag 2. Both always serialize, defaults
 * included, and unrecognized fields survive through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ChooseAbilityRecast")]
public class PKS_CZ_ChooseAbilityRecast : ProtoBuf.IExtensible
{
	#region Define
        private int _num;
		private int _positionid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
			
		/// <summary>
		/// The tag 2 key byte is 10, so a positionid of 7 is written as 10 07.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"positionid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int positionid 
		{
			get { return _positionid;}
			set { _positionid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
