/*
 * Pairs a repeated int list, BoxState at tag 1, with a required int, Num, at tag 2. The list has
 * no setter and is never null. It is written unpacked, with one tagged entry per element, so an
 * empty list adds no bytes.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ACTIVITY_VALUE")]
public class PKS_ZC_ACTIVITY_VALUE : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _BoxState = new System.Collections.Generic.List<int>();
		private int _Num;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"BoxState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> BoxState
		{
			get { return _BoxState; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Num 
		{
			get { return _Num;}
			set { _Num = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
