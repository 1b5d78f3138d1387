/*
 * Groups a list of PKS_ZC_BAPTIZE_Nature entries with two required ints, fullNatureCount and
 * grade. Nothing here ties fullNatureCount to Natures.Count, so each is set separately.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BAPTIZE_NatureGrade")]
public class PKS_ZC_BAPTIZE_NatureGrade : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The readonly list starts empty and is only appended to, so merging serialized data into
        /// an existing instance adds entries rather than replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_BAPTIZE_Nature> _Natures = new System.Collections.Generic.List<PKS_ZC_BAPTIZE_Nature>();
		private int _fullNatureCount;
		private int _grade;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The list is not marked IsRequired, so zero entries write nothing. Two entries write tag
		/// 1 twice, each as a length-prefixed submessage.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Natures", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BAPTIZE_Nature> Natures
		{
			get { return _Natures; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fullNatureCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fullNatureCount 
		{
			get { return _fullNatureCount;}
			set { _fullNatureCount = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"grade", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int grade 
		{
			get { return _grade;}
			set { _grade = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
