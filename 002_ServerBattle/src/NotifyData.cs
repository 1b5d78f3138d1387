using System.Collections.Generic;

/// <summary>
/// Data of an event notification; Variables carries its named values.
/// </summary>
public class NotifyData
{
    public class Variables : Dictionary<string, object>
    {
    }
}
