/*
 * An icon button for one pose entry. Bind sets the sprite from the pose data, and a click sends a
 * pose request with that entry's ID whenever the player has a current actor.
 */
using DataProperty;
using UnityEngine;

public class ListItem_Pose : MonoBehaviour
{
    UISprite m_sprite_icon;
    Data m_pose_info;

    void Awake()
    {
        m_sprite_icon = this.transform.GetComponentInChildren<UISprite>();
    }

    public void Bind( Data pose_info )
    {
        this.m_pose_info = pose_info;

        if (this.m_pose_info != null)
        {
            this.m_sprite_icon.spriteName = pose_info.GetString("SpriteName");
        }
    }

    void OnClick()
    {
        Actor actor = PLAYER.CurrentActor;

        if (actor != null)
        {
            int poseID = this.m_pose_info.ID;
            NET.GAME_REQ.Pose(poseID);
        }
    }
}
