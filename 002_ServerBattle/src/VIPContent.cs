/*
 * Pairs each RechargeItems entry, in enumeration order, with the table child at the same index.
 * The table must already hold at least that many children.
 */
using UnityEngine;
public class VIPContent : MonoBehaviour {

	UITable mTable;
	VIPManager mManager;
	void Awake() {
		mTable = transform.FindChild("ScrollView/Grid").GetComponent<UITable>();
		mManager = VIPManager.Inst;
	}

	void Start() {
		Init ();
	}

	public void Init() {
		int index = 0;
		foreach (var item in mManager.RechargeItems ) {
			ListItem_VIPItem vipItem = mTable.transform.GetChild(index).GetComponent<ListItem_VIPItem>();
			vipItem.Init( item.Value );
			index++;
		}
       
	}
}
