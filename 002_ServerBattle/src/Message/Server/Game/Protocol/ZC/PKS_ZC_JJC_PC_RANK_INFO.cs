/*
 * Protobuf-net contract describing one entry with three required strings (Job, faceUrl and name)
 * and three required ints (Root, level and pc_uid), numbered 1 to 6. Strings use the default
 * length-prefixed encoding, and ints are varints.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_PC_RANK_INFO")]
public class PKS_ZC_JJC_PC_RANK_INFO : ProtoBuf.IExtensible
{
	#region Define
        private string _Job;
		private int _Root;
		private string _faceUrl;
		private int _level;
		private string _name;
		private int _pc_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// DataFormat.Default makes each string a length-prefixed UTF-8 field; Job is a string
		/// here, not a numeric id.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Job", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Job 
		{
			get { return _Job;}
			set { _Job = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Root", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Root 
		{
			get { return _Root;}
			set { _Root = value;}
		}
			
		/// <summary>
		/// faceUrl is an ordinary string; this class neither parses nor checks it.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		/// <summary>
		/// pc_uid is a 32-bit int here, unlike the ulong uids in the item messages, so values above
		/// int.MaxValue do not fit.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pc_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int pc_uid 
		{
			get { return _pc_uid;}
			set { _pc_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
