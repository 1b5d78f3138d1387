/*
 * Pairs a repeated int list in field 1 with a required int result in field 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JOIN_FAMILY")]
public class PKS_ZC_JOIN_FAMILY : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and never null; protobuf-net appends decoded ints here. Because the member is
        /// not IsRequired, an empty list emits nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _list = new System.Collections.Generic.List<int>();
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> list
		{
			get { return _list; }
		}
			
		/// <summary>
		/// result is always written, even when it is 0, because of IsRequired.
		/// </summary>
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
