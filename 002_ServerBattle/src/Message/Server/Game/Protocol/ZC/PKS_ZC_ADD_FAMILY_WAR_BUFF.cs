/*
 * Carries two required ints, sort and time, at tags 1 and 2. Their units and ranges are not fixed
 * here. Both are always written, zeros included, and unknown fields are kept in the extension
 * store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ADD_FAMILY_WAR_BUFF")]
public class PKS_ZC_ADD_FAMILY_WAR_BUFF : ProtoBuf.IExtensible
{
	#region Define
        private int _sort;
		private int _time;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sort", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int sort 
		{
			get { return _sort;}
			set { _sort = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int time 
		{
			get { return _time;}
			set { _time = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
