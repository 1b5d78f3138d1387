/*
 * Message box support: delegates for the answers a box can return, an enum for the box kind, an
 * enum for what a purchase prompt buys, and an enum for the currency used.
 */
using UnityEngine;
public delegate void MessageCallback();
public delegate void MessageCallback_YesNo(bool isYes);
public delegate void MessageCallback_YesNoParam(bool isYes, int param);
public delegate void MessageCallback_YesNoCheckbox(bool isYes, bool isChecked);
public delegate void MessageCallback_Toggle(bool isChecked);
public enum MESSAGETYPE
{
    WAIT,	// 接收完服务端返回值之前不可点确认

    INFO,	// 无响应通知

    YESNO,	// 确认

    ERROR	// 服务端请求出错误时的通知
}

public enum MESSAGE_TARGETTYPE
{
    STAMINA, // 请求购买美丽
    ENTERTIMES, // 请求购买进入次数
    GOLD		// 请求购买美丽药水的金币
}

public enum MESSAGE_BUYTYPE
{
    DIAMOND,
    GOLD
}
