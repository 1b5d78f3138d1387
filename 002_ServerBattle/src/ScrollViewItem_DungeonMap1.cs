/// <summary>
/// Page 2 of the dungeon world map, with its own prefab layout; it behaves as the first page.
/// </summary>
public class ScrollViewItem_DungeonMap1 : ScrollViewItem_DungeonMap
{
}
