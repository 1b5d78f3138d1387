/*
 * Protobuf-net contract holding one required int, New, as field 1; it is written even when it is
 * 0.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_NEW")]
public class PKS_ZC_JJC_NEW : ProtoBuf.IExtensible
{
	#region Define
        private int _New;
	#endregion
		

	#region Property
			
		/// <summary>
		/// New is a plain int, not a bool, and this class does not limit its range.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"New", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int New 
		{
			get { return _New;}
			set { _New = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
