using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_INTERACTION_BROADCAST")]
public class PKS_ZC_INTERACTION_BROADCAST : ProtoBuf.IExtensible
{
	#region Define
        private InteractionInfo _interaction;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"interaction", DataFormat = ProtoBuf.DataFormat.Default)]
		public InteractionInfo interaction 
		{
			get { return _interaction;}
			set { _interaction = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"InteractionInfo")]
		public class InteractionInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private float _argFloat;
				private int _argInt;
				private string _argString;
				private string _message;
				private int _sender_instance_id;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"argFloat", DataFormat = ProtoBuf.DataFormat.FixedSize)]
				public float argFloat 
				{
					get { return _argFloat;}
					set { _argFloat = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"argInt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int argInt 
				{
					get { return _argInt;}
					set { _argInt = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"argString", DataFormat = ProtoBuf.DataFormat.Default)]
				public string argString 
				{
					get { return _argString;}
					set { _argString = value;}
				}
					
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"message", DataFormat = ProtoBuf.DataFormat.Default)]
				public string message 
				{
					get { return _message;}
					set { _message = value;}
				}
					
				[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sender_instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int sender_instance_id 
				{
					get { return _sender_instance_id;}
					set { _sender_instance_id = value;}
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
