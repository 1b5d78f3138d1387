/*
 * Carries four required ints under tags 1 to 4: memberTitle, memberUid, myTitle and result. Each
 * is a plain varint, so a message with all four at zero still costs eight bytes, because
 * IsRequired forces every field out.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ASSIGN_FAMILY_TITLE")]
public class PKS_ZC_ASSIGN_FAMILY_TITLE : ProtoBuf.IExtensible
{
	#region Define
        private int _memberTitle;
		private int _memberUid;
		private int _myTitle;
		private int _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Keeping these tags stable matters more than declaration order; a swapped tag would make
		/// memberTitle read as memberUid on the other side.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberTitle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberTitle 
		{
			get { return _memberTitle;}
			set { _memberTitle = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"myTitle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int myTitle 
		{
			get { return _myTitle;}
			set { _myTitle = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
