/*
 * Defines a protobuf-net message with two required ints, result at tag 1 and score at tag 2, each
 * written even when zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_COLLECT_ITEM")]
public class PKS_ZC_COLLECT_ITEM : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both fields start at 0. A reader sees the same 0 if the sender never set them, because
        /// required fields are still emitted.
        /// </summary>
        private int _result;
		private int _score;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int score 
		{
			get { return _score;}
			set { _score = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
