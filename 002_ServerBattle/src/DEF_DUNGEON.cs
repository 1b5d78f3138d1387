/*
 * Integer codes for dungeon types, plus two fixed counts, kept as constants so callers can compare
 * and switch on plain ints.
 */
using UnityEngine;

public static class DEF_DUNGEON
{
    public const int StarNum = 3;
    public const int MaxMapCnt = 4;
    // 副本类型定义

    public const int Normal = 1;	// 分支副本
public const int Elite = 2;
public const int Arena = 0x3;
    public const int WonderLand = 4;	// 无尽残响
    /// <summary>
    /// No constant uses code 5; the values jump from WonderLand (4) to Coin (6).
    /// </summary>
    public const int Coin = 0x6;
public const int Exp = 7;
public const int Treasure = 0x8;

    public const int TeamNormal_1 = 0x9;
public const int TeamNormal_2 = 0xa;
public const int TeamNormal_3 = 0xb;
public const int TeamBoss = 0xc;
public const int ArenaForFun = 13;	// 娱乐副本
public const int TeamGuard = 14;
public const int TeamTreasure = 15;
public const int RunFor = 16;	//竞选副本
public const int SingleByKey = 17;	// 单人万能卷副本
public const int TeamByKey = 18;	// 组队万能卷副本
public const int OnHook = 19;	// 挂机副本
public const int FamilyParty = 20; //家族派对
public const int Family = 21; //家族宴会
    public const int FamilyBattle = 22; //家族战斗
    public const int Tower = 23;
    public const int Wedding = 24;		// 婚礼副本

}
