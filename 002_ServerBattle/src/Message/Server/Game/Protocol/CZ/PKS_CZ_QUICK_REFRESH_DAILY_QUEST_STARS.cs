/*
 * Carries one required TaskId integer under field 1, with the same wire layout as
 * PKS_CZ_REFRESH_DAILY_QUEST_STARS, so the bytes alone cannot tell the two apart.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS")]
public class PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS : ProtoBuf.IExtensible
{
	#region Define
        private int _TaskId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TaskId = 5 encodes as 08 05, and zero is still written.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TaskId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TaskId 
		{
			get { return _TaskId;}
			set { _TaskId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
