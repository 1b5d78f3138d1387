/*
 * Shows the detail view for one pet "stronger" entry (PetLevel, PetStar or PetRefine) for the
 * player's equipped pets. Init stores the entry and then runs UpdateInfo and UpdateBottomTip, so
 * it must come before either. UpdateInfo fills three fixed grid rows and, for PetRefine, marks the
 * lowest-scoring pet. UpdateBottomTip formats the tip from the entry's Status. Go picks the
 * weakest equipped pet for that entry, opens its level, star or quality panel with a callback that
 * restores Panel_Stronger, and hides this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_StrongerPet : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    StrongerItemInfo mInfo;
    Transform mGrid;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_StrongerPet>( this );

        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        mGrid = base.transform.FindChild("Grid");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Go"].gameObject).onClick = OnGoBtnClick;
    }

    public void Init(StrongerItemInfo info)
    {
        mInfo = info;
        UpdateInfo();
        UpdateBottomTip();
    }

    public void UpdateBottomTip()
    {
        // A NoneName status matches no branch, so DetailTip keeps its previous text.
        string num = string.Empty;
        if (mInfo.Status == StrongerItemInfo.State.NonePass)
        {
            if (mInfo.Name == "PetStar")
            {
                int star;
                int grow = 0;
                // GetPetStarStr returns the star text and outputs a star value. That value plus
                // one picks the quality colour that wraps the text, closed with COLOR.NEnd.
                string temp = COLOR_CARD.GetPetStarStr(mInfo.Min, out star, out grow, false);
                num = COLOR_CARD.NQualityColor(star + 1) + temp + COLOR.NEnd;
                temp = COLOR_CARD.GetPetStarStr(mInfo.CurMin, out star, out grow, false);
                string numCur = COLOR_CARD.NQualityColor(star + 1) + temp + COLOR.NEnd;
                
                // {0} is the coloured target built from Min and {1} the coloured current value
                // built from CurMin.
                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.MinTip), num, numCur);
            }
            else if (mInfo.Name == "PetRefine")
            {
                // Refine tips get the raw Min and CurMin numbers, with no colouring.
                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.MinTip), mInfo.Min, mInfo.CurMin);
            }
            else
            {
                num = mInfo.Min.ToString();
                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.MinTip), num);
            }
        }
        else if (mInfo.Status == StrongerItemInfo.State.MinPass)
        {
            if (mInfo.Name == "PetStar")
            {
                int star;
                int grow = 0;
                // After MinPass the target is Perfect, but the current value is still read from
                // CurMin.
                string temp = COLOR_CARD.GetPetStarStr(mInfo.Perfect, out star, out grow, false);
                num = COLOR_CARD.NQualityColor(star + 1) + temp + COLOR.NEnd;
                temp = COLOR_CARD.GetPetStarStr(mInfo.CurMin, out star, out grow, false);
                string numCur = COLOR_CARD.NQualityColor(star + 1) + temp + COLOR.NEnd;

                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.PerfectTip), num, numCur);
            }
            else if (mInfo.Name == "PetRefine")
            {
                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.PerfectTip), mInfo.Perfect, mInfo.CurMin);
            }
            else
            {
                num = mInfo.Perfect.ToString();
                mLabels["DetailTip"].text = String.Format(TEXT.LABEL(mInfo.PerfectTip), num);
            }
        }
        else if (mInfo.Status == StrongerItemInfo.State.PerfectPass)
        {
            mLabels["DetailTip"].text = TEXT.LABEL(mInfo.AllPassTip);
        }   
    }

    public void UpdateInfo()
    {
        if (mInfo.Name == "PetLevel")
        {
            mLabels["Title"].text = TEXT.LABEL("PetLevelDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToPetLevel");
        }
        else if (mInfo.Name == "PetStar")
        {
            mLabels["Title"].text = TEXT.LABEL("PetStarDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToPetStar");
        }
        else if (mInfo.Name == "PetRefine")
        {
            mLabels["Title"].text = TEXT.LABEL("PetRefineDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToPetRefine");
        }

        ListItem_StrongerPet arrowPetItem = null;
        int minPetScore = int.MaxValue;

        // Exactly three grid children are read, so the grid must have at least three. Rows past
        // the number of equipped pets get null pet info.
        for (int i = 0; i < 3; i++)
        {
            ListItem_StrongerPet item = mGrid.GetChild(i).GetComponent<ListItem_StrongerPet>();
            PetInfoNew petInfo = null;
            if (PLAYER.EquipPetList.Count > i)
            {
                petInfo = PLAYER.EquipPetList[i];
                // The strict comparison keeps the first pet on ties: scores 500, 300, 300 put the
                // arrow on row 1, not row 2.
                if (minPetScore > petInfo.Score)
                {
                    minPetScore = petInfo.Score;
                    arrowPetItem = item;
                }
            }
            item.Init(petInfo, mInfo, i);
        }

        if (mInfo.Name == "PetRefine" && arrowPetItem != null)
        {
            // The arrow marks the lowest-scoring pet only while the refine entry is not yet
            // PerfectPass.
            if (  mInfo.Status != StrongerItemInfo.State.PerfectPass )
            {
                arrowPetItem.SetArrow(true);
            }
        }
    }

    void OnCloseClick(GameObject obj)
    {
        SetVisible(false);

        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }

    void OnGoBtnClick(GameObject obj)
    {
        // With no equipped pet a message is shown and the panel stays open; this is the only path
        // that does not hide it.
        if (PLAYER.EquipPetList.Count == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("MountFirst"), 100);
            return;
        }

        PetInfoNew targetPetInfo = null;
        if (mInfo.Name == "PetLevel")
        {
            int minLevel = int.MaxValue;
            for (int i = 0; i < PLAYER.EquipPetList.Count; i++)
            {
                PetInfoNew pet = PLAYER.EquipPetList[i];
                // Strict < keeps the earliest pet on ties, e.g. levels 10, 8, 8 pick index 1. The
                // star and quality searches below use the same rule.
                if (pet.Level < minLevel)
                {
                    targetPetInfo = pet;
                    minLevel = pet.Level;
                }
            }

            if (targetPetInfo != null)
            {
                Panel_PetLevel panel = UI.GetPanel<Panel_PetLevel>();
                panel.Init(targetPetInfo, false);
                // Invalidate is called after Init and before the panel is shown.
                panel.Invalidate();

                panel.SetVisible(true);

                panel.OnCloseEvent = show;
            }
            
        }
        else if (mInfo.Name == "PetStar")
        {
            int minStar = int.MaxValue;
            for (int i = 0; i < PLAYER.EquipPetList.Count; i++)
            {
                PetInfoNew pet = PLAYER.EquipPetList[i];
                if (pet.Stars < minStar)
                {
                    targetPetInfo = pet;
                    minStar = pet.Stars;
                }
            }

            if (targetPetInfo != null)
            {
                Panel_PetDetail panel = UI.GetPanel<Panel_PetDetail>();
                // Opens the pet detail panel with 1 as its second argument, after the pet with the
                // fewest stars is chosen.
                panel.Init(targetPetInfo, 1);
                panel.SetVisible(true);

                panel.OnCloseEvent = show;
            }
        }
        else if (mInfo.Name == "PetRefine")
        {
            int minQuality = int.MaxValue;
            for (int i = 0; i < PLAYER.EquipPetList.Count; i++)
            {
                PetInfoNew pet = PLAYER.EquipPetList[i];
                if (pet.Quality < minQuality)
                {
                    targetPetInfo = pet;
                    minQuality = pet.Quality;
                }
            }

            if (targetPetInfo != null)
            {
                Panel_PetQuality panel = UI.GetPanel<Panel_PetQuality>();
                panel.Init(targetPetInfo, false);

                panel.SetVisible( true );

                panel.OnCloseEvent = show;
            }
        }

        // This runs for every name; for a name other than the three handled, no panel opens but
        // this one still hides.
        SetVisible(false);
    }

    void show()
    {
        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }
}
