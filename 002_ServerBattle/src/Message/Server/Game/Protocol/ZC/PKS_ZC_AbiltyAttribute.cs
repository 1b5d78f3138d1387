/*
 * Describes one attribute with two ints, color and count, plus a nested PKS_ZC_AbilityType, all
 * required; PKS_ZC_AbilityBook holds three of these.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_AbiltyAttribute")]
public class PKS_ZC_AbiltyAttribute : ProtoBuf.IExtensible
{
	#region Define
        private int _color;
		private int _count;
		private PKS_ZC_AbilityType _type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"color", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int color 
		{
			get { return _color;}
			set { _color = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int count 
		{
			get { return _count;}
			set { _count = value;}
		}
			
		/// <summary>
		/// type is a reference field, so a new instance leaves it null until a PKS_ZC_AbilityType
		/// is assigned. Its bytes sit inside this message as a length-prefixed submessage at tag 3,
		/// after the two int fields.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_AbilityType type 
		{
			get { return _type;}
			set { _type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
