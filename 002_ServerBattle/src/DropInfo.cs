/*
 * Display data for an item: atlas and icon sprite names, a display name, and the access routes
 * where it drops.
 */
using System.Collections.Generic;

public interface DropInfo
{
    string AtlasName { get; }
    string IconName { get; }
    string CNName { get; }
    List<IAccess> DropPosition { get; }
}
