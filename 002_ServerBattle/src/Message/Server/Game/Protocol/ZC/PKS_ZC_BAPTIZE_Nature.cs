/*
 * Holds an id and value pair, both required ints at tags 1 and 2; PKS_ZC_BAPTIZE_NatureGrade
 * repeats it in its Natures list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BAPTIZE_Nature")]
public class PKS_ZC_BAPTIZE_Nature : ProtoBuf.IExtensible
{
	#region Define
        private int _id;
		private int _value;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id 
		{
			get { return _id;}
			set { _id = value;}
		}
			
		/// <summary>
		/// Inside this setter, value means the accessor's implicit parameter, not the property, so
		/// the assignment stores the incoming argument. Elsewhere in the class, value refers to the
		/// property.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int value 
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
		
}
}
