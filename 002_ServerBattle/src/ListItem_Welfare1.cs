using UnityEngine;
public class ListItem_Welfare1 : MonoBehaviour
{
}
