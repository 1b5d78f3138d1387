// Stands for NGUI's UIAtlas: a component that holds the sprites of one atlas; GetSprite finds a
// sprite by name (null when the atlas has no such sprite). A placeholder atlas stands for art that
// is not here: it holds a blank sprite of each name asked for.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name)
            {
                return sprite;
            }
        }
        if (gameObject.placeholder)
        {
            UISpriteData blank = new UISpriteData { name = name };
            spriteList.Add(blank);
            return blank;
        }
        return null;
    }
}
