/*
 * Message for one area's progress: area and flag ids, an owner, and two flags named done and
 * interrupt. All five are required, so false and zero values are still sent.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_AREA_PROCESS")]
public class PKS_ZC_CAMPBATTLE_AREA_PROCESS : ProtoBuf.IExtensible
{
	#region Define
        private int _areaID;
		private bool _done;
		private int _flagID;
		private bool _interrupt;
		private int _owner;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"areaID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int areaID 
		{
			get { return _areaID;}
			set { _areaID = value;}
		}
			
		/// <summary>
		/// Bools use the Default format, a one-byte varint: done false at tag 2 encodes as 10 00,
		/// and true as 10 01.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"done", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool done 
		{
			get { return _done;}
			set { _done = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"flagID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int flagID 
		{
			get { return _flagID;}
			set { _flagID = value;}
		}
			
		/// <summary>
		/// interrupt at tag 4 uses key byte 20, so true is 20 01. done and interrupt are separate
		/// fields, and nothing here stops both being true at once.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"interrupt", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool interrupt 
		{
			get { return _interrupt;}
			set { _interrupt = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"owner", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner 
		{
			get { return _owner;}
			set { _owner = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
