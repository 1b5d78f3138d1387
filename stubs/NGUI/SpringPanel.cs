// Stands for NGUI's SpringPanel.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
}
