/*
 * Describes a detailed profile as one protobuf-net message. It holds a repeated list of nested
 * EquipInfo entries under tag 1, then ten required ints and two required strings under tags 2 to
 * 13. EquipInfo is its own small message of two ints, and each list element is written as a
 * length-prefixed sub-message. Callers fill the scalars through the setters and add entries to
 * equipList, which exists from construction.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FRIEND_DETAIL")]
public class PKS_ZC_FRIEND_DETAIL : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Because the element type is the nested EquipInfo, other code refers to it as
        /// PKS_ZC_FRIEND_DETAIL.EquipInfo; this readonly list is appended to on decode.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FRIEND_DETAIL.EquipInfo> _equipList = new System.Collections.Generic.List<PKS_ZC_FRIEND_DETAIL.EquipInfo>();
		private int _friendPoint;
		private int _headMiddle;
		private int _headTop;
		private int _hearts;
		/// <summary>
		/// jobId is declared as a string, unlike job in PKS_ZC_FAMILY_SINGLE_DAMAGE, which is an
		/// int, so values do not carry over between the two without conversion.
		/// </summary>
		private string _jobId;
		private int _level;
		private int _mount;
		private string _name;
		private int _power;
		private int _root;
		private int _uid;
		private int _weapon;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"equipList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FRIEND_DETAIL.EquipInfo> equipList
		{
			get { return _equipList; }
		}
			
		/// <summary>
		/// Every scalar from tag 2 to tag 13 is required, so a zero or an empty string is still
		/// written rather than left out.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"friendPoint", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int friendPoint 
		{
			get { return _friendPoint;}
			set { _friendPoint = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"headMiddle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int headMiddle 
		{
			get { return _headMiddle;}
			set { _headMiddle = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"headTop", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int headTop 
		{
			get { return _headTop;}
			set { _headTop = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"hearts", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hearts 
		{
			get { return _hearts;}
			set { _hearts = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"jobId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string jobId 
		{
			get { return _jobId;}
			set { _jobId = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level 
		{
			get { return _level;}
			set { _level = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"mount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mount 
		{
			get { return _mount;}
			set { _mount = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"power", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int power 
		{
			get { return _power;}
			set { _power = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"root", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int root 
		{
			get { return _root;}
			set { _root = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"weapon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int weapon 
		{
			get { return _weapon;}
			set { _weapon = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EquipInfo is nested only for naming; as a protobuf message it is encoded on its own,
		/// with tag numbering that starts again at 1 and its own extension store.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"EquipInfo")]
		public class EquipInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _index;
				private int _typeId;
			#endregion
				

			#region Property
					
				/// <summary>
				/// index and typeId are required ints, and if two entries share the same index both
				/// are kept in the list, because nothing here removes duplicates.
				/// </summary>
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int index 
				{
					get { return _index;}
					set { _index = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int typeId 
				{
					get { return _typeId;}
					set { _typeId = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				/// <summary>
				/// This store is separate from the outer class's extension store, so unknown fields
				/// inside an equipment entry stay with that entry.
				/// </summary>
				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
