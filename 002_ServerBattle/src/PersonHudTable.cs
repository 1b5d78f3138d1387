/*
 * A UITable that shows or hides itself on request and orders its children newest first by the
 * TimeStamp of each child's ListItem_Chater.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PersonHudTable : UITable
{
	public void SetEnable(bool enable)
	{
		if (enable)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	protected override void Sort(List<Transform> list)
	{
		// Each child needs a ListItem_Chater. A later stamp sorts first, and equal stamps return
		// 0; because List.Sort is unstable, their order may change between sorts.
		list.Sort((Transform c1, Transform c2) => 
		{
			ListItem_Chater component = c1.GetComponent<ListItem_Chater>();
			ListItem_Chater component2 = c2.GetComponent<ListItem_Chater>();
			DateTime timeStamp = component.TimeStamp;
			DateTime timeStamp2 = component2.TimeStamp;
			if (timeStamp == timeStamp2)
			{
				return 0;
			}
			if (timeStamp > timeStamp2)
			{
				return -1;
			}
			return 1;
		});
	}
}
