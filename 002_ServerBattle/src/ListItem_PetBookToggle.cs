/*
 * Holds only a public index value and has no behaviour of its own.
 */
using UnityEngine;

public class ListItem_PetBookToggle : MonoBehaviour
{
    public int myIndex;
}
