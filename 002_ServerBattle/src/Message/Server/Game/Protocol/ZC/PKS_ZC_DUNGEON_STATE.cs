/*
 * Carries five required fields keyed by DungeonUid: CurrentNumber, ResetNum, StarCount as ints and
 * StarState as a string.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_STATE")]
public class PKS_ZC_DUNGEON_STATE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The wire identity of each field is its ProtoMember number, not its name, so renaming a
        /// property is harmless but renumbering breaks peers using the old numbers.
        /// </summary>
        private int _CurrentNumber;
		private int _DungeonUid;
		private int _ResetNum;
		private int _StarCount;
		private string _StarState;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement encodes ints as plain varints: 5 takes one byte, while a negative value
		/// such as -1 takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CurrentNumber", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentNumber 
		{
			get { return _CurrentNumber;}
			set { _CurrentNumber = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DungeonUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonUid 
		{
			get { return _DungeonUid;}
			set { _DungeonUid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ResetNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ResetNum 
		{
			get { return _ResetNum;}
			set { _ResetNum = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StarCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int StarCount 
		{
			get { return _StarCount;}
			set { _StarCount = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"StarState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string StarState 
		{
			get { return _StarState;}
			set { _StarState = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
