/*
 * Rebuilds a row of reward entries. It clears the grid's children, sets the optional caption and
 * shifts the grid right when there is one, then adds one ListItem_ArenaReward per icon and
 * repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_ArenaRewardGroup : MonoBehaviour
{
	public UILabel content;
	public UIGrid myGrid;

	public void Init (string text, List<string> icoList, List<int> cntList)
	{
		Clear ();

		if (content && !string.IsNullOrEmpty (text))
		{
			content.text = text;
			myGrid.transform.localPosition = Vector3.right * 133;
		}

		// cntList is indexed in step with icoList, so it must hold at least as many entries.
		for (int i = 0; i < icoList.Count; i++)
		{
			ListItem_ArenaReward item = UI.CreateListItem<ListItem_ArenaReward> (myGrid.transform, Vector3.zero);
			item.Init (icoList[i], cntList[i]);
		}
		myGrid.Reposition ();
	}

	public void Clear ()
	{
		// Immediate destruction removes each child at once, so childCount drops and the loop ends;
		// a deferred Destroy would leave GetChild(0) in place and loop forever.
		while (myGrid.transform.childCount > 0)
		{
			DestroyImmediate (myGrid.transform.GetChild(0).gameObject);
		}
	}
}
