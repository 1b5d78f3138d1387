/*
 * Declares a protobuf-net message whose only field is a repeated list of the nested PracticeInfo
 * record, each holding two required ints. The nested type has its own tag space, so its tags 1 and
 * 2 do not clash with the outer list's tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_PRACTICE_INFO")]
public class PKS_ZC_FAMILY_PRACTICE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_PRACTICE_INFO.PracticeInfo> _list = new System.Collections.Generic.List<PKS_ZC_FAMILY_PRACTICE_INFO.PracticeInfo>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_PRACTICE_INFO.PracticeInfo> list
		{
			get { return _list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// PracticeInfo is the list element. Each entry is written under the outer tag 1 as a
		/// length-delimited block holding its exp and id varints.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"PracticeInfo")]
		public class PracticeInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _exp;
				private int _id;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int exp 
				{
					get { return _exp;}
					set { _exp = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int id 
				{
					get { return _id;}
					set { _id = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				/// <summary>
				/// Each PracticeInfo keeps its own unknown-field store, separate from the outer
				/// message's store.
				/// </summary>
				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
