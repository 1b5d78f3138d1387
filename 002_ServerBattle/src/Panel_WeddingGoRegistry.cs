/*
 * Shows the wedding registration dialog. Init fills the bottom grid with the materials required by
 * the wedding config, each count green when the player holds enough and red otherwise. It fills
 * the top with the player and, when the team reports exactly one other member, that partner.
 * Registering re-checks the materials and needs a partner name on the right. It sends the request
 * only when both checks pass, and it closes the dialog in every case. Init must run after OnAwake,
 * because it uses the cached elements and grid.
 */
using DataProperty;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_WeddingGoRegistry : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Dictionary<string, UITexture> mTextures;
    private Transform grid;

    private string[] materialRequire;

    private Team team;
    private int memberCnt;

    /// <summary>
    /// Custom face images sit lower and are drawn at 129 pixels, default icons at 135; the left and
    /// right positions differ only in x.
    /// </summary>
    private Vector3 customIconPosLeft = new Vector3(-255.2f, 22f, 0);
    private Vector3 defaultIconPosLeft = new Vector3(-255.2f, 29.3f, 0);
    private Vector3 customIconPosRight = new Vector3(-273.9f, 22f, 0);
    private Vector3 defaultIconPosRight = new Vector3(-273.9f, 29.3f, 0);
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WeddingGoRegistry>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTextures = UI.GetUIElement<UITexture>(transform);

        grid = transform.Find("Sprite_Bottom/Scroll View/Grid");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["GoRegistry"].gameObject).onClick = OnClickRegister;

    }

    public void Init()
    {
        InitBottom();
        InitTop();
    }

    private void InitTop()
    {
        team = TeamManager.myTeam;
        memberCnt = 0;

        if (team == null)
        {
            memberCnt = 0;
        }
        else
        {
            memberCnt = team.GetMemberCnt();
        }

        Share.Actor_Info playerInfo = PLAYER.CurrentActorInfo;

        mLabels["RoleNameLeft"].text = playerInfo.name;

        if (string.IsNullOrEmpty(PLAYER.faceUrl))
        {
            mTextures["RoleLeft"].transform.localPosition = defaultIconPosLeft;
            mTextures["RoleLeft"].SetDimensions(135, 135);
        }
        else
        {
            mTextures["RoleLeft"].transform.localPosition = customIconPosLeft;
            mTextures["RoleLeft"].SetDimensions(129, 129);
        }
        ChangeIconManager.inst.UpdateFaceIcon(mTextures["RoleLeft"], PLAYER.faceUrl, playerInfo.hudIcon, null, false);

        mLabels["NewPersonLeft"].text = (playerInfo.sex.Equals("M")) ? TEXT.LABEL("WeddingGroom") : TEXT.LABEL("WeddingBride");

        // The right side is cleared first, so any early exit below leaves it blank.
        mTextures["RoleRight"].material = null;
        mLabels["RoleNameRight"].text = String.Empty;
        mLabels["NewPersonRight"].text = String.Empty;
        if (memberCnt == 1)
        {
            var nextPlayer = team.WeddingGetOtherTeamMember();
            var nextPlayerDataPro = DataListManager.inst.GetData("Job", nextPlayer.job);
            //Prevent Homosexual Marriages
            if (WeddingManager.inst.CheckSameGender(nextPlayer) && WeddingManager.inst.weddingConfig.GetInt("GayAllow") == 0)
                return;

            // Reached only when the genders differ or the config's GayAllow is non-zero. The early
            // return above leaves the name blank, which OnClickRegister refuses.
            mLabels["RoleNameRight"].text = nextPlayer.name;

            if (string.IsNullOrEmpty(nextPlayer.faceUrl))
            {
                mTextures["RoleRight"].transform.localPosition = defaultIconPosRight;
                mTextures["RoleRight"].SetDimensions(135, 135);
            }
            else
            {
                mTextures["RoleRight"].transform.localPosition = customIconPosRight;
                mTextures["RoleRight"].SetDimensions(129, 129);
            }
            ChangeIconManager.inst.UpdateFaceIcon(mTextures["RoleRight"], nextPlayer.faceUrl,nextPlayerDataPro.GetString("face_Icon"),null, false);

            // An offline partner's icon is tinted black.
            mTextures["RoleRight"].color = (nextPlayer.isOnline) ? Color.white : Color.black;

            // The partner's gender comes from the Job data, compared with lowercase "m", while the
            // player's comes from sex compared with "M".
            mLabels["NewPersonRight"].text = (nextPlayerDataPro.GetString("Gender").Equals("m")) ? TEXT.LABEL("WeddingGroom") : TEXT.LABEL("WeddingBride");
        }
    }

    private void InitBottom()
    {
        ClearGrid();

        // MaterialRequire is a '|'-separated list of id:count pairs. For "1001:2|1002:1", two
        // items are listed, and the first shows green when the player holds at least 2 of item
        // 1001.
        materialRequire = WeddingManager.inst.weddingConfig.GetString("MaterialRequire").Split('|');

        foreach (var material in materialRequire)
        {
            var materialResult = material.Split(':');

            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            var card = new Share.CardInfo(DataListManager.inst.GetData("Card", materialResult[0]));
            item.Init(card);

            item.gameObject.AddComponent<UIDragScrollView>();

            item.SetCount((PLAYER.GetItemNum(int.Parse(materialResult[0])) >= int.Parse(materialResult[1])) ? COLOR.NGreen + materialResult[1] + COLOR.NEnd : COLOR.NRed + materialResult[1] + COLOR.NEnd);
        }
    }


    private void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Close();
    }

    private void Close()
    {
        UI.RemovePanel<Panel_WeddingGoRegistry>(this);
        GameObject.Destroy(this.gameObject);
    }

    private void ClearGrid()
    {
        // DestroyImmediate removes the child at once, so childCount drops on each pass; a deferred
        // Destroy would keep this loop from ending.
        while (grid.childCount != 0)
            GameObject.DestroyImmediate(grid.GetChild(0).gameObject);
    }

    private void OnClickRegister(GameObject go)
    {
        // Materials are checked again at click time, and any shortfall closes the dialog without a
        // request.
        foreach (var material in materialRequire)
        {
            var materialResult = material.Split(':');
            if (PLAYER.GetItemNum(int.Parse(materialResult[0])) < int.Parse(materialResult[1]))
            {
                UI.FloatingBox(TEXT.MESSAGE("WeddingMaterialNotEnough"));
                Close();
                return;
            }
        }

        // A blank name means InitTop found no single partner or refused the pair.
        if (string.IsNullOrEmpty(mLabels["RoleNameRight"].text))
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingOtherError"));
        }
        else
        {
            WeddingManager.inst.SendWeddingGoRegistryRequest(0);
        }
        Close();
    }
}
