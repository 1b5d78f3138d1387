/*
 * Bundles two independent repeated lists into one protobuf-net message: EP records under field 1
 * and HP records under field 2. Only the instance_id each record carries relates an entry in one
 * list to an entry in the other.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_HPEP")]
public class PKS_ZC_CHARACTER_HPEP : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_CHARACTER_EP> _eplist = new System.Collections.Generic.List<PKS_ZC_CHARACTER_EP>();
		private readonly System.Collections.Generic.List<PKS_ZC_CHARACTER_HP> _hplist = new System.Collections.Generic.List<PKS_ZC_CHARACTER_HP>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// The list is readonly and has only a getter, so callers add items rather than assign a
		/// new list. When it is empty the field is simply absent from the encoded bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"eplist", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CHARACTER_EP> eplist
		{
			get { return _eplist; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"hplist", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CHARACTER_HP> hplist
		{
			get { return _hplist; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
