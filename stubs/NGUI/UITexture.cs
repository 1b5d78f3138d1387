// Stands for NGUI's UITexture: a widget that shows a whole texture (mainTexture) with a material;
// nothing is drawn, the texture and material are kept.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}
