/*
 * One turntable entry, an integer Id plus a Name string, used as an element of
 * PKS_ZC_TURNTABLE_HISTORY.Infos and encoded by protobuf-net under tags 1 and 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TURNTABLE_ITEM")]
public class PKS_ZC_TURNTABLE_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _Id;
		private string _Name;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		/// <summary>
		/// Written as a length-prefixed UTF-8 string; because IsRequired is set, an empty Name is
		/// still sent on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
