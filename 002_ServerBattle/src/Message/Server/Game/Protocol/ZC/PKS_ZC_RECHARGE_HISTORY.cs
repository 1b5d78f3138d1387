/*
 * Protobuf-net message holding a repeated list of nested RechargeRecord entries at tag 1. Each
 * record carries four required members: an int Cost, a string OrderId, an int State and a string
 * Time. Time is free text rather than a typed timestamp.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_RECHARGE_HISTORY")]
public class PKS_ZC_RECHARGE_HISTORY : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is created once and never replaced. Decoding appends records to it, and an
        /// empty list writes no tag 1 at all.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_RECHARGE_HISTORY.RechargeRecord> _list = new System.Collections.Generic.List<PKS_ZC_RECHARGE_HISTORY.RechargeRecord>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_RECHARGE_HISTORY.RechargeRecord> list
		{
			get { return _list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// RechargeRecord is nested, so its field numbers are independent of the outer message, and
		/// each record is written as a length-prefixed sub-message inside tag 1.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RechargeRecord")]
		public class RechargeRecord : ProtoBuf.IExtensible
		{
			#region Define
		        private int _Cost;
				/// <summary>
				/// OrderId and Time start out null, unlike the int members, which default to 0.
				/// </summary>
				private string _OrderId;
				private int _State;
				private string _Time;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Cost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int Cost 
				{
					get { return _Cost;}
					set { _Cost = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"OrderId", DataFormat = ProtoBuf.DataFormat.Default)]
				public string OrderId 
				{
					get { return _OrderId;}
					set { _OrderId = value;}
				}
					
				[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"State", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int State 
				{
					get { return _State;}
					set { _State = value;}
				}
					
				[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Time", DataFormat = ProtoBuf.DataFormat.Default)]
				public string Time 
				{
					get { return _Time;}
					set { _Time = value;}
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
