/*
 * Describes one skill by integer Id and Level plus a string Cd, as required protobuf-net fields 1
 * to 3, keeping any extra wire fields in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SKILL_EW")]
public class PKS_ZC_SKILL_EW : ProtoBuf.IExtensible
{
	#region Define
        private string _Cd;
		private int _Id;
		private int _Level;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Cd is a length-delimited string under key byte 0x0A, while Id and Level are varints
		/// under keys 0x10 and 0x18.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Cd", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Cd 
		{
			get { return _Cd;}
			set { _Cd = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
