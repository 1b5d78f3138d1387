/*
 * Carries two required ints, Id and IndexNum, as protobuf fields 1 and 2 in plain varint form;
 * unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_AREA_REWARD")]
public class PKS_CZ_AREA_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Id;
		private int _IndexNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		/// <summary>
		/// IndexNum is field 2 with key byte 10, so Id 3 with IndexNum 1 encodes as 08 03 10 01.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IndexNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int IndexNum 
		{
			get { return _IndexNum;}
			set { _IndexNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
