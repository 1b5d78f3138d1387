/*
 * Defines a protobuf-net message with a repeated list of PKS_ZC_CAMP_CANDIDATES entries in field
 * 1, followed by a required flag and two required integers in fields 2 to 4. The list is created
 * once and exposed without a setter, so deserialization appends into it. The three scalars are
 * plain get/set properties.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CAMP_LEADERBOARD")]
public class PKS_ZC_CAMP_LEADERBOARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and initialized here, so Candidates is never null and starts empty.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES> _Candidates = new System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES>();
		private bool _IsCelebrity;
		private int _Offset;
		private int _Rank;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Candidates", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES> Candidates
		{
			get { return _Candidates; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsCelebrity", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsCelebrity 
		{
			get { return _IsCelebrity;}
			set { _IsCelebrity = value;}
		}
			
		/// <summary>
		/// Offset and Rank are TwosComplement varints, so negative values are accepted but each one
		/// costs ten bytes on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Offset", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Offset 
		{
			get { return _Offset;}
			set { _Offset = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Rank 
		{
			get { return _Rank;}
			set { _Rank = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
