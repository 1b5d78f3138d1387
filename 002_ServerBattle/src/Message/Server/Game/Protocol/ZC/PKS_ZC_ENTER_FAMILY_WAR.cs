/*
 * Carries an isObserver flag and an int result, both required, as fields 1 and 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_FAMILY_WAR")]
public class PKS_ZC_ENTER_FAMILY_WAR : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Both default to false and 0; because IsRequired is set those defaults are still written,
        /// so a receiver cannot tell unset from explicitly zero.
        /// </summary>
        private bool _isObserver;
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isObserver", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isObserver 
		{
			get { return _isObserver;}
			set { _isObserver = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
