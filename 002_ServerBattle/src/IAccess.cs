/*
 * A way to reach something, with display name, icon, atlas, description and open state, and a Go
 * action that takes an optional handler.
 */
using UnityEngine;

public interface IAccess
{
    string CNName { get; }

    int ID{get;}

    bool IsOpen { get; }

    void Go(System.EventHandler handler = null);

    string Icon { get; }

    string Description { get; }

    string Altas { get; }
}
