/*
 * Shows one red pack in a list as a clickable sprite. A click asks for confirmation, checks the
 * diamond balance and then opens the pack through `RedPack.Open`. When opening finishes, the
 * sprite is redrawn, an effect plays for six seconds, and after two seconds a floating message
 * names the reward. `Init` must run before any click, since the callbacks read `myPack`.
 */
using UnityEngine;
using DataProperty;

public class ListItem_RedPack : MonoBehaviour {

	private RedPack myPack;
	private GameObject effObj;

	private void Awake(){
		UIEventListener.Get(this.gameObject).onClick = OnBtnClick;
	}

	private void OnBtnClick( GameObject go ){
		if (RedPackManager.CanOpen) {
			// When the next pack costs nothing, the coin label text is stripped from the template
			// and the "Free" label fills the placeholder. A cost of 50 instead keeps the coin text
			// and shows "50".
			string message=RedPackManager.OpenNextPackCost!=0?TEXT.MESSAGE("RedPackOpenConfirm"):TEXT.MESSAGE("RedPackOpenConfirm").Replace(TEXT.LABEL("Coin4"),string.Empty);
			message=string.Format(message,RedPackManager.OpenNextPackCost!=0?RedPackManager.OpenNextPackCost.ToString():TEXT.LABEL("Free"));
			UI.MessageBox_YesNo (message, MsgBoxCallback,"UI");
		} else {
			UI.MessageBox_YesNo(TEXT.MESSAGE("RedPackPayConfirm"), "CheckAuthority", "MESSAGE_NO", (bool isYes) =>
			{
				UI.PayBoxCallBack(isYes);
			}, null);
		}
	}

	void MsgBoxCallback( bool isYes ){
		if (isYes) {
			// If diamonds are short of the cost, a pay prompt is shown instead of opening the
			// pack.
			if(RedPackManager.OpenNextPackCost>PLAYER.Currrencise[CurrenciesType.Diamond]){
				UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", (b) =>
				{
					UI.PayBoxCallBack(b);
				},SOUND_PATH.BuyFaild);
			}else{
				// `OnOpen` is passed as the completion callback, so the redraw and effect follow
				// the open result.
				myPack.Open(OnOpen);
			}
		}
	}

	public void Init(RedPack pack){
		myPack = pack;
		// UI.CreateListItem sets the item's own click after Awake; the packet answers it from here.
		UIEventListener.Get(this.gameObject).onClick = OnBtnClick;
		Refresh ();
	}

	public void OnOpen(){
		Refresh ();
		CreateEff ();
		Invoke ("DoFloatingBox", 2f);
	}

	void DoFloatingBox(){
		// The reward name is looked up in the "RedPacket" table by the pack's star value.
		Data data=DataListManager.inst.GetData ("RedPacket",myPack.star);
		string itemName=data.GetString ("ItemName");
		UI.FloatingBox (string.Format (TEXT.MESSAGE ("RedPackOpenSuccess"),itemName), 100, default(Color), 400,"UI","Sound/system/button_click_2"); 
	}

	void CreateEff(){
		effObj = OBJ.CreateObject ("Effect/New_Effect/effect/xitong/eff_ui/Ui_hongbao",transform,true);
		effObj.transform.localPosition = Vector3.right * -40;
		effObj.transform.localScale = Vector3.one * 100f;
		if (effObj != null && LayerMask.LayerToName(effObj.layer) != "UI") {
			ZooUtil.ChangeLayersRecursively(effObj.transform, LayerMask.NameToLayer("UI"));
			UIAdapterUtil.SetParticleEffectAdapter(effObj);
		}
		// Removes the effect after six seconds, which is later than the two-second message.
		Invoke ("DelEff", 6f);
	}

	public void Refresh(){
		UISprite sprite = GetComponent<UISprite> ();
		// An opened pack turns its collider off so it takes no more clicks, and shows "open" plus
		// the star, for example "open3" for star 3, tinted black. An unopened pack shows "close"
		// in white.
		if (myPack.isOpen) {
			GetComponent<BoxCollider>().enabled=false;
			GetComponent<UISprite> ().spriteName = "open" + myPack.star;
			sprite.color=Color.black;
		} else {
			GetComponent<BoxCollider>().enabled=true;
			GetComponent<UISprite> ().spriteName = "close";
			sprite.color=Color.white;
		}
	}

	void DelEff(){
		DestroyImmediate (effObj);
	}
}
