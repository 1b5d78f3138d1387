/*
 * Carries an integer reason and a string time as required protobuf-net fields 1 and 2, with
 * unrecognised fields kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SILENCE")]
public class PKS_ZC_SILENCE : ProtoBuf.IExtensible
{
	#region Define
        private int _reason;
		private string _time;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reason", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int reason 
		{
			get { return _reason;}
			set { _reason = value;}
		}
			
		/// <summary>
		/// Stored and sent as free text; this class does no parsing or validation of its format.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = ProtoBuf.DataFormat.Default)]
		public string time 
		{
			get { return _time;}
			set { _time = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
