/// <summary>
/// Sprite names for minimap markers. TRIGGER and MONSTER share one sprite string, so changing it
/// changes both markers.
/// </summary>
public static class MINIMAPICON
{
	public const string PLAYER = "minimap_img_user";
	public const string USER = "minimap_img_pc";       

	public const string ENEMY = "minimap_img_enemy";
	public const string TRIGGER = "minimap_img_mon_1";
	public const string MONSTER = "minimap_img_mon_1";

    public const string PET = "minimap_img_pet";
    public const string BOSS = "minimap_img_mon_2";

	public const string QUEST_START = "minimap_img_quest_1";
	public const string QUEST_FINISH = "minimap_img_quest_2";
}
