/*
 * A route for obtaining an item, identified by item, requirement type and action IDs, with button
 * text and sprite, a check, and a Go action.
 */
using UnityEngine;
using System;

public interface IAccessNew
{
    int ItemID { get; }
    int TypeID { get; } //获取需求数据的类型

    int ActionID { get; } //获取途径ID
    string ButtonName { get; } //按钮名称
    string SpriteName { get; }
    string DropText { get; } //途径提示文本
    bool IsOpen { get; } //是否开启
    IPanel TargetPanel { get; set; }

    bool Check();
    /// <summary>
    /// Unlike IAccess.Go, this Go returns a bool.
    /// </summary>
    bool Go(System.EventHandler handler = null);
}
