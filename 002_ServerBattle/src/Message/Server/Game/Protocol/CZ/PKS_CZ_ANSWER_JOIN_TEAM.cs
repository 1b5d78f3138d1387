/*
 * Carries a required bool, agree, and a required int, applyUid, as protobuf fields 1 and 2, with
 * unknown fields kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ANSWER_JOIN_TEAM")]
public class PKS_CZ_ANSWER_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private bool _agree;
		private int _applyUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, false is still sent as 08 00 instead of being dropped.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool agree 
		{
			get { return _agree;}
			set { _agree = value;}
		}
			
		/// <summary>
		/// Fields are written in number order, so agree true with applyUid 7 encodes as 08 01 10
		/// 07.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"applyUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int applyUid 
		{
			get { return _applyUid;}
			set { _applyUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
