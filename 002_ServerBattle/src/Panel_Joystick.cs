/*
 * Runs a joystick panel: the sprite is placed 175 units above the root panel's bottom, and each
 * frame the direction texture fades toward 0.5 alpha while Enable is set and toward 0 otherwise.
 */
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

// 虚拟摇杆。
public class Panel_Joystick : IPanel {
    // 控制方向的图标。
    public UITexture Texture;

    public bool Enable = false;

    float mFadeTime = 2f;
	
	protected override void OnAwake(){
		UI.AddPanel<Panel_Joystick>(this);
		
		Transform sprite = transform.FindChild("Sprite");
		Vector3 pos = sprite.transform.localPosition;
		pos.y = IPanel.GetBottom(UI.GetRootPanel()).y + 175;
		sprite.transform.localPosition = pos;
	}

    protected override void OnClose()
    {
        Texture.alpha = 0.5f;
    }
    
    protected override void OnUpdate()
    {
        // With mFadeTime 2, alpha changes by 0.5 per second, so fading from 0 to 0.5 takes about
        // one second.
        float factor = Time.deltaTime / mFadeTime;

        if (Enable)
        {
            if (Texture.alpha < 0.5)
            {
                Texture.alpha += factor;
            }
        }
        else if(Texture.alpha > 0)
        {
            Texture.alpha -= factor;
        }
    }
}
