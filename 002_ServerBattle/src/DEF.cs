using System;
using UnityEngine;
using TBitSet = System.Int32;

/// <summary>
/// Shared gameplay and asset-path values. All are const except glow_duration, which is the only one
/// that can change at runtime.
/// </summary>
public static class DEF
{
    public const int MaxEquipCount = 13;
    public const int TotalEquipCnt = 9;     // effect 박을때 착용 sfx 을 사용하지 않을 부분에 AtachEffect 로 EFF 박고 EFF 에 숨겼다가 착용화면 등장후 보이게 하는놈 사용시 사용하는 해당 부위 총갯수
    public const int MaxInvenCount = 90;
    public const int EquipMaxStarPerLevel = 8; // 장비 강화 수치 8
    public const int PetMaxStarPerLevel = 5; //소환수 승급 최대 값 5
    public const int MaxSkillSlot = 6;

	public const int TeamMemberMaxCnt = 4;

    public const float visible_check_distance = 12.0f;
    public const int targetFrameRate = 30;
    public const string DUMMY_BIP001 = "Bip001";
    public const string DUMMY_PELVIS = "Bip001 Pelvis";
    public const string DUMMY_HIT = "Dummy_Hit";
    public const string DUMMY_WEAPON_PROP = "Bip001 Prop1";

    public const string SCENE_SELECTCHARACTER = "SelectCharacter";
    public const string SCENE_CREATECHARACTER = "CreateCharacter";
    public const string SCENE_LOGIN = "Login";
	public const string SCENE_MAINUI = "MainUI";
    public const string SCENE_TITLE = "Title";
    
    public const float COOLTIME_EMOTICON = 0.5f;
    public const float COOLTIME_POSE = 0.5f;

    public const int DAMAGE_LIMIT = 5;

    public const string DUMMY_Head = "Dummy_Head";
    public const string DUMMY_Eye = "Dummy_Eye";
    public const string DUMMY_Head_Top = "Dummy_Head_Top";
    public const string DUMMY_Head_Middle = "Dummy_Head_Middle";
    public const string DUMMY_Head_Bottom = "Dummy_Head_Bottom";
    public const string DUMMY_RWeapon = "Dummy_WeaponR";
    public const string DUMMY_LShield = "Dummy_WeaponL";
    public const string DUMMY_B_LWeapon_Sword = "Dummy_Dao";
    public const string DUMMY_B_RWeapon_Shield = "Dummy_Dun";
    public const string DUMMY_B_LWeapon_Polearm = "Dummy_Qiang";
    public const string DUMMY_B_LWeapon_Bow = "Dummy_Gong";
    public const string DUMMY_B_LWeapon_Crossbow = "Dummy_Nu";
    public const string DUMMY_B_LWeapon_ThRod = "Dummy_FaZhang";
    public const string DUMMY_B_LWeapon_Rod = "Dummy_Duanzhang";
    public const string DUMMY_Prop_LWeapon = "Dummy_Prop_LWeapon";
    public const string DUMMY_Prop_RWeapon = "Dummy_Prop_RWeapon";
    public const string DUMMY_Mount = "Dummy_Mount";
    public const string DUMMY_MountBest = "Dummy_Mount_Best";
	public const string DUMMY_Root=		"Dummy_Root";
	public const string DUMMY_Wing="Dummy_ChiBang";


	public const int MAX_CURRENCY_ID=1000;
	
	// SSPAR_CARD_ACTIVATION 를 위한 상수들.
	// 클라 서버가 공유해야함..
	public const int MAX_CARD_ID = 40000000;
	//활동 카드 월정액 card id
	public const int ActivityMonthCard = 3;
	//활동 카드 주정액 card id
	public const int ActivityWeekCard = 4; 
	
	//활동 쓸어버리기 card id
	public const int ActivitySwipe = 2;
	
	//UriObject 의 Validate 에 사용하는 OpType
	public const int RefineOp=1;//강화
	public const int StarOp=2;//승급
	public const int JewelOp=3;//보석
	public const int BaptizeOp=4;//세련
	
	//운명의 제비뽑기 game_id
	public const int LuckyDrawNormal=1;
	/// <summary>
	/// LuckyDraw and LuckyDiamond ids share one sequence (1–4), so a new game_id must not reuse any
	/// of them.
	/// </summary>
	public const int LuckyDrawAdvanced=2;
	
	//운명의 주사위 game_id
	public const int LuckyDiamondNormal=3;
	public const int LuckyDiamondAdvanced=4;
	
	
	public const int PVPExpTicket= 54001;	//pvp exp 주는 아이템 ID

    //존 이동 창의 최근 접속이라는 탭을 위한 필드이다.
    public const int RecentGroupId = 9999;
    // 테스트 서버 관리툴에서 설정한 값이랑 맞아야 된다.
    public const int ServerPerGroup = 10;
	
	public const string MuShiName = "PriestIn";
	
	/// <summary>
	/// Each path is the two literals joined into one string; changing either part changes the
	/// bundle path that gets loaded.
	/// </summary>
	public const string IconAtlasAssetBundlePath = "Resource/UI/icon02" + "ef5e8e8b0791c10c1f2268e340f230";
    public const string UIAtlasAssetBundlePath1 = "Resource/UI/b9abbcf" + "7726c79b4f2fc84881085b6c2";
    public const string UIAtlasAssetBundlePath2 = "Resource/UI/d0f140e0d" + "7cdff1abd26828d53bd7ffea";
	public const string UIFontAssetBundlePath = "Resource/UI/de76967d6" + "6815d71e63be9a79db19f7e";
    public const string UIAssetBundlePath = "Resource/UI/" + "uid009438334e9f8797e9dfd0dbcf54e0d";
	
    /// <summary>
    /// This is a static field rather than const, so code can overwrite it at runtime.
    /// </summary>
    public static float glow_duration = 0.1f;
	
}
