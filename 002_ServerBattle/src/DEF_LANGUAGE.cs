/// <summary>
/// Path prefixes for voice files: an NPC voice file name prefix, and language folder names that end
/// in a slash.
/// </summary>
public static class DEF_LANGUAGE
{
    //voice_npc文件夹下Npc开头的播报语音dds文件名
    public const string CHECK_NPCVOICE = "voice_npc/Npc";
    // 语音 各国语言的文件夹
    public const string LANGUAGE_DEFAULT = "default/";
    public const string LANGUAGE_CANTONESE = "cantonese/";
}
