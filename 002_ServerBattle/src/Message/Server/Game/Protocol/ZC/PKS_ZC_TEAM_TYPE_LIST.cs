/*
 * Wraps a repeated list of PKS_ZC_TEAM_INFO messages, so one payload nests each team along with
 * its own member list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TEAM_TYPE_LIST")]
public class PKS_ZC_TEAM_TYPE_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// A get-only list filled in place on read. Each team is written as a separate
        /// length-delimited tag-1 entry, and an empty list writes no bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_TEAM_INFO> _teams = new System.Collections.Generic.List<PKS_ZC_TEAM_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"teams", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_TEAM_INFO> teams
		{
			get { return _teams; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
