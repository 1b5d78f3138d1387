/*
 * Flips a page button's "Sprite_On" highlight on each Toggle call, starting off. If that child is
 * missing, neither Awake nor Toggle changes anything visible.
 */
using UnityEngine;

public class ListItem_PageBtn : MonoBehaviour {

    Transform sprite_on;
    bool isEnable = false;

	void Awake () {
        sprite_on = transform.FindChild("Sprite_On");
        if (sprite_on != null)
        {
            sprite_on.gameObject.SetActive(isEnable);
        }   
	}
	
    public void Toggle()
    {
        isEnable = !isEnable;

        if (sprite_on != null)
        {
            sprite_on.gameObject.SetActive(isEnable);
        }   
    }
}
