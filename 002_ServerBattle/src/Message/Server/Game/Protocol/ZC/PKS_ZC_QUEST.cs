/*
 * Carries six required values for one quest_id as protobuf fields 1 to 6: two counts, a completion
 * flag, rest_day and a state number.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_QUEST")]
public class PKS_ZC_QUEST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Backing fields appear here in alphabetical order, except count, which comes after
        /// quest_id to match its field number 4. The declaration order therefore matches the
        /// numbering.
        /// </summary>
        private int _complete_count;
		private bool _is_complete;
		private int _quest_id;
		private int _count;
		private int _rest_day;
		private int _state;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"complete_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int complete_count 
		{
			get { return _complete_count;}
			set { _complete_count = value;}
		}
			
		/// <summary>
		/// is_complete and state are carried separately. The message itself does not keep them
		/// consistent with each other or with complete_count.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_complete", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool is_complete 
		{
			get { return _is_complete;}
			set { _is_complete = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"quest_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int quest_id 
		{
			get { return _quest_id;}
			set { _quest_id = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int count 
		{
			get { return _count;}
			set { _count = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rest_day", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rest_day 
		{
			get { return _rest_day;}
			set { _rest_day = value;}
		}
			
		/// <summary>
		/// state is a bare int with no enum, so its meaning rests entirely on the code that reads
		/// it. A negative state would cost ten bytes as a varint.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int state 
		{
			get { return _state;}
			set { _state = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
