/*
 * A row that shows one challenge opponent. InitTop sets the name and moves the "Title" child to a
 * given position, and InitBottom fills rank and battle power labels. Both store the actor and the
 * three pet arrays in public fields for other code to read. Each call looks up the labels and
 * sprites again instead of caching them in Awake.
 */
using UnityEngine;
using System.Collections.Generic;


    public class ListItem_ChallengeActor:MonoBehaviour
    {
        Dictionary<string,UILabel> labelDic;
        Dictionary<string,UISprite> spriteDic;

        public Share.Actor_Info myActorInfo;
        public int[] petIDAry;
        public int[] petLevelAry;
        public int[] petStarAry;

        Transform mTitle;

        public void InitTop(Share.Actor_Info actorInfo, int[] petIDAry, int[] petLevelAry, int[] petStarAry,Vector3 pos)
        {
            // The Title child is looked up once and reused by later calls.
            if (mTitle == null)
            {
                mTitle = transform.FindChild("Title");
            }
            myActorInfo = actorInfo;
            mTitle.localPosition = pos;
            labelDic = UI.GetUIElement<UILabel>(transform);
            spriteDic = UI.GetUIElement<UISprite>(transform);
            labelDic["Name"].text = myActorInfo.name;
            this.petIDAry = petIDAry;
            this.petLevelAry = petLevelAry;
            this.petStarAry = petStarAry;
        }

        public void InitBottom(Share.Actor_Info actorInfo, int[] petIDAry, int[] petLevelAry, int[] petStarAry)
        {
            myActorInfo = actorInfo;
            labelDic = UI.GetUIElement<UILabel>(transform);
            spriteDic = UI.GetUIElement<UISprite>(transform);
            labelDic = UI.GetUIElement<UILabel>(transform);
            labelDic["PaiMing"].text = string.Format(TEXT.LABEL("ArenaInfoRank2"), actorInfo.rank.ToString());
            // The caption is formatted with an empty value, and the number goes into ZhanLiValue
            // on the next lines.
            labelDic["ZhanLi"].text = string.Format(TEXT.LABEL("ArenaInfoPower"), string.Empty);
            labelDic["PaiMingValue"].text= actorInfo.rank.ToString();
            labelDic["ZhanLiValue"].text = actorInfo.power.ToString();
            this.petIDAry = petIDAry;
            this.petLevelAry = petLevelAry;
            this.petStarAry = petStarAry;
        }

    }
