/*
 * Carries one required int, step, as protobuf field 1 through protobuf-net; the class places no
 * bounds on its value.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_NEED_TEAM_HELP")]
public class PKS_CZ_NEED_TEAM_HELP : ProtoBuf.IExtensible
{
	#region Define
        private int _step;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because it is required, a step of 0 still emits 0x08 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"step", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int step 
		{
			get { return _step;}
			set { _step = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
