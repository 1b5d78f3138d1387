/*
 * Ranking tab controller for the family dungeon, extending ListItem_RankItem. Select maps the
 * sub-tab name to a mode (1 fast pass, 2 single damage, 3 family damage), shows a wait overlay and
 * asks FamilyDungeonManager for that list. Refresh releases the overlay, fills the player's own
 * summary in the bottom bar for modes 2 and 3, then ChangeGrid shows the grid for the current
 * mode, fills or creates its rows and resets the scroll view. Refresh depends on mManager and the
 * three grids that Select resolves through UpdateInit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ListItem_FamilyDungeonRankItem : ListItem_RankItem
{
    /// <summary>
    /// Resolved lazily from FamilyDungeonManager.Inst in UpdateInit or Select.
    /// </summary>
    private FamilyDungeonManager mManager;
    UIGrid mFastPassGrid;
    UIGrid mSingleDamageGrid;
    UIGrid mFamilyDamageGrid;
    /// <summary>
    /// 0 until a recognised sub-tab is selected; 1, 2 and 3 pick the fast pass, single damage and
    /// family damage grids.
    /// </summary>
    int mMode;
    /// <summary>
    /// Own-portrait position used when the player has a custom face URL; defaultIconPos goes with
    /// the built-in icon.
    /// </summary>
    Vector3 customIconPos = new Vector3(-253f, 28f, 0);
    Vector3 defaultIconPos = new Vector3(-253f, 42.13f, 0f);
    public override void Init()
    {
    }

    /// <summary>
    /// Looks up each grid only while its field is still null, so repeated Select calls reuse the
    /// same references.
    /// </summary>
    void UpdateInit()
    {
        if (mManager == null)
        {
            mManager = FamilyDungeonManager.Inst;
        }
        if (mFastPassGrid == null)
        {
            mFastPassGrid = transform.Find("FastPass/Grid").GetComponent<UIGrid>();
        }
        if (mSingleDamageGrid == null)
        {
            mSingleDamageGrid = transform.Find("SingleDamage/Grid").GetComponent<UIGrid>();
        }
        if (mFamilyDamageGrid == null)
        {
            mFamilyDamageGrid = transform.Find("FamilyDamage/Grid").GetComponent<UIGrid>();
        }
    }

    public override void Select(string parent, string child)
    {
        UI.Wait(true, null);
        UpdateInit();
        base.Select(parent, child);
        if (mManager == null)
        {
            mManager = FamilyDungeonManager.Inst;
        }
        // An unrecognised child name leaves mMode unchanged and sends no request.
        if (child == "FastPass")
        {
            mMode = 1;
            mManager.RequestFastPassHistory();
        }
        else if (child == "SingleDamage")
        {
            mMode = 2;
            mManager.RequestSingleDamageHistory();
        }
        else if (child == "FamilyDamage")
        {
            mMode = 3;
            mManager.RequestFamilyDamageRank();
        }
        // Each Select replaces the panel's drag-finish callback with this tab's refresh.
        UI.GetPanel<Panel_Ranks>().OnDragFinishEvent = RereshRankList;
    }

    void RereshRankList()
    {
        mManager.RequestFamilyDamageHistory();
    }

    public override void Deselect()
    {
        base.Deselect();
    }

    private void ChangeGrid(int index)
    {
        // All three grids are hidden first so only the current mode's grid stays visible; an index
        // outside 1 to 3 leaves all hidden.
        mFastPassGrid.gameObject.SetActive(false);
        mSingleDamageGrid.gameObject.SetActive(false);
        mFamilyDamageGrid.gameObject.SetActive(false);
        UIGrid grid = null;
        if (index == 1)
        {
            mFastPassGrid.gameObject.SetActive(true);
            grid = mFastPassGrid;

            int count = grid.transform.childCount;
            // Always fills exactly six rows from PassedFamily, reusing existing children and
            // creating the rest, so PassedFamily must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                ListItem_FamilyDungeonFastRankRes res = null;
                if (i < count)
                {
                    res = grid.transform.GetChild(i).GetComponent<ListItem_FamilyDungeonFastRankRes>();
                }
                else
                {
                    res =
                        UI.CreateListItem<ListItem_FamilyDungeonFastRankRes>(
                            grid.transform,
                            Vector3.zero,
                            null, "UI/ListItem/Rank/");
                }
                res.gameObject.SetActive(true);
                res.Init(mManager.PassedFamily[i]);
            }

            grid.Reposition();
            // SpringPanel is NGUI's scroll easing component; removing it stops a running spring
            // from moving the panel after the manual reset below.
            DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());

            // The panel moves opposite to its clip offset: y offset -63 with y position 62 sums to
            // -1, the same sum the other two modes use.
            grid.transform.parent.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -63);
            grid.transform.parent.parent.parent.localPosition = new Vector3(111.8f, 62f, 0);
        }
        else if (index == 2)
        {
            mSingleDamageGrid.gameObject.SetActive(true);
            grid = mSingleDamageGrid;

            int count = grid.transform.childCount;
            // Ten rows from SingleDamage, with the same reuse-or-create rule as the fast pass
            // grid.
            for (int i = 0; i < 10; i++)
            {
                ListItem_FamilyDungeonSingleRankRes res = null;
                if (i < count)
                {
                    res = grid.transform.GetChild(i).GetComponent<ListItem_FamilyDungeonSingleRankRes>();
                }
                else
                {
                    res =
                        UI.CreateListItem<ListItem_FamilyDungeonSingleRankRes>(
                            grid.transform,
                            Vector3.zero,
                            null, "UI/ListItem/Rank/");
                }
                res.gameObject.SetActive(true);
                res.Init(mManager.SingleDamage[i]);
            }

            grid.Reposition();
            DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());

            grid.transform.parent.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 33);
            grid.transform.parent.parent.parent.localPosition = new Vector3(111.8f, -34f, 0);
        }
        else if (index == 3)
        {
            mFamilyDamageGrid.gameObject.SetActive(true);
            grid = mFamilyDamageGrid;

            int count = grid.transform.childCount;
            int i = 0;
            // Row count follows the TotalDamage dictionary in its enumeration order, and the next
            // loop hides leftover children; for example 4 entries with 7 children fill rows 0 to 3
            // and hide rows 4 to 6.
            foreach (var info in mManager.TotalDamage.Keys)
            {
                FamilyDungeonManager.DamageInfo damageInfo = mManager.TotalDamage[info];
                ListItem_FamilyDungeonTotalRankRes res = null;
                if (i < count)
                {
                    res = grid.transform.GetChild(i).GetComponent<ListItem_FamilyDungeonTotalRankRes>();
                }
                else
                {
                    res =
                        UI.CreateListItem<ListItem_FamilyDungeonTotalRankRes>(
                            grid.transform,
                            Vector3.zero,
                            null, "UI/ListItem/Rank/");
                }
                res.gameObject.SetActive(true);
                res.Init(damageInfo);
                i++;
            }
            for (; i < count; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            grid.Reposition();
            DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());

            grid.transform.parent.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -26f);
            grid.transform.parent.parent.parent.localPosition = new Vector3(111.8f, 25f, 0);
        }
    }

    /// <summary>
    /// Coroutine that applies a clip offset and panel position after a 0.2 second delay, on the
    /// same panel ChangeGrid adjusts directly.
    /// </summary>
    IEnumerator DelayResetScrollView(UIGrid grid ,Vector2 vec2 ,Vector3 vec3)
    {
        yield return new WaitForSeconds(0.2f);

        grid.transform.parent.parent.parent.GetComponent<UIPanel>().clipOffset = vec2;
        grid.transform.parent.parent.parent.localPosition = vec3;
    }

    public override void Refresh()
    {
        UI.ReleaseWait();
        if (mMode == 2)
        {
            bottom.gameObject.SetActive(true);
            mLabels["MyName"].text = PLAYER.CurrentActorInfo.name;
            // Only ranks 1 to 10 are shown as numbers; 0, negatives and values above 10 show the
            // beyond-ranking text.
            if (mManager.MSingleHis.Rank <= 10 && mManager.MSingleHis.Rank >0)
                mLabels["Desc"].text = TEXT.LABEL("ArenaMyRank") + mManager.MSingleHis.Rank;
            else
                mLabels["Desc"].text = TEXT.LABEL("ArenaMyRank") + TEXT.LABEL("JJCRankBeyond");
            mLabels["History"].text = string.Format(TEXT.LABEL("FamilylDungeonMSingle"), mManager.MSingleHis.Damage);
            if (string.IsNullOrEmpty(PLAYER.faceUrl))
            {
                myTexture.transform.localPosition = defaultIconPos;
                myTexture.SetDimensions(128, 128);
            }
            else
            {
                myTexture.transform.localPosition = customIconPos;
                myTexture.SetDimensions(100, 100);
            }
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, PLAYER.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }
        else if (mMode == 3)
        {
            bottom.gameObject.SetActive(true);
            mLabels["MyName"].text = PLAYER.CurrentActorInfo.name;
            // Here only -1 means unranked; any other value is shown as is.
            if (mManager.MFamilyHis.Rank == -1)
                mLabels["Desc"].text = TEXT.LABEL("ArenaMyRank") + TEXT.LABEL("JJCRankBeyond");
            else
                mLabels["Desc"].text = TEXT.LABEL("ArenaMyRank") + mManager.MFamilyHis.Rank;
            mLabels["History"].text = string.Format(TEXT.LABEL("FamilylDungeonMTotal"), mManager.MFamilyHis.Damage);
            // A custom face URL gets a 100 by 100 portrait at customIconPos; otherwise the
            // built-in icon is drawn at 128 by 128.
            if (string.IsNullOrEmpty(PLAYER.faceUrl))
            {
                myTexture.transform.localPosition = defaultIconPos;
                myTexture.SetDimensions(128, 128);
            }
            else
            {
                myTexture.transform.localPosition = customIconPos;
                myTexture.SetDimensions(100, 100);
            }
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, PLAYER.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }
        // Runs for every mode, including mode 1, which has no bottom bar.
        ChangeGrid(mMode);
    }
}
