/*
 * Protobuf-net contract holding a new item's type id, its unique id and a RESULT code, written
 * under field numbers 1, 2 and 3. All three fields are required, so each message carries them even
 * when they are zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_CALLREINFORCE")]
public class PKS_ZC_ITEM_CALLREINFORCE : ProtoBuf.IExtensible
{
	#region Define
        private int _newItem_type;
		private ulong _newItem_uid;
		private PKS_ZC_ITEM_CALLREINFORCE.RESULT _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field numbers, not property names, identify values on the wire, so changing 1, 2 or 3
		/// breaks reading by peers. IsRequired makes protobuf-net write the value even when it is
		/// 0.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newItem_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int newItem_type 
		{
			get { return _newItem_type;}
			set { _newItem_type = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"newItem_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong newItem_uid 
		{
			get { return _newItem_uid;}
			set { _newItem_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ITEM_CALLREINFORCE.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Creates the extension holder only when asked with createIfMissing true; otherwise it may
		/// return null when no unknown field was read.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// With EnumPassthru, a number outside RESULT, such as 2, is read as a raw enum value
		/// instead of failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1
			}
	
	#endregion
}
}
