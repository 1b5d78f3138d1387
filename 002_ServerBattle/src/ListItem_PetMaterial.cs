/*
 * A material cell on the pet screen, built on ListItem_ItemNew, that opens an equipment or item
 * detail panel next to itself when its button is clicked. Init with a null card marks the cell as
 * resource 3 instead of storing a card. The click works out which screen quadrant the cell is in
 * and places the panel half a button away toward the screen centre.
 */
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

public class ListItem_PetMaterial : ListItem_ItemNew
{
    public UISprite button;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        uiroot = GameObject.Find("UI Root").GetComponent<UIRoot>();
        uicamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();

        UIEventListener.Get(button.gameObject).onClick = OnClickIcon;
    }

    public void Init(Share.CardInfo cardInfo)
    {
        if (null == cardInfo)
        {
            // A null card turns the cell into a resource entry, and clicks on a resource entry
            // open nothing.
            resID = 3; isResource = true;
        }
        else
        {
            mCardInfo = cardInfo;
        }
    }

    public void OnClickIcon(GameObject go)
    {
        //Get Corner offset Vector
        Vector2 screenVector = uicamera.WorldToScreenPoint(transform.position) - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
        // For example, a cell left of and above centre gets xCorner 1 and yCorner -1, so the
        // corner offset points right and down, toward the centre.
        int xCorner = screenVector.x < 0 ? 1 : -1;
        int yCorner = screenVector.y > 0 ? -1 : 1;
        Vector3 iconCorner = transform.localPosition + new Vector3(xCorner * button.width * 0.5f, yCorner * button.height * 0.5f, 0);

        Vector3 ray = iconCorner - transform.localPosition;

        // Converts the local offset into world space so it can be added to the cell's world
        // position.
        Vector3 final = transform.TransformVector(ray);
        if (isResource)
        {

        }
        else if (mCardInfo.Type == 4)//装备
        {
            Panel_EquipDetail pan = UI.GetPanel<Panel_EquipDetail>();
            pan.SetVisible(true, false, false);
            
            pan.transform.position = transform.position + final;
            pan.Init(this, ray.normalized, false, false);
            var inventory = NGUITools.FindInParents<UIPanel>(this.gameObject);
        }
        else
        {
            Panel_ItemDetail pan = UI.GetPanel<Panel_ItemDetail>();
            pan.SetVisible(true, false, false);
            
            pan.transform.position = transform.position + final;
            var prevPan = NGUITools.FindInParents<IPanel>(this.gameObject);
            pan.Init(this, ray.normalized, true, true, prevPan);
        }
    }

}
