/*
 * Stores a monster type ID and name, and writes the name to the child Label when OnInit runs.
 */
using UnityEngine;

public class ListItem_MonsterType : MonoBehaviour 
{
    public int myTypeID;
    public string myTypeName;
    UILabel typeNameLabel;

    public void OnInit(int id, string name)
    {
		myTypeID = id;
        myTypeName = name;
        typeNameLabel = transform.Find("Label").GetComponent<UILabel>();
        typeNameLabel.text = name;
    }
}
