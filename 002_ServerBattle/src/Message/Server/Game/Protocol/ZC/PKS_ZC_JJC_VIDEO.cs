/*
 * Holds four required strings, info1, info2, script1 and script2, written by protobuf-net as
 * length-delimited fields 1 through 4. IsRequired makes the writer emit each field even when it
 * holds its default.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_VIDEO")]
public class PKS_ZC_JJC_VIDEO : ProtoBuf.IExtensible
{
	#region Define
        private string _info1;
		private string _info2;
		private string _script1;
		private string _script2;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The numbers 1 to 4 are the wire identity of these fields, not the property names.
		/// Swapping two numbers would make a peer using the old numbering read info1 as info2.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string info1 
		{
			get { return _info1;}
			set { _info1 = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"info2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string info2 
		{
			get { return _info2;}
			set { _info2 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"script1", DataFormat = ProtoBuf.DataFormat.Default)]
		public string script1 
		{
			get { return _script1;}
			set { _script1 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"script2", DataFormat = ProtoBuf.DataFormat.Default)]
		public string script2 
		{
			get { return _script2;}
			set { _script2 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
