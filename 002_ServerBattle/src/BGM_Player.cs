/*
 * Lists each BGM table row, from id 1 up to the first missing id, as a button under
 * Container/Grid. Clicking a button copies its file name into nameLabel, and the play button plays
 * whatever name nameLabel holds.
 */
using UnityEngine;
using DataProperty;
public class BGM_Player : MonoBehaviour {
	public GameObject bgmObj;
	public UILabel nameLabel;
	public GameObject playBtn;
	void Start(){
		int i = 1 ;
		// The loop ends at the first id with no row, so a gap in the ids hides every later row.
		while( true )
		{
			Data data = DataListManager.inst.GetData( "BGM", i ) ;
			if( data == null )
				break ;
			GameObject go = NGUITools.AddChild( transform.Find( "Container" ).Find( "Grid" ).gameObject, bgmObj ) ;
			UIEventListener.Get( go.gameObject ).onClick = OnMenuBtnClick ;
			go.transform.GetComponentInChildren<UILabel>().text = data.GetString( "FileName" );
			i++ ;
		}
		// Reposition runs once, after all buttons exist.
		transform.Find( "Container" ).Find( "Grid" ).GetComponent<UIGrid>().Reposition() ;
		UIEventListener.Get(playBtn).onClick = OnPlayBtnClick;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMenuBtnClick( GameObject go ){
        nameLabel.text = go.GetComponentInChildren<UILabel>().text;
	}
	void OnPlayBtnClick(GameObject go){
		SOUND.PlayBGM( nameLabel.text);
	}
}
