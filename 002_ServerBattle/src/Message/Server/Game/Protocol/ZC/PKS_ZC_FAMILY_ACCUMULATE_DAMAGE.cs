/*
 * Describes one damage entry as a protobuf-net contract: a ulong total, face url and name strings,
 * and int uid and job. All five fields are required. Field numbers do not follow name order, so
 * uid is 3 and job is 4, and those numbers, not positions, identify them on the wire.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_ACCUMULATE_DAMAGE")]
public class PKS_ZC_FAMILY_ACCUMULATE_DAMAGE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _accumulateDamage;
		private string _faceUrl;
		private int _uid;
		private int _job;
		private string _name;
	#endregion
		

	#region Property
			
		/// <summary>
		/// As an unsigned varint, totals above 2^63 - 1 still fit, though they take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"accumulateDamage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong accumulateDamage 
		{
			get { return _accumulateDamage;}
			set { _accumulateDamage = value;}
		}
			
		/// <summary>
		/// Strings are written as UTF-8 with a length prefix, so the byte length, not the character
		/// count, sets the size.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int job 
		{
			get { return _job;}
			set { _job = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
