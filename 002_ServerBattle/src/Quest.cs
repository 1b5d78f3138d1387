/// <summary>
/// Quest constants: string keys for completion and task kinds, and int codes for guide and main
/// quest categories.
/// </summary>
public static class QUEST_COMPLETETYPE
{
    public const string LEVEL = "LEVEL";
    public const string JOB = "JOB";
}

public static class QUEST_GUIDETYPE
{
    /// <summary>
    /// Guide codes run from 1 to 7 with no gaps, and none is zero.
    /// </summary>
    public const int TYPE_MONSTER = 1;
    public const int TYPE_DUNGEON = 2;
    public const int TYPE_PANEL = 3;
    public const int TYPE_CONTENT = 4;
    public const int TYPE_WONDERLAND = 5;
    public const int TYPE_CHALLENGENPC = 6;
    public const int TYPE_COLLECT = 7;
}

//任务战役|	Quest_Main：Select_File_QuestMain	Int			1	主线任务		
//2	招募任务		
//3	支线任务		
//4	活动任务		
//5 尸鬼任务
//10	公会任务		
//20建筑任务
public static class QUEST_MAINTYPE
{
    /// <summary>
    /// Codes are sparse, jumping from 4 to 10, 11, 12 and 20, so they cannot serve as array
    /// indexes; compare them by value.
    /// </summary>
    public const int Main = 1;
    public const int Fashion = 2;
    public const int Branch = 3;
    public const int Activity = 4;
    public const int Union = 10;
    public const int Camp = 11;
    public const int Treasure = 12;
    public const int CampBuild = 20;
}
public static class QUEST_TYPE
{
    /// <summary>
    /// Stored values are upper case and can differ from the member name: Dungeon holds
    /// DESIGNATED_DUNGEON and Recharge holds OPEN_RECHARGE.
    /// </summary>
    public const string Kill = "KILL";
    public const string Trigger = "TRIGGER";
    public const string Collect = "COLLECT";
    public const string Dungeon = "DESIGNATED_DUNGEON";
    public const string Activity = "ACTIVITY";
    public const string Recharge = "OPEN_RECHARGE";
}
