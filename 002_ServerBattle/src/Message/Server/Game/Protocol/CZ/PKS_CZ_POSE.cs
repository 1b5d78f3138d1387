/*
 * A protobuf-net message with a single required pose_id integer, encoded under field 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_POSE")]
public class PKS_CZ_POSE : ProtoBuf.IExtensible
{
	#region Define
        private int _pose_id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired means pose_id = 0 still emits 08 00, so the pair is present on the wire for
		/// every value.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pose_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int pose_id 
		{
			get { return _pose_id;}
			set { _pose_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
