/*
 * Pairs a mode number with an ordered list of dungeon IDs.
 */
using System.Collections.Generic;

public class DungeonList
{
	public int mode;
	public List<int> List = new List<int>();

	public DungeonList(int mode)
	{
		this.mode = mode;
	}

	public void Add(int id)
	{
		List.Add(id);
	}

}
