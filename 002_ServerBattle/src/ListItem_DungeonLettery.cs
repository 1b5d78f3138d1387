/*
 * Stores the card a lottery item was initialised with, plus an isTurned flag that Reset sets back
 * to false.
 */
using UnityEngine;
using DataProperty;

public class ListItem_DungeonLettery : MonoBehaviour {

    Share.CardInfo myInfo;

    [HideInInspector]
    public bool isTurned = false;

    public void Init(Share.CardInfo card)
    {
        myInfo = card;
    }

    public void Reset()
    {
        isTurned = false;
    }
}
