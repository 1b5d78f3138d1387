using System;
using System.Collections.Generic;

/// <summary>
/// An Ask whose answer from the server (T) is handed to the action given to the callback.
/// </summary>
public class Ask<T>
{
    public List<object> args = new List<object>();
    public bool CanBeTrue = true;
    public Action<bool, Action<T>> callback;
}
