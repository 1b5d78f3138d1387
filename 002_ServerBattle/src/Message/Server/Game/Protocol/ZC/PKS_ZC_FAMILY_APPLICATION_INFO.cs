/*
 * Describes one application entry as a protobuf-net contract of seven required fields: applyTime,
 * faceUrl, job and name as strings, and level, power and uid as ints. It is the element type of
 * the list in PKS_ZC_FAMILY_APPLY_LIST. Field numbers follow the alphabetical order of the names,
 * from applyTime at 1 to uid at 7.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_APPLICATION_INFO")]
public class PKS_ZC_FAMILY_APPLICATION_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// applyTime is plain text, and nothing in this contract parses it or checks its format.
        /// </summary>
        private string _applyTime;
		private string _faceUrl;
		private string _job;
		private int _level;
		private string _name;
		private int _power;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"applyTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string applyTime 
		{
			get { return _applyTime;}
			set { _applyTime = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
			
		/// <summary>
		/// job is a string here, while PKS_ZC_FAMILY_ACCUMULATE_DAMAGE carries job as an int, so
		/// values from the two messages need conversion before they can be compared.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"job", DataFormat = ProtoBuf.DataFormat.Default)]
		public string job 
		{
			get { return _job;}
			set { _job = value;}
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
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
