/*
 * Defines a protobuf-net message that pairs an InstanceID with a controlType taken from the nested
 * Result enum (values 0 to 3), a float remnanttime and a bool value. All four fields are required,
 * so each is written even at its default.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CONTRAL")]
public class PKS_ZC_CONTRAL : ProtoBuf.IExtensible
{
	#region Define
        private int _InstanceID;
		private PKS_ZC_CONTRAL.Result _controlType;
		private float _remnanttime;
		private bool _value;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"InstanceID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InstanceID 
		{
			get { return _InstanceID;}
			set { _InstanceID = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"controlType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_CONTRAL.Result controlType 
		{
			get { return _controlType;}
			set { _controlType = value;}
		}
			
		/// <summary>
		/// FixedSize stores the float as four raw bytes (wire type fixed32) rather than a varint.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remnanttime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float remnanttime 
		{
			get { return _remnanttime;}
			set { _remnanttime = value;}
		}
			
		/// <summary>
		/// The bool goes out as a varint 0 or 1. Because it is required, false is still written.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"value", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool value 
		{
			get { return _value;}
			set { _value = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// With EnumPassthru, a controlType number above 3 read from the wire is kept as a raw
		/// Result value rather than rejected. A switch over the four named values may therefore
		/// match none of them.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"isNotAttack", Value=0)]
			isNotAttack = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"isNotMove", Value=1)]
			isNotMove = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"isNotSkill", Value=2)]
			isNotSkill = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"isNotUseItem", Value=3)]
			isNotUseItem = 3
			}
	
	#endregion
}
}
