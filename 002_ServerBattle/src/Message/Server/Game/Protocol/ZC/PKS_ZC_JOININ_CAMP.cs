/*
 * Returns a camp id and a success flag as required fields 1 and 2. The int is a plain varint, and
 * the bool is written as a single varint byte, 0 or 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JOININ_CAMP")]
public class PKS_ZC_JOININ_CAMP : ProtoBuf.IExtensible
{
	#region Define
        private int _CampId;
		private bool _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// CampId 0 is still written, because IsRequired forces output of default values.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CampId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CampId 
		{
			get { return _CampId;}
			set { _CampId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
