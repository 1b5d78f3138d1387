/*
 * Holds two name values and two sex values as four required strings, fields 1 to 4, each
 * length-delimited. The pairing of Name1 with Sex1 and Name2 with Sex2 rests only on field names
 * and numbering; the code itself does not link them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_GET_CURRENT_IDENTITY")]
public class PKS_ZC_LOVER_GET_CURRENT_IDENTITY : ProtoBuf.IExtensible
{
	#region Define
        private string _Name1;
		private string _Name2;
		/// <summary>
		/// Sex values are strings, not an enum, so no set of allowed values is checked here.
		/// </summary>
		private string _Sex1;
		private string _Sex2;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Name1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name1 
		{
			get { return _Name1;}
			set { _Name1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name2 
		{
			get { return _Name2;}
			set { _Name2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Sex1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Sex1 
		{
			get { return _Sex1;}
			set { _Sex1 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Sex2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Sex2 
		{
			get { return _Sex2;}
			set { _Sex2 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
