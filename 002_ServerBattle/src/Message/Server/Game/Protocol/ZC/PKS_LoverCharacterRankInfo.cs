/*
 * Describes one ranking entry that pairs two characters, each with its own face URL, job and name
 * in numbered slots 1 and 2, plus a shared happiness value and rank number. All eight fields are
 * required protobuf-net members at tags 1 to 8. They are exposed through properties that do no
 * checks, and unknown fields are kept in the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_LoverCharacterRankInfo")]
public class PKS_LoverCharacterRankInfo : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The fields ending in 1 and the fields ending in 2 form two parallel sets, one per
        /// character. Filling one set and leaving the other empty still serializes, because nothing
        /// ties the two sets together.
        /// </summary>
        private string _faceUrl1;
		private string _faceUrl2;
		private int _happinessValue;
		private int _job1;
		private int _job2;
		private string _name1;
		private string _name2;
		private int _rankNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faceUrl1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl1 
		{
			get { return _faceUrl1;}
			set { _faceUrl1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"faceUrl2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl2 
		{
			get { return _faceUrl2;}
			set { _faceUrl2 = value;}
		}
			
		/// <summary>
		/// happinessValue and rankNum are plain ints with no range check. Negative values are
		/// accepted and are encoded as ten-byte varints under TwosComplement.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"happinessValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int happinessValue 
		{
			get { return _happinessValue;}
			set { _happinessValue = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"job1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int job1 
		{
			get { return _job1;}
			set { _job1 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"job2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int job2 
		{
			get { return _job2;}
			set { _job2 = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"name1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name1 
		{
			get { return _name1;}
			set { _name1 = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"name2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name2 
		{
			get { return _name2;}
			set { _name2 = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"rankNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rankNum 
		{
			get { return _rankNum;}
			set { _rankNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
