/*
 * Message with a bool isMyself and three required ints (num, ownKill and owner) at tags 1 to 4.
 * All four are written even when false or zero.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_KILL")]
public class PKS_ZC_CAMPBATTLE_KILL : ProtoBuf.IExtensible
{
	#region Define
        private bool _isMyself;
		private int _num;
		private int _ownKill;
		private int _owner;
	#endregion
		

	#region Property
			
		/// <summary>
		/// For isMyself true, num 3, ownKill 1 and owner 2, the body is 08 01 10 03 18 01 20 02,
		/// eight bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isMyself", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isMyself 
		{
			get { return _isMyself;}
			set { _isMyself = value;}
		}
			
		/// <summary>
		/// num and ownKill are separate fields; nothing in this class ties one to the other.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ownKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ownKill 
		{
			get { return _ownKill;}
			set { _ownKill = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"owner", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
