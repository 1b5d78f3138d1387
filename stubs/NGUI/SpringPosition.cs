// Stands for NGUI's SpringPosition.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
