using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TITLE_LIST")]
public class PKS_ZC_TITLE_LIST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<TitlesItem> _Titles = new System.Collections.Generic.List<TitlesItem>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Titles", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<TitlesItem> Titles
		{
			get { return _Titles; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"TitlesItem")]
		public class TitlesItem : ProtoBuf.IExtensible
		{
			#region Define
		        private int _EquipIndex;
				private int _Id;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EquipIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int EquipIndex 
				{
					get { return _EquipIndex;}
					set { _EquipIndex = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Id 
				{
					get { return _Id;}
					set { _Id = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
