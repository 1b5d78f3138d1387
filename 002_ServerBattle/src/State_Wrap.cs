/*
 * Runs the teleport sequence for an actor, driven by Info.WrapInfo. Start plays the first teleport
 * clip for status None (or starts the unmount coroutine when mounted), plays the second clip for
 * Process, and masks UI input for the local player's actor. When the clip ends, Update either
 * sends a quest teleport request and marks the status Start, or finishes at once. A Process status
 * then clears the mask, resets the status to None, and either remounts or calls
 * CheckNextAfterWrap.
 */
using UnityEngine;
using Util;

public class State_Wrap : IFsm
{
    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.Info.WrapInfo == Share.Actor_Info.QuestWrapStatus.None)
        {
            if (UI.GetPanel<Panel_PlayerInfoSimple>().Action_IsShowTime())
                UI.GetPanel<Panel_PlayerInfoSimple>().ActionToggleClick();

            if (this.actor.Info.mountId != 0)
            {
                // A mounted actor hands off to the unmount coroutine with status Start and returns
                // before the mask is applied.
                CharacterManager.inst.StartCoroutine(CharacterManager.inst.PlayUnmountWrap(this.actor.Info, Share.Actor_Info.QuestWrapStatus.Start));
                return;
            }
            else
            {
                this.actor.SetVisibleTitle(false);
                this.actor.PlayWrapAnim("chuansong1", 0.2f);
            }
        }
        else if (this.actor.Info.WrapInfo == Share.Actor_Info.QuestWrapStatus.Process)
        {
            this.actor.SetVisibleTitle(true);
            this.actor.PlayWrapAnim("chuansong2", 0.0f);
        }

        if (this.actor.IsMyActor)
        {
            EnableMask(true);
        }
    }


    protected override void Update(float deltaTime)
    {
        bool isEnd = false;

        if (!this.actor.IsLegacy)
        {
            if(this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.chuansong1") ||
                this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.chuansong2"))
            {

                float normalTime = this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                // The state waits until the teleport clip has run 10% past its end.
                isEnd = normalTime >= 1.1f;
            }
        }

        if (isEnd)
        {
            if (this.actor.IsMyActor && this.actor.Info.WrapInfo == Share.Actor_Info.QuestWrapStatus.None)
            {
                // Without a world-map index, the quest uses TransStatus[1] when it is complete and
                // TransStatus[0] otherwise. An entry with Status 0 sends no request and sets this
                // flag. Any other entry shows the wait UI and sends a quest teleport request with
                // that entry's Status and TargetID.
                bool isExecuted = false;

                // ワープクウェストではない
                if (PLAYER.WrapToWorldMapIndex == -1)
                {
                    // クウェスト完成した場合
                    if (PLAYER.curQuestInfo.IsComplete)
                    {
                        // 次のクウェスト
                        if (PLAYER.curQuestInfo.TransStatus[1].Status == 0)
                        {
                            // ワープ無視
                            isExecuted = true;
                        }
                        // 送信
                        else
                        {
                            UI.Wait(true);
                            NET.GAME_REQ.Request_QuestWrap(PLAYER.curQuestInfo.TransStatus[1].Status, PLAYER.curQuestInfo.TransStatus[1].TargetID);
                        }
                    }
                    // クウェストは未完了
                    else
                    {
                        // 現在クウェスト
                        if (PLAYER.curQuestInfo.TransStatus[0].Status == 0)
                        {
                            // ワープ無視
                            isExecuted = true;
                        }
                        // 送信
                        else
                        {
                            UI.Wait(true);
                            NET.GAME_REQ.Request_QuestWrap(PLAYER.curQuestInfo.TransStatus[0].Status, PLAYER.curQuestInfo.TransStatus[0].TargetID);
                        }
                    }
                }
                // ワープクウェスト
                else
                {
                    // A pending world-map teleport is sent with request type 4 and its index. The
                    // index is then reset to -1 so the request is sent only once.
                    UI.Wait(true);
                    NET.GAME_REQ.Request_QuestWrap(4, PLAYER.WrapToWorldMapIndex);
                    PLAYER.WrapToWorldMapIndex = -1;
                }

                if (!isExecuted)
                {
                    // After a request the status becomes Start, so the Process block below does
                    // not run in this Update.
                    this.actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;

                    PLAYER.NeedWrap = true;
                }

                // With no request, the second clip plays and the status becomes Process. The block
                // below therefore runs in this same Update, resetting the status to None and then
                // remounting or calling CheckNextAfterWrap.
                if (isExecuted)
                {
                    this.actor.PlayWrapAnim("chuansong2", 0.0f);
                    this.actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.Process;
                    EnableMask(false);
                }
            }

            // 効果を表示する情報を得た場合
            if (this.actor.Info.WrapInfo == Share.Actor_Info.QuestWrapStatus.Process)
            {
                if (this.actor.IsMyActor)
                {
                    EnableMask(false);
                }

                // Both branches reset WrapInfo to None. With a saved mount the remount coroutine
                // takes over; otherwise CheckNextAfterWrap decides what follows.
                if (this.actor.Info.SavedMountID != -1)
                {
                    this.actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.None;
                    CharacterManager.inst.StartCoroutine(CharacterManager.inst.GetOnMountFromWrap(this.actor.Info));
                }
                else
                {
                    this.actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.None;
                    this.actor.CheckNextAfterWrap();
                }
            }
        }
    }


    protected override void End(CharacterState nextState)
    {
        if (this.actor.IsMyActor)
        {
            EnableMask(false);

            if (PLAYER.curQuestInfo != null)
                PLAYER.curQuestInfo.WrapPressed = false;

            // Only the local player's actor is sent to IDLE when it leaves this state.
            this.actor.ChangeState(CharacterState.IDLE, true);
        }
    }
    #endregion

    /// <summary>
    /// While the mask is enabled, UI events reach only objects on the Guide layer, and the guide
    /// mask panel is shown and moved onto that layer. Disabling the mask replaces the receiver mask
    /// and hides the panel.
    /// </summary>
    void EnableMask(bool enable)
    {
        int layer = LayerMask.NameToLayer("UI");
        if (enable)
        {
            layer = LayerMask.NameToLayer("Guide");
            UICamera.list[0].eventReceiverMask = 1 << layer;

            UI.GetPanel<Panel_GuideMask>().SetMode(1, false);
            UI.GetPanel<Panel_GuideMask>().SetVisible(true, false, false);

            UI.GetPanel<Panel_GuideMask>().gameObject.layer = layer;
        }
        else
        {
            UICamera.list[0].eventReceiverMask = LayerMask.NameToLayer("Everything");
            UI.GetPanel<Panel_GuideMask>().SetVisible(false, false, false);
        }
    }
}
