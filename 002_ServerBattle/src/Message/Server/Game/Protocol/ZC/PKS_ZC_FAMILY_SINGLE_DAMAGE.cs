/*
 * Packs one record of six scalar values into a protobuf message through protobuf-net. The tag
 * number on each property fixes where that value sits on the wire. Every property is marked
 * required, so it is written even when it holds its default value. Callers set the properties and
 * then hand the object to a protobuf-net serializer, and the extension object keeps any fields
 * this contract does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_SINGLE_DAMAGE")]
public class PKS_ZC_FAMILY_SINGLE_DAMAGE : ProtoBuf.IExtensible
{
	#region Define
        private string _faceUrl;
		private int _job;
		private string _name;
		private int _rank;
		private ulong _singleDamage;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int job 
		{
			get { return _job;}
			set { _job = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
			
		/// <summary>
		/// Tag 5 is an unsigned 64-bit varint, because TwosComplement means a plain varint
		/// encoding, so large values up to ulong.MaxValue can take as many as ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"singleDamage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong singleDamage 
		{
			get { return _singleDamage;}
			set { _singleDamage = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
