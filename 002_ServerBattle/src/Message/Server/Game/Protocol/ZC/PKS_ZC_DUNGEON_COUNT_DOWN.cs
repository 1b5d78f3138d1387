/*
 * Defines a protobuf-net message of three required ints, restScore, second and wave, at tags 1 to
 * 3. Each is written even when zero, and the class relates none of them to the others.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_COUNT_DOWN")]
public class PKS_ZC_DUNGEON_COUNT_DOWN : ProtoBuf.IExtensible
{
	#region Define
        private int _restScore;
		private int _second;
		private int _wave;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"restScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int restScore 
		{
			get { return _restScore;}
			set { _restScore = value;}
		}
			
		/// <summary>
		/// Each field is a plain varint int that the class never clamps, so a negative second or
		/// wave is sent and read back unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"second", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int second 
		{
			get { return _second;}
			set { _second = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"wave", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int wave 
		{
			get { return _wave;}
			set { _wave = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
