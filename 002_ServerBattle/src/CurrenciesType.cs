/// <summary>
/// Members without a value count up from the one before, so Exp = 1 gives Physical = 2, GOLD = 3
/// and Diamond = 4. Inserting or reordering a member shifts every later value.
/// </summary>
public enum CurrenciesType
{
	Exp = 1,
	Physical,
	GOLD,
	Diamond,//4
    Prestige,//声望
    VirtueValue,//德行值
    WisdomValue,//智慧值
    CoinBuyFreq,//金币购买次数 8
    PhysicalBuyFreq,//精力购买次数 9
    OutstandingBuyFreq,//首席购买次数 10
    JJCBuyFreq,// 11
    UnrealBuyFreq,	//虚幻副本购买次数 12
    PrayBuyFreq,//祈祷购买次数
    FashionCoin, //时装点数 14
    VirtueValueBuyFreq,//德行值购买次数15
    WisdomValueBuyFreq,//智慧值购买次数16
    FashionCoinBuyFreq,//时装购买次数17
    PhysicalObtainFreq,//18
    WipeoutObtainFreq,//19
    DiamondObtainFreq,//钻石回收次数20
    HunterBuyFreq,//狩猎购买次数21
    InventoryMaxCount,//背包最大数

    CoinDungeonBuyFreq,
    ExpDungeonBuyFreq,
    TreasureDungeonBuyFreq,
    CoinDungeonCount,
    ExpDungeonCount,	//经验副本组挑战次数
    TreasureDungeonCount,

    CampDailyQuestRefreshFreq,	//阵营主线任务的行为项刷新次数

    TeamNormalDungeonBuyFreq_1,		//组队普通副本_1购买次数30
    TeamGuardDungeonBuyFreq,		//组队守护婚礼副本购买次数31
    TeamTreasureDungeonBuyFreq,		//组队勇者秘钥副本购买次数			32
    TeamNormalDungeonCount_1,		//组队普通副本_1可挑战次数33
    TeamGuardDungeonCount,			//组队守护婚礼副本可挑战次数34
    TeamTreasureDungeonCount,		//组队勇者秘钥副本可挑战次数35

    WonderlandCoin,					//无尽残响币36
    ChallangeCoin,					//英雄锦标赛币37
    CampCoin,						//阵营战胜利币38
    TeamBossDungeonCount,			//组队BOSS副本可挑战次数39
    TeamNormalDungeonBuyFreq_2,		//组队普通副本_2购买次数		40
    TeamNormalDungeonBuyFreq_3,		//组队普通副本_3购买次数		41
    TeamNormalDungeonCount_2,		//组队普通副本_2可挑战次数	42
    TeamNormalDungeonCount_3,		//组队普通副本_3可挑战次数	43
    PVPRobCount,	// 掠夺次数 44
    PVPLoseCount,	// 失和次数	45
    CampVoteCount,	// 阵营战投票次数	46
    CampRunforCount, //阵营战竞选次数 47
    CampWorship, //阵营战膜拜次数 48
    CampDiamondWorship, //阵营战钻石膜拜次数 49
    CampCelebrity, //名人堂阵营战胜利次数50
    FamilyBlessDiamond,	//家族祝福钻石次数51
    FamilyBlessGold,	//家族祝福金币次数52
    FamilyContribution, //可用家族贡献值53
    FamilyFreezeContribution,	// 冻结家族贡献值 54
    ActivityTreasureCount,	// 勇者秘药挑战次数55
    /// <summary>
    /// The explicit 57 leaves 56 unused. The members after it continue from here, up to
    /// FamilyDungeonBuyFreq = 65.
    /// </summary>
    WeekDiamondObtainFreq = 57,	// 钻石回收量57
    TreasureTeamDungeonCount,//组队勇者秘钥副本万能挑战卷可挑战次数58
    DailyUsedDiamond,				//每天消耗钻石数59
    CurrentUsedDiamond,				//本次消耗钻石数60
    PVPExp,							// Arena收集的经验
    PveExpTime,//PVE经验领取次数
    KillStage,// 守护缘分或关卡荣誉击杀次数
    FamilyDungeon, //家族挑战次数
    FamilyDungeonBuyFreq, //家族挑战次数购买
	/// <summary>
	/// The explicit 67 leaves 66 unused, so FamilyWarReward is 68 and TowerDungeonCount is 69.
	/// </summary>
	FamilyWarObserverReward = 67, //家族守卫战围观奖励积累
	FamilyWarReward, //家族守卫战奖励积累
	TowerDungeonCount,

	// Other names the callers use: Exchanger.cs (PhysicalValue, Coin) and Panel_WorldBossRes.cs
	// (Coupon, the world boss reward coupons, kept in the slot 56 that the list leaves unused).
	PhysicalValue = Physical,
	Coin = GOLD,
	Coupon = 56,

}
