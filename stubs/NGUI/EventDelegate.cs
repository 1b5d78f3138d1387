// Stands for NGUI's EventDelegate.
using UnityEngine;

public class EventDelegate
{
}
