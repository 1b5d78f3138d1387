// Stands for NGUI's UISprite.
using UnityEngine;

public class UISprite : UIWidget
{
}
