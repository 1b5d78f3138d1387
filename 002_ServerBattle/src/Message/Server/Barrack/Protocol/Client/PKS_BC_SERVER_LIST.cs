/*
 * Carries a list of ServerInfo entries and a recommendMainId as a protobuf-net message. Each
 * ServerInfo is a nested message of its own, holding a mainid and a state. The list has no setter,
 * so a reader appends decoded entries to the instance created here. Both classes keep unknown
 * fields in their own extension object.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_SERVER_LIST")]
public class PKS_BC_SERVER_LIST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_BC_SERVER_LIST.ServerInfo> _list = new System.Collections.Generic.List<PKS_BC_SERVER_LIST.ServerInfo>();
		private int _recommendMainId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Repeated field 1: each ServerInfo is written as a separate length-delimited entry in
		/// list order, and an empty list emits no bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_BC_SERVER_LIST.ServerInfo> list
		{
			get { return _list; }
		}
			
		/// <summary>
		/// Because the field is required, a recommendMainId of 0 is still written, as 10 00.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recommendMainId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int recommendMainId 
		{
			get { return _recommendMainId;}
			set { _recommendMainId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"ServerInfo")]
		public class ServerInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _mainid;
				private int _state;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mainid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int mainid 
				{
					get { return _mainid;}
					set { _mainid = value;}
				}
					
				/// <summary>
				/// state is a bare int with no enum, so nothing here limits its range.
				/// </summary>
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int state 
				{
					get { return _state;}
					set { _state = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
