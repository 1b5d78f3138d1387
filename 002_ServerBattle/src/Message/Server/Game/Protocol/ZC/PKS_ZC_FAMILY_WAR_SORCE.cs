/*
 * Carries two repeated PKS_ZC_FAMILY_WAR_ITEM lists followed by five required scalars in one
 * protobuf-net message. Unlike in PKS_ZC_FAMILY_WAR_REWARD, Count here is a list rather than an
 * int, and the tag numbers differ. The two types therefore cannot read each other's bytes even
 * where their property names match.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_SORCE")]
public class PKS_ZC_FAMILY_WAR_SORCE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Count is a List, not a number, so its length is read as Count.Count, and both lists
        /// start empty and are appended to on decode.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> _Count = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> _Sources = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM>();
		private string _fname1;
		private string _fname2;
		/// <summary>
		/// obsercerCount is a required int under tag 5, so it is sent even when it is 0.
		/// </summary>
		private int _obsercerCount;
		private int _source1;
		private int _source2;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Count", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> Count
		{
			get { return _Count; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Sources", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_ITEM> Sources
		{
			get { return _Sources; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"fname1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string fname1 
		{
			get { return _fname1;}
			set { _fname1 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fname2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string fname2 
		{
			get { return _fname2;}
			set { _fname2 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"obsercerCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int obsercerCount 
		{
			get { return _obsercerCount;}
			set { _obsercerCount = value;}
		}
			
		/// <summary>
		/// source1 and source2 sit at tags 6 and 7 here but at tags 10 and 11 in
		/// PKS_ZC_FAMILY_WAR_REWARD, so copying between the two types has to go property by
		/// property, not by raw bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"source1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int source1 
		{
			get { return _source1;}
			set { _source1 = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"source2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int source2 
		{
			get { return _source2;}
			set { _source2 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
