/*
 * Reply message carrying a dungeon type and a result code. Both are required, so a zero
 * dungeonType and the zero SUCCESS result are still written.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BUY_BENEFIT_DUGEON_COUNT")]
public class PKS_ZC_BUY_BENEFIT_DUGEON_COUNT : ProtoBuf.IExtensible
{
	#region Define
        private int _dungeonType;
		private PKS_ZC_BUY_BENEFIT_DUGEON_COUNT.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dungeonType 
		{
			get { return _dungeonType;}
			set { _dungeonType = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_BUY_BENEFIT_DUGEON_COUNT.RESULT result 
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
		/// EnumPassthru lets wire values other than those listed here be read into RESULT unchanged
		/// rather than failing, so handlers must allow for codes outside this set.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			/// <summary>
			/// SUCCESS is the only named member, and 0 is also the value of a fresh instance.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
