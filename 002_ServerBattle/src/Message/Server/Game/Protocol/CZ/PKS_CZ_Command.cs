/*
 * Carries a required function name and an optional, repeated list of string arguments.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_Command")]
public class PKS_CZ_Command : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// This list is readonly and has only a getter, so protobuf-net fills this same instance on
        /// read. Callers add to it rather than replace it, and an empty list writes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _args = new System.Collections.Generic.List<string>();
		private string _functionName;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Each element is written as its own tag-1 record: args ["a","b"] becomes 0A 01 61 0A 01
		/// 62.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"args", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> args
		{
			get { return _args; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"functionName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string functionName 
		{
			get { return _functionName;}
			set { _functionName = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
