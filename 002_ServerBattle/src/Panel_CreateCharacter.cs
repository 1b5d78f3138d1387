using UnityEngine;

/* 用于创建人物 */
public class Panel_CreateCharacter : IPanel
{
}
