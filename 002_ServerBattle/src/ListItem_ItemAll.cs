/*
 * Creates a card row under the child "Spot" plus spot, e.g. "Spot3".
 */
using UnityEngine;

public class ListItem_ItemAll : MonoBehaviour
{
	

	public void AddItemInAll(Share.CardInfo m,int spot)
	{
		UI.CreateListItem<ListItem_Items>(transform.Find("Spot" + spot), Vector3.zero).Init(m);
	}
}
