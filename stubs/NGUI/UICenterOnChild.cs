// Stands for NGUI's UICenterOnChild.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
}
