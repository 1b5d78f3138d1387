/*
 * Protobuf-net message contract with three members: an int InstanceId, a repeated list of
 * PKS_ZC_NATURE entries, and a result code. The serializer reads and writes it through the
 * attributed properties, using field numbers 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NATURELIST")]
public class PKS_ZC_NATURELIST : ProtoBuf.IExtensible
{
	#region Define
        private int _InstanceId;
		/// <summary>
		/// The list is readonly and created up front, so it is never null. Because there is no
		/// setter, protobuf-net decodes by appending items to it through the getter.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_NATURE> _list = new System.Collections.Generic.List<PKS_ZC_NATURE>();
		private PKS_ZC_NATURELIST.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"InstanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InstanceId 
		{
			get { return _InstanceId;}
			set { _InstanceId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_NATURE> list
		{
			get { return _list; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_NATURELIST.RESULT result 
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
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets decoded numbers other than SUCCESS pass into result instead of
		/// failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
