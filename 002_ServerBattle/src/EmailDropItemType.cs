using UnityEngine;
/// <summary>
/// 0 means no source. MOSAIC, EQUIPMENT and QUEST (8 to 10) are private and usable only inside this
/// class.
/// </summary>
public static class EmailDropItemType
{
	public const int NONE = 0;

	// 怪兽
	public const int MONSTER = 1;

	// 魔石合成
	public const int COMPOSITE = 2;

	// 魔盒打开
	public const int OPENBOX = 3;

	// 普通副本
	public const int DUNGEON = 4;

	// 无尽残响
	public const int WONDERLAND = 5;

	// 商店购买
	public const int SHOPBUY = 6;

	// 魔石分解
	public const int UNRAVEL = 7;

	// 马赛克路线
	private const int MOSAIC = 8;

	// 装备 
	private const int EQUIPMENT = 9;

	// 任务
	private const int QUEST = 10;

	// 邮件
	public const int EMAIL = 11;
}
