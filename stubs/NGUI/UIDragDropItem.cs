// Stands for NGUI's UIDragDropItem.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
}
