/*
 * Protobuf-net message with five required fields numbered 1 to 5: camp, charLevel, charName,
 * teamId and teamType. The four ints are varint-encoded and the name is a length-prefixed string.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NEED_TEAM_HELP")]
public class PKS_ZC_NEED_TEAM_HELP : ProtoBuf.IExtensible
{
	#region Define
        private int _camp;
		private int _charLevel;
		/// <summary>
		/// Starts as null until assigned, because no initializer sets it.
		/// </summary>
		private string _charName;
		private int _teamId;
		private int _teamType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it holds 0. The same holds for
		/// every member marked this way below.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int charLevel 
		{
			get { return _charLevel;}
			set { _charLevel = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string charName 
		{
			get { return _charName;}
			set { _charName = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"teamId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamId 
		{
			get { return _teamId;}
			set { _teamId = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"teamType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamType 
		{
			get { return _teamType;}
			set { _teamType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Returns the store for unknown fields found while decoding. The store is created on
		/// demand, and only when createIfMissing is true.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
