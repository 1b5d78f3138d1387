/// <summary>
/// Page 3 of the dungeon world map, with its own prefab layout; it behaves as the first page.
/// </summary>
public class ScrollViewItem_DungeonMap2 : ScrollViewItem_DungeonMap
{
}
