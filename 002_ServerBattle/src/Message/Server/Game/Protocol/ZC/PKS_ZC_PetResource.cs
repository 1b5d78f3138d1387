/*
 * Carries a Multiples count, a petTypeId and a repeated list of nested ResourceInfo records as
 * protobuf fields 1 to 3. ResourceInfo is its own contract holding just a required Count. Each
 * list entry is therefore a small length-prefixed sub-message with its own extension store.
 * PKS_ZC_PetResourcesList groups several of these into one message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PetResource")]
public class PKS_ZC_PetResource : ProtoBuf.IExtensible
{
	#region Define
        private int _Multiples;
		/// <summary>
		/// The list is getter-only and created up front, so Resources is never null, an empty list
		/// adds no bytes, and entries keep their list order on the wire.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_PetResource.ResourceInfo> _Resources = new System.Collections.Generic.List<PKS_ZC_PetResource.ResourceInfo>();
		private int _petTypeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Multiples", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Multiples 
		{
			get { return _Multiples;}
			set { _Multiples = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Resources", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PetResource.ResourceInfo> Resources
		{
			get { return _Resources; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"petTypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int petTypeId 
		{
			get { return _petTypeId;}
			set { _petTypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"ResourceInfo")]
		public class ResourceInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _Count;
			#endregion
				

			#region Property
					
				/// <summary>
				/// One entry with Count 5 has a 2-byte body (tag 0x08, value 0x05) inside a 2-byte
				/// wrapper (tag 0x12, length 0x02), four bytes in all.
				/// </summary>
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Count 
				{
					get { return _Count;}
					set { _Count = value;}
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
