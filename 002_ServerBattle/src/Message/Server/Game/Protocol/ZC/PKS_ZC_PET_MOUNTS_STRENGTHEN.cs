/*
 * Groups a mount's Exp, Level and StarLevel as three required ints. Other messages embed it: as
 * Info in both strengthening replies and as MountStrengthen in MSG_WONDERLAND_PET.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_MOUNTS_STRENGTHEN")]
public class PKS_ZC_PET_MOUNTS_STRENGTHEN : ProtoBuf.IExtensible
{
	#region Define
        private int _Exp;
		private int _Level;
		private int _StarLevel;
	#endregion
		

	#region Property
			
		/// <summary>
		/// All three use TwosComplement, the standard int32 varint, so values up to 127 take one
		/// byte and negative values take ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp 
		{
			get { return _Exp;}
			set { _Exp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StarLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StarLevel 
		{
			get { return _StarLevel;}
			set { _StarLevel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
