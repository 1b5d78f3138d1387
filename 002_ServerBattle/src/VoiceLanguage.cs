public enum VoiceLanguage
{
    /// <summary>
    /// The only member, so it is 0 and also the default.
    /// </summary>
    Cantonses       // ID = 0   粤语(Cantonese)
}
