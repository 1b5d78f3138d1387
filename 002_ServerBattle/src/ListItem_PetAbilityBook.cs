/*
 * Shows a needed material's icon and required count, and keeps the material in myMat.
 */
using UnityEngine;

public class ListItem_PetAbilityBook : MonoBehaviour {
    public UISprite icon;
    public UISprite iconBg;
    public UILabel count;
    private INeedMaterial myMat;

    public void Init(INeedMaterial mat) {
        myMat = mat;
        UI.UpdateItemIconSprite(icon, mat.Material.AtlasName, mat.Material.IconName);
        count.text = mat.NeedCount.ToString();
    }

}
