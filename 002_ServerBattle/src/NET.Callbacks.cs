/*
 * Declares two NET request callback shapes: one receives the raw MemoryStream, the other a message
 * already parsed into a ProtoBuf-extensible type.
 */
using System.IO;
using UnityEngine;

using Util;
using Message.Server.Game;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;

using DataProperty;
using Share;
using Shop_Const = Share.Shop_Const;

public static partial class NET
{
	public delegate void Callback_Request(MemoryStream stream);
	public delegate void Callback_Request<T>(T pks) where T : ProtoBuf.IExtensible;
}
