/*
 * Event name strings for the custom event system. Each value equals its constant's name, so a
 * raiser and a listener meet only when both use the same key string.
 */
using UnityEngine;
namespace CustomEventSystem
{
	// 自定义事件名称规范:
	// [Class]+EventType

	/// <summary>
	/// 事件常量定义
	/// </summary>
	public static class EventConst
	{
		public const string OnApplicationPause = "OnApplicationPause";
		public const string OnApplicationQuit = "OnApplicationQuit";

        public const string OnIPhoneXMask = "OnIPhoneXMask";

        public const string OnUpAlbum= "OnUpAlbum";
        public const string OnDownAlbum = "OnDownAlbum";

		public const string OnDefaultIcon = "OnDefaultIcon";

        public const string Floating_Tips = "Floating_Tips"; // arg1 string 提示语

		//电池状态发生改变
		public const string OnBatteryStateChange = "OnBatteryStateChange";
	}
}
