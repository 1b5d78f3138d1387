/// <summary>
/// Version-check callbacks, one taking a yes/no answer, plus message kinds.
/// </summary>
public delegate void VersionCallback();
public delegate void VersionCallback_YesNo(bool isYes);
public enum VERSION_MSG_TYPE
{
	WAIT,
	INFO,
	YESNO,
    ERROR
}
