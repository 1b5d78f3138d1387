using System;
using System.Collections.Generic;

/// <summary>
/// An offer put to the player before a paid request: args carries what the dialog shows (counts,
/// price, amount), CanBeTrue whether it can be afforded, and callback sends the answer; the
/// action given to it runs once the server has answered.
/// </summary>
public class Ask
{
    public List<object> args = new List<object>();
    public bool CanBeTrue = true;
    public Action<bool, Action> callback;
}
