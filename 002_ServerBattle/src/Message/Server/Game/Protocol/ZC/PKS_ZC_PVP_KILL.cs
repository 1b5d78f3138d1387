/*
 * Has the same layout as PKS_ZC_PVP_DEAD: a string as field 1 and two required bools as fields 2
 * and 3, here deadName, robItem and robMax.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PVP_KILL")]
public class PKS_ZC_PVP_KILL : ProtoBuf.IExtensible
{
	#region Define
        private string _deadName;
		private bool _robItem;
		private bool _robMax;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deadName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string deadName 
		{
			get { return _deadName;}
			set { _deadName = value;}
		}
			
		/// <summary>
		/// Because the layouts match, the bytes of either message decode as the other without
		/// error. Only the type the receiver picks tells them apart.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"robItem", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool robItem 
		{
			get { return _robItem;}
			set { _robItem = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"robMax", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool robMax 
		{
			get { return _robMax;}
			set { _robMax = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
