using UnityEngine;
public class ListItem_Welfare : MonoBehaviour
{
}
