/*
 * A button for one zone in a zone-move list. Awake finds its three child labels by exact name.
 * Init stores the zone id and a start position, exposed read-only, and writes the id, name and
 * count into those labels.
 */
using UnityEngine;

public class ListItem_ZoneMoveBtn : MonoBehaviour
{
	public int Zone_ID
	{
		get
		{
			return this.m_ZoneID;
		}
	}

	public Vector2 BeginPos
	{
		get
		{
			return this.m_BeginPos;
		}
	}

	private void Awake()
	{
		// Labels with other names are ignored; if any of the three names is missing, its field
		// stays null and Init throws when writing to it.
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "Label_id")
			{
				this.label_id = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == "Label_count")
			{
				this.label_count = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == "Label_name")
			{
				this.label_name = componentsInChildren[i];
			}
		}
	}

	public void Init(int ID, string Name, int Num, Vector2 BeginPosition)
	{
		this.m_ZoneID = ID;
		this.m_BeginPos = BeginPosition;
		this.label_id.text = ID.ToString();
		this.label_name.text = Name;
		this.label_count.text = Num.ToString();
	}

	private UILabel label_id;

	private UILabel label_count;

	private UILabel label_name;

	private int m_ZoneID;

	private Vector2 m_BeginPos;
}
