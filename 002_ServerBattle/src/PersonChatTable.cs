/*
 * A UITable for one person chat. SetPerson registers SetEnable as the chat's focus callback, which
 * lets the chat show or hide the table. Showing it sets every child widget fully transparent.
 * ReflushDelay waits 0.05 s, turns each child off and on, and moves the table back to mSavedPos.
 */
using System.Collections;
using UnityEngine;

public class PersonChatTable : UITable
{
	public void SetPerson(PersonChat chat)
	{
		this.mChat = chat;
		this.mChat.OnTableFocus = new PersonChat.Focus(this.SetEnable);
	}

	public void SetEnable(bool enable)
	{
		if (enable)
		{
			base.gameObject.SetActive(true);
			for (int i = 0; i < base.transform.childCount; i++)
			{
				// Every child must carry a UIWidget, otherwise component is null here.
				UIWidget component = base.transform.GetChild(i).GetComponent<UIWidget>();
				component.alpha = 0f;
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private IEnumerator ReflushDelay()
	{
		yield return new WaitForSeconds(0.05f);
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(false);
			base.transform.GetChild(i).gameObject.SetActive(true);
		}
		base.transform.localPosition = this.mSavedPos;
		yield break;
	}

	private PersonChat mChat;

	private Vector3 mSavedPos;
}
