/*
 * Carries a Name string and a Stage int as required fields 1 and 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PVE_EXP_BOSS")]
public class PKS_ZC_PVE_EXP_BOSS : ProtoBuf.IExtensible
{
	#region Define
        private string _Name;
		private int _Stage;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The Name in the attribute fixes the contract's member name separately from the C#
		/// property. For the binary encoding, though, only the number 1 matters.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Stage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Stage 
		{
			get { return _Stage;}
			set { _Stage = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
