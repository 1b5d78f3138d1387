/*
 * A protobuf-net message contract holding three lock flags plus a position id and a recast count.
 * The serializer reads and writes each property under its fixed tag, and the extension object
 * keeps any fields this class does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_AbilityBookRecast")]
public class PKS_CZ_AbilityBookRecast : ProtoBuf.IExtensible
{
	#region Define
        private bool _isLockA1;
		private bool _isLockA2;
		private bool _isLockA3;
		private int _positionid;
		private int _recasttimes;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tags 1 to 3 are the three flags in order. IsRequired makes a false flag still be written
		/// as a varint 0 with its tag instead of being omitted.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isLockA1", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isLockA1 
		{
			get { return _isLockA1;}
			set { _isLockA1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isLockA2", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isLockA2 
		{
			get { return _isLockA2;}
			set { _isLockA2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isLockA3", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isLockA3 
		{
			get { return _isLockA3;}
			set { _isLockA3 = value;}
		}
			
		/// <summary>
		/// TwosComplement writes a plain varint. Values 0 to 127 take one byte, but any negative
		/// value takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"positionid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int positionid 
		{
			get { return _positionid;}
			set { _positionid = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"recasttimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recasttimes 
		{
			get { return _recasttimes;}
			set { _recasttimes = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
