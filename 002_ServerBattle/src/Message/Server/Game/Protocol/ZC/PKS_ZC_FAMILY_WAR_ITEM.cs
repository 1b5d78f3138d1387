/*
 * Describes one three-field protobuf message: an int under tag 1, a string under tag 2 and an int
 * under tag 3. PKS_ZC_FAMILY_WAR_LIST, PKS_ZC_FAMILY_WAR_REWARD and PKS_ZC_FAMILY_WAR_SORCE use it
 * as their list element.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_ITEM")]
public class PKS_ZC_FAMILY_WAR_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _fid;
		private string _name;
		private int _num;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the member is required and uses TwosComplement, the value is written even when
		/// it is zero, and a negative int costs ten bytes as a plain varint.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fid 
		{
			get { return _fid;}
			set { _fid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
