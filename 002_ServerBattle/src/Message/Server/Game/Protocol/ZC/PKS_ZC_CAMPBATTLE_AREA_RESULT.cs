/*
 * Result message with three area values, kill totals, a winner and two ranking lists whose entries
 * are the nested TopInfo type. The seven int fields are required and always written. freeTop (tag
 * 5) and royalTop (tag 8) are repeated, so each TopInfo is written as its own length-prefixed
 * entry and an empty list adds no bytes. The tags follow the alphabetical order of the member
 * names, not their meaning.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMPBATTLE_AREA_RESULT")]
public class PKS_ZC_CAMPBATTLE_AREA_RESULT : ProtoBuf.IExtensible
{
	#region Define
        private int _area1;
		private int _area2;
		private int _area3;
		private int _freeKill;
		/// <summary>
		/// Readonly list allocated with the object. Merging into an existing instance appends each
		/// incoming tag 5 entry here, so old entries stay in place.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo> _freeTop = new System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo>();
		private int _kill;
		private int _royalKill;
		/// <summary>
		/// Same pattern as freeTop, at tag 8. The two lists are independent, and each keeps the
		/// order in which its entries were written.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo> _royalTop = new System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo>();
		private int _winner;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"area1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area1 
		{
			get { return _area1;}
			set { _area1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"area2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area2 
		{
			get { return _area2;}
			set { _area2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"area3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int area3 
		{
			get { return _area3;}
			set { _area3 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"freeKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int freeKill 
		{
			get { return _freeKill;}
			set { _freeKill = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"freeTop", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo> freeTop
		{
			get { return _freeTop; }
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int kill 
		{
			get { return _kill;}
			set { _kill = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"royalKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int royalKill 
		{
			get { return _royalKill;}
			set { _royalKill = value;}
		}
			
		[ProtoBuf.ProtoMember(8, Name=@"royalTop", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMPBATTLE_AREA_RESULT.TopInfo> royalTop
		{
			get { return _royalTop; }
		}
			
		/// <summary>
		/// winner is tag 9 although it follows the lists, since the numbering follows names.
		/// Reordering these properties does not change the wire layout, but renumbering does.
		/// </summary>
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"winner", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int winner 
		{
			get { return _winner;}
			set { _winner = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Ranking entry with a required kill at tag 1 and name at tag 2; it keeps its own
		/// extension slot for unknown fields.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"TopInfo")]
		public class TopInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _kill;
				private string _name;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int kill 
				{
					get { return _kill;}
					set { _kill = value;}
				}
					
				/// <summary>
				/// Strings are written as length-prefixed UTF-8, so a name of "abc" becomes 12 03
				/// 61 62 63.
				/// </summary>
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
				public string name 
				{
					get { return _name;}
					set { _name = value;}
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
