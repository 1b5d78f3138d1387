/*
 * Sends a list of Record entries, each a flat row of nine required values, packed into repeated
 * field 1 of the outer message. The outer class owns the list, and protobuf-net walks it in order.
 * Each Record is encoded as a nested length-delimited message whose own fields run from 1 to 9.
 * Both levels implement IExtensible, so fields this contract does not declare are kept in their
 * extensionObject stores rather than dropped.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_SHOW_VS_RECORD")]
public class PKS_ZC_JJC_SHOW_VS_RECORD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// This list is never null, and since the property has no setter, new entries must be added
        /// to it directly.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_JJC_SHOW_VS_RECORD.Record> _recordList = new System.Collections.Generic.List<PKS_ZC_JJC_SHOW_VS_RECORD.Record>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"recordList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_JJC_SHOW_VS_RECORD.Record> recordList
		{
			get { return _recordList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Every member of Record is IsRequired, so protobuf-net writes each one even when it holds
		/// its default, such as index 0 or level 0.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Record")]
		public class Record : ProtoBuf.IExtensible
		{
			#region Define
		        private string _faceUrl;
				private int _index;
				private string _jobId;
				private int _level;
				private string _name;
				private int _rankChange;
				private int _root;
				private string _time;
				private int _uid;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
				public string faceUrl 
				{
					get { return _faceUrl;}
					set { _faceUrl = value;}
				}
					
				/// <summary>
				/// TwosComplement is a plain varint. For example, index 5 encodes as the key byte
				/// 0x10 ((2&lt;&lt;3)|0) followed by 0x05.
				/// </summary>
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int index 
				{
					get { return _index;}
					set { _index = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
				public string jobId 
				{
					get { return _jobId;}
					set { _jobId = value;}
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
				/// rankChange is a signed int with TwosComplement, so -3 is sign-extended to 64
				/// bits and written as a ten-byte varint, while 3 takes one byte.
				/// </summary>
				[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rankChange", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int rankChange 
				{
					get { return _rankChange;}
					set { _rankChange = value;}
				}
					
				[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"root", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int root 
				{
					get { return _root;}
					set { _root = value;}
				}
					
				/// <summary>
				/// time travels as a string, not a number, so this contract checks no format.
				/// </summary>
				[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"time", DataFormat = ProtoBuf.DataFormat.Default)]
				public string time 
				{
					get { return _time;}
					set { _time = value;}
				}
					
				[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int uid 
				{
					get { return _uid;}
					set { _uid = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				/// <summary>
				/// Holds fields read from the wire that this Record does not declare, so they are
				/// written back out when the same instance is serialized again.
				/// </summary>
				private ProtoBuf.IExtension extensionObject;
				
				/// <summary>
				/// protobuf-net calls this explicit interface member with createIfMissing true when
				/// it must store an unknown field. The helper then creates extensionObject on first
				/// need.
				/// </summary>
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
