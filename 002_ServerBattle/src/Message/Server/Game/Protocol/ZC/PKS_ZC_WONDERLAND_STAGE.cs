/*
 * Carries one stage entry as a protobuf-net message: a reward string, a nested list of
 * PKS_ZC_WONDERLAND_INFO messages and two integers, under field numbers 1 to 4.
 * PKS_ZC_WONDERLAND_STATE holds a list of these entries. Unknown fields read from the wire are
 * kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WONDERLAND_STAGE")]
public class PKS_ZC_WONDERLAND_STAGE : ProtoBuf.IExtensible
{
	#region Define
        private string _BoxReward;
		/// <summary>
		/// The field is readonly and the property has no setter, so a read appends the received
		/// entries to this one list. The list is never null, and an empty list writes nothing for
		/// field 2.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_WONDERLAND_INFO> _Infos = new System.Collections.Generic.List<PKS_ZC_WONDERLAND_INFO>();
		private int _Stage;
		private int _TotalStarCount;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BoxReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public string BoxReward 
		{
			get { return _BoxReward;}
			set { _BoxReward = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_WONDERLAND_INFO> Infos
		{
			get { return _Infos; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Stage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Stage 
		{
			get { return _Stage;}
			set { _Stage = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TotalStarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TotalStarCount 
		{
			get { return _TotalStarCount;}
			set { _TotalStarCount = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
