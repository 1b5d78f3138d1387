/*
 * Runs the game's interface from one static class. It finds and prepares the "UI Root" hierarchy
 * and keeps a registry that holds one panel per type, which GetPanel fills on demand from resource
 * paths. At scene end it tears that registry down, keeping only fade, loading and chat panels.
 * Around the registry sit a visibility snapshot (CloseAllPanel then RecoverAll), a stack of opened
 * panels for back-style closing, and factories that build a new, unregistered object on each call
 * for list items, effects, toasts and message boxes. Text helpers fill buff descriptions from
 * table data, wrap lines and shorten coin amounts, and a deferred queue holds server-driven
 * refreshes until the player or HUD is ready.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using DataProperty;
using Message;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;

public static class UI
{
    
    /// <summary>
    /// Separator that WordWrap both splits on and inserts; it is one character long, so the next
    /// line starts at eol + 1.
    /// </summary>
    private const string _newline = "\n";		// newline

	/// <summary>
	/// Local position CreatePanel gives every new panel, 10000 units up, so it sits out of view
	/// until something moves it; InitFadePanel moves the fade panel back to zero for this reason.
	/// </summary>
	public static Vector3 HidePosition			= new Vector3(0f, 10000f, 0f);

	/// <summary>
	/// Registry of live panels, one per key; AddPanel keys by the generic argument, and OnEndScene
	/// clears it except for fade, loading and chat panels.
	/// </summary>
	private static Dictionary<Type, IPanel>		m_panelList = new Dictionary<Type, IPanel>();

	/// <summary>
	/// Filled lazily by GetRootPanel from the UIPanel on the root, if there is one.
	/// </summary>
	private static UIPanel						m_root_panel		= null;
	/// <summary>
	/// Cached "UI Root" transform set by InitScene; CreatePanel passes it as the parent of every
	/// new panel, so InitScene has to run first.
	/// </summary>
	private static Transform					m_root				= null;		
	/// <summary>
	/// Group containers under the root. InitScene creates Title, Comment and UIMSG when they are
	/// missing, but only looks up Damage and DropItem; OnEndScene destroys the children of every
	/// group except Title.
	/// </summary>
	private static Transform					m_group_title		= null;
	private static Transform					m_group_comment		= null;
	private static Transform					m_group_uimsg		= null;
	private static GameObject					m_group_damage		= null;
	private static Transform					m_group_dropitem	= null;

	/// <summary>
	/// Scale of the screen against an 800x480 layout; a 1600x960 screen gives 2 for both ratios.
	/// </summary>
	public static float ScreenWidthRatio		{ get { return Screen.width /  800f; } }
	public static float ScreenHeightRatio		{ get { return Screen.height / 480f; } }

	/// <summary>
	/// Icon atlases by name, filled by LoadItemIconAtlas and read by UpdateItemIconSprite.
	/// </summary>
	private static Dictionary<string, UIAtlas>	m_atlasList = new Dictionary<string, UIAtlas>();

	public static Dictionary<string, UIAtlas> AtlasList { get { return m_atlasList; } }
	
	//性能:人物是播放动画隐藏的,UI在播放动画前先保存状态,动画结束或则打开界面时会用保存的状态重新设置为显示
	private static Dictionary<IPanel, bool> panelVisibleDic = new Dictionary<IPanel, bool>(); 
	public static IPanel curDungeonResPanel = null;
	
	/// <summary>
	/// Panels pushed by PushPanel in the order they opened; CloseCurOpenPanel pops from the top,
	/// and OnEndScene empties the stack through ClearPanelStack.
	/// </summary>
	private static Stack<IPanel> openUIStack = new Stack<IPanel>();
	
	public delegate void PayBoxFinish();
	/// <summary>
	/// One-shot callback that PayBoxCallBack runs when the diamond prompt is refused; it is cleared
	/// after either answer.
	/// </summary>
	public static PayBoxFinish OnPayFinish = null;

	/// <summary>
	/// Cached by InitFadePanel on the first FadeIn or FadeOut; IsFadeEnd reads it directly, so one
	/// of those calls has to come first.
	/// </summary>
	private static Panel_Fade m_panel_fade = null;

	public static void InitScene()
	{
		// When no "UI Root" object exists nothing is set up, and every cached group stays null.
		if (GameObject.Find("UI Root") != null)
		{
			m_root = GameObject.Find("UI Root").transform;

			// A missing group is created with its own UIPanel. Title gets depth -2 and Comment and
			// UIMSG get -1, which orders them behind panels of higher depth.
			m_group_title = m_root.FindChild("Title");

			if (m_group_title == null)
			{
				GameObject obj = new GameObject("Title");
				UIPanel panel = obj.AddComponent<UIPanel>();
				panel.depth = -2;
				obj.transform.parent = m_root;

				// Resets the local transform so the new group sits exactly on the root.
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;

				m_group_title = obj.transform;  
			}                               

			m_group_comment = m_root.FindChild("Comment");
			
			if(m_group_comment == null)
			{
				GameObject obj = new GameObject("Comment");
				UIPanel panel = obj.AddComponent<UIPanel>();
				panel.depth = -1;
				obj.transform.parent = m_root;

				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;

				m_group_comment = obj.transform; 
			}
			
			m_group_uimsg = m_root.FindChild("UIMSG");
			
			if(m_group_uimsg == null)
			{
				GameObject obj = new GameObject("UIMSG");
				UIPanel panel = obj.AddComponent<UIPanel>();
				panel.depth = -1;
				obj.transform.parent = m_root;

				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;

				m_group_uimsg = obj.transform; 
			}
			
			// Damage is only looked up, never created, and it is stored as a GameObject, unlike
			// the other groups.
			m_group_damage = m_root.FindChild("Damage").gameObject;
			
			m_group_dropitem = m_root.FindChild("DropItem");			
			
			// Keeps the whole root, and with it every registered panel, alive across scene loads;
			// OnEndScene does the pruning instead.
			GameObject.DontDestroyOnLoad(m_root);
		}
	}

	public static void OnEndScene()
	{
		// Empties the back-stack first so that no stacked entry refers to a panel destroyed
		// further down.
		ClearPanelStack();
		
		// Children are gathered first and destroyed afterwards, so the loops over childCount walk
		// an unchanged hierarchy.
		List<GameObject> destroy_list = new List<GameObject>();

		if (m_group_comment != null)
		{
			for (int i = 0; i < m_group_comment.childCount; ++i)
			{
				destroy_list.Add(m_group_comment.GetChild(i).gameObject);
			}
		}

		if (m_group_uimsg != null)
		{
			for (int i = 0; i < m_group_uimsg.childCount; ++i)
			{
				destroy_list.Add(m_group_uimsg.GetChild(i).gameObject);
			}
		}

		if (m_group_damage != null)
		{
			for (int i = 0; i < m_group_damage.transform.childCount; ++i)
			{
				destroy_list.Add(m_group_damage.transform.GetChild(i).gameObject);
			}
		}
		
		if (m_group_dropitem != null)
		{
			for (int i = 0; i < m_group_dropitem.childCount; ++i)
			{
				destroy_list.Add(m_group_dropitem.GetChild(i).gameObject);
			}
		}

		// fade + loading
		Panel_Fade fadePanel = GetPanel<Panel_Fade>();
		// Fade and loading are fetched with GetPanel, which creates them if they are absent, while
		// a chat panel is kept only if it is already registered. These references are added back
		// after the registry is cleared.
		Panel_Loading loadingPanel = GetPanel<Panel_Loading>();
		Panel_Chat chatPanel = null;
		Panel_ChatAbove chatAbovePanel = null;
		Panel_ChatPerson chatPersonPanel = null;
		if (GetPanelExist<Panel_Chat>())
		{
			chatPanel = GetPanel<Panel_Chat>();
		}
		
		if (GetPanelExist<Panel_ChatAbove>())
		{
			chatAbovePanel = GetPanel<Panel_ChatAbove>();
		}

		if (GetPanelExist<Panel_ChatPerson>())
		{
			chatPersonPanel = GetPanel<Panel_ChatPerson>();
		}

		// Root children are matched by name: anything containing DropLabel, and any Panel_ object
		// except fade, loading and chat ones. Panel_ChatEmoticon(Clone) is listed by its exact
		// name because its name contains Panel_Chat and would otherwise be spared. Example:
		// Panel_Shop(Clone) is destroyed and Panel_ChatAbove(Clone) is kept.
		for (int i = 0; i < m_root.childCount; ++i)
		{
			GameObject child = m_root.GetChild(i).gameObject;

			if (child.name.Contains("DropLabel") ||
				(child.name.Contains("Panel_") &&
					!child.name.Contains("Panel_Fade") &&
                    !child.name.Contains("Panel_Loading") &&
                    !child.name.Contains("Panel_Chat")) ||
                    child.name == "Panel_ChatEmoticon(Clone)")
			{
				destroy_list.Add(child);
			}
		}
		
		foreach(GameObject go in destroy_list)
		{
            // Destroy takes effect at the end of the frame, so these objects still exist while the
            // rest of this method runs.
            GameObject.Destroy(go);
		}

		// Every entry is dropped, including those whose objects stay alive, and the survivors are
		// then registered again under their types.
		m_panelList.Clear();

		AddPanel<Panel_Fade>(fadePanel);
		AddPanel<Panel_Loading>(loadingPanel);
		if (chatPanel != null)
		{
			AddPanel<Panel_Chat>(chatPanel);
		}

		if (chatAbovePanel != null)
		{
			AddPanel<Panel_ChatAbove>(chatAbovePanel);
		}

		if (chatPersonPanel != null)
		{
			AddPanel<Panel_ChatPerson>(chatPersonPanel);
		}
		
		destroy_list.Clear();
		
		// The saved visibility belonged to the old scene's panels, so after this RecoverAll has
		// nothing to restore.
		panelVisibleDic.Clear();
	}

	public static void RemoveChatPanel()
	{
		// Destroys whichever of the three chat panels are registered and removes their keys.
		// Remove on an absent key does nothing, so a second call has no further effect.
		List<GameObject> destroy_list = new List<GameObject>();

		Panel_Chat chatPanel = null;
		if (GetPanelExist<Panel_Chat>())
		{
			chatPanel = GetPanel<Panel_Chat>();
			if (chatPanel != null)
				destroy_list.Add(chatPanel.gameObject);
		}
		
		Panel_ChatAbove chatAbovePanel = null;
		if (GetPanelExist<Panel_ChatAbove>())
		{
			chatAbovePanel = GetPanel<Panel_ChatAbove>();
			if (chatAbovePanel != null)
				destroy_list.Add(chatAbovePanel.gameObject);
		}

        Panel_ChatPerson chatPersonPanel = null;
        if (GetPanelExist<Panel_ChatPerson>())
        {
            chatPersonPanel = GetPanel<Panel_ChatPerson>();
            if (chatPersonPanel != null)
                destroy_list.Add(chatPersonPanel.gameObject);
        }

		foreach (GameObject go in destroy_list)
		{
			GameObject.Destroy(go);
		}

		m_panelList.Remove(typeof(Panel_Chat));
		m_panelList.Remove(typeof(Panel_ChatAbove));
		m_panelList.Remove(typeof(Panel_ChatPerson));
	}
	
	public static Transform GetRoot()
	{
		return m_root;
	}
	
	public static Transform GetGroupTitle()
	{
		return m_group_title;
	}
	
	public static Transform GetGroupComment()
	{
		return m_group_comment;
	}
	
	public static Transform GetGroupUIMSG()
	{
		return m_group_uimsg;
	}
	
	public static GameObject GetGroupDamage()
	{
		return m_group_damage;
	}
	
	public static Transform GetGroupDropItem()
	{
		return m_group_dropitem;
	}
	
	public static UIPanel GetRootPanel()
	{
		// Cached after the first successful lookup. The Unity bool test on m_root also fails for a
		// destroyed root, in which case the cache stays null.
		if (m_root_panel != null)
		{
			return m_root_panel;
		}
		
		if (m_root)
		{
			m_root_panel = m_root.GetComponent<UIPanel>();
		}
		
		return m_root_panel;
	}
		
	public static bool AddPanel<T>(T panel) where T: IPanel
	{
		// Refuses null and any instance already registered under any key; a different instance
		// under the same type key makes Dictionary.Add throw. The key is the static type argument,
		// so AddPanel<IPanel>(x) files x under IPanel, not under its own class.
		if (panel != null && !m_panelList.ContainsValue(panel))
		{
			m_panelList.Add(typeof(T), panel);
			return true;
		}
		return false;
	}
	
	public static void RemovePanel<T>(T panel) where T: IPanel
	{
		// Removal uses the runtime type, which matches the AddPanel key only when T was the
		// panel's own class; a panel that isn't registered is ignored.
		if(m_panelList.ContainsValue(panel))
		{
			m_panelList.Remove(panel.GetType());
		}
	}
	
	public static T GetPanelExist<T>() where T : IPanel
	{
		// Returns null when nothing is registered for T and never creates a panel; the 'as' cast
		// also gives null if the entry has another type. Several callers test the result as a
		// bool.
		T panel = null;
		Type key = typeof(T);
		if (m_panelList.ContainsKey(key))
		{
			panel = m_panelList[key] as T;
		}
		return panel;
	}
	
	public static T GetPanel<T>() where T : IPanel
	{
		// The first call loads the panel, registers it and hides it with the forced flag, so every
		// later call returns that same instance.
		T panel = GetPanelExist<T>();

		if (panel == null)
		{
			panel = Create<T>();
			AddPanel<T>(panel);
			panel.SetVisible(false, true);
		}

		return panel;
	}
	
	public static T CreatePanel<T>(string path) where T: IPanel
	{
		T panel = default(T);
		// Loads the object under the root without registering it. Each call makes a new instance,
		// which is how message boxes and toasts get separate copies.
		GameObject obj = OBJ.CreateObject(path, m_root, false);
		if (obj != null)
		{
			// Parked at HidePosition so a fresh panel is out of view before its SetVisible call
			// runs.
			obj.transform.localPosition = HidePosition;
			obj.transform.localRotation	= Quaternion.identity;
			obj.transform.localScale	= Vector3.one;

			// Null when the loaded object has no T component.
			panel = obj.GetComponent<T>();
		}

		return panel;
	}
	
	private static T Create<T>() where T : IPanel
	{
		// The class name doubles as the prefab name and is searched in 14 folders in a fixed
		// order, with the first hit winning. Example: Panel_Dialog is tried at
		// UI/Panel/Panel_Dialog, then UI/Panel/Interaction/Panel_Dialog, then found in
		// UI/Panel/Dialog/. When two folders hold a prefab of the same name, the earlier folder
		// wins.
		string name = typeof(T).Name;
		
		T panel = CreatePanel<T>("UI/Panel/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Interaction/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Dialog/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Notify/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/JobChanging/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/PropertyDetail/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Dungeon/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/WonderLand/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/OgreCard/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Chat/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Family/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/FamilyDungeon/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Wedding/" + name);
		if (panel == null) panel = CreatePanel<T>("UI/Panel/Baptize/" + name);
		return panel;
	}
	
	public static T BindPanel<T>() where T : IPanel
	{
		// Gives a private, unregistered, hidden instance; GetPanel<T> will still create its own
		// shared one.
		T panel = Create<T>();
		if (panel != null)
		{
			panel.SetVisible(false, true, false);
		}

		return panel;
	}
	
	public static T SetVisiblePanel<T>(bool isVisible, bool isForced = false) where T : IPanel
	{
		// GetPanel already creates on demand, so the fallback below runs only when that creation
		// returned null. It then tries once more for a show or forced call and does not register
		// the result.
		T panel = GetPanel<T>();
		
		if (panel != null)
		{
			panel.SetVisible(isVisible, isForced);
		}
		else
		{
			if (isVisible || isForced)
			{
				panel = Create<T>();

				if (panel != null)
				{
					panel.SetVisible(isVisible, isForced);
				}
			}
		}

		return panel;
	}

	public static bool TogglePanel<T>() where T : IPanel
	{
		// Returns the visibility after toggling, read back from the panel. When no panel could be
		// made it tries a plain show and reports false.
		T panel = GetPanel<T>();
		
		if (panel != null)
		{
			bool visible = panel.IsVisible();
			panel.SetVisible(!visible);

			return panel.IsVisible();
		}

		SetVisiblePanel<T>(true);

		return false;
	}

	public static T CreateListSkill<T>(Transform group, Vector3 localPosition, UIEventListener.VoidDelegate voidDelegate = null) where T : MonoBehaviour
	{
		// Builds an item from UI/ListItem/<class name> under group at the given position. The
		// click handler replaces any existing onClick, so passing null clears it.
		T panel = default(T);

		string path = "UI/ListItem/" + typeof(T).Name;

		GameObject obj = OBJ.CreateObject(path, group, false);

		if (obj != null)
		{
			obj.transform.localPosition = localPosition;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale	= Vector3.one;

			panel = obj.GetComponent<T>();

			UIEventListener listener = UIEventListener.Get(obj);
			listener.onClick = voidDelegate;
		}

		return panel;
	}
//#######################################################################################################################//
	public static T CreateScrollViewItem<T>(Transform group, Vector3 localPosition, UIEventListener.VoidDelegate voidDelegate = null) where T : MonoBehaviour
	{
		T panel = default(T);

		// Same steps as CreateListSkill, but the prefab comes from UI/ScrollViewItem/.
		string path = "UI/ScrollViewItem/" + typeof(T).Name;

		GameObject obj = OBJ.CreateObject(path, group, false);

		if (obj != null)
		{
			obj.transform.localPosition = localPosition;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;

			panel = obj.GetComponent<T>();

			UIEventListener listener = UIEventListener.Get(obj);
			listener.onClick = voidDelegate;
		}
		return panel;
	}


	public static T CreateListItem<T>(Transform group, Vector3 localPosition = default(Vector3), UIEventListener.VoidDelegate voidDelegate = null, string specifyPath = null) where T : MonoBehaviour
	{
		T panel = default(T);

		// specifyPath is a folder prefix joined directly to the class name, so it has to end with
		// a slash: "UI/Shop/" gives "UI/Shop/<class name>".
		string path;
		if(specifyPath == null)	path = "UI/ListItem/" + typeof(T).Name;
		else path = specifyPath + typeof(T).Name;

		GameObject obj = OBJ.CreateObject(path, group, false);

		if (obj != null)
		{
			obj.transform.localPosition = localPosition;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale	= Vector3.one;

			panel = obj.GetComponent<T>();

			UIEventListener listener = UIEventListener.Get(obj);
			listener.onClick = voidDelegate;
		}

		return panel;
	}
	
	public static T CreateObjectItem<T>(Transform parent) where T : MonoBehaviour
	{
		T panel = default(T);
		
		// Placed at the parent's origin and given no click handler, unlike the list factories.
		string path = "UI/ObjectItem/" + typeof(T).Name;
		
		GameObject obj = OBJ.CreateObject(path, parent, false);
		
		if (obj != null)
		{
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			
			panel = obj.GetComponent<T>();
		}
		
		return panel;
	}
	
	//EQUIP_NAME,EQUIP_NAME1,AVATAR_NAME
	public static Dictionary<string, T> GetUIElement<T>(Transform root) where T : UIWidget
	{
		// Maps the second underscore-separated part of each widget's name to the widget, inactive
		// widgets included. Example: "Label_NAME_1" gives the key "NAME". A later widget with the
		// same key overwrites an earlier one, and names without an underscore are skipped.
		Dictionary<string, T> elements = new Dictionary<string, T>();
		
		T[] childs = root.GetComponentsInChildren<T>(true);
		
		for(int i=0; i<childs.Length; ++i)
		{
			T child = childs[i];
			string[] eachName = child.name.Split('_');
					
			if (eachName.Length < 2)
				continue;
			
			string key = eachName[1];
			
			elements[key] = childs[i];
		}
			
		return elements;
	}
//#######################################################################################################################//
		
	private static string CreatePattern(char start, char end)
	{
		// Builds a regex that matches the start char, then any run without the end char, then the
		// end char, and captures the inside. Example: ('{', '}') gives \{([^}]*)\}, which matches
		// "{DMG}".
		return @"\" + start + "([^" + end + "]*)" + @"\" + end;
	}		
	
	
	//创建技能描述
	public static string GetBuffDescription(string buff_name, int buff_lv, int width)
	{
		// Looks up the buff row by name and hands it to the Data overload, which returns an empty
		// string for a missing row.
		Data buff_data = DataListManager.inst.GetData("Buff", buff_name);
		return GetBuffDescription(buff_data, buff_lv, width);
	}
	
	public static string GetBuffDescription(int buff_id, int buff_lv, int width)
	{
		Data buff_data = DataListManager.inst.GetData("Buff", buff_id);
		return GetBuffDescription(buff_data, buff_lv, width);
	}

	public static string GetBuffDescription(Data buff_data, int buff_lv, int width)
	{
		// A missing row returns an empty description rather than throwing.
		if (buff_data == null)
		{
			return string.Empty;
		}

		string description = buff_data.GetString("description");
		
		// Placeholders are found in the text before any replacement. {LV} takes the passed level,
		// and any other key reads that integer column of the row. Example: "Heals {HEAL} for
		// {LV}s" with HEAL 50 and level 3 gives "Heals 50 for 3s".
		MatchCollection mat1 = Regex.Matches(description, CreatePattern('{', '}'));
		
		foreach(Match matchIter in mat1)
		{
			string buffString = matchIter.Value;
			string replaceStr = string.Empty;
			
			string keyStr = buffString.Substring(1, buffString.Length - 2);
			
			if (keyStr == "LV")
			{
				replaceStr = buff_lv.ToString();
			}
			else
			{
				replaceStr = buff_data.GetInt(keyStr).ToString();	
			}

			// Replace swaps every copy of the token at once, so a repeated placeholder is filled
			// on its first match and later matches leave the text unchanged.
			description = description.Replace(buffString, replaceStr);
		}
		
		//描述中的Buff[]为色彩效果，删除。

		MatchCollection mat2 = Regex.Matches(description, CreatePattern('[', ']'));
		
		// Each bracketed segment is removed along with its contents, so "Burn[ff0000] 10" becomes
		// "Burn 10".
		foreach(Match matchIter in mat2)
		{
			string buffString = matchIter.Value;
			string replaceStr = string.Empty;
			
			string keyStr = buffString.Substring(1, buffString.Length - 2);
			
			description = description.Replace(buffString, replaceStr);
		}
		
		
		// Wrapping happens only when the finished text is longer than width characters.
		if (description.Length > width)
		{
			description = WordWrap(description, width);
		}
		
		return description;
	}
	
	public static string WordWrap(string text, int width)
	{
	    // Splits the text on newlines and breaks each line longer than width, preferring the last
	    // whitespace, and drops the whitespace after each break. Example: "aaa bbb ccc" at width 5
	    // becomes "aaa\nbbb\nccc". A width below 1 returns the text unchanged.
	    int pos, next;
	    StringBuilder builder = new StringBuilder();
	
	    // Lucidity check
	    if (width < 1)
	        return text;

		// next skips past the newline just found, or is text.Length on the last line.
		for (pos = 0; pos < text.Length; pos = next)
	    {
	        // Get next newline position
	        int eol = text.IndexOf(UI._newline, pos);
	
	        if (eol == -1)
				next = eol = text.Length;
	        else
				next = eol + UI._newline.Length;
	
	        // Copy this line of text, breaking into smaller lines as needed
	        if (eol > pos)
	        {
	            // Emits chunks until the line is used up; a chunk longer than width is cut by
	            // BreakLine and followed by a newline.
	            do
	            {
	                int len = eol - pos;
	
	                if (len > width)
	                {
	                    len = BreakLine(text, pos, width);
	                    builder.Append(text, pos, len);
	                    builder.Append(UI._newline);
	                }
	                else
	                {
	                    builder.Append(text, pos, len);
	                }

					// After each chunk, whitespace at the start of the rest is skipped so that
					// wrapped lines don't begin with a space.
					pos += len;

	                // Trim whitespace following break
	                while (pos < eol && Char.IsWhiteSpace(text[pos]))
	                    pos++;
	            } while (eol > pos);

	            // Adds back the newline the source line ended with; the last line gets none unless
	            // the text ended in one.
	            if (next > eol)
	                builder.Append(UI._newline);
	        }
	        else builder.Append(UI._newline); // Empty line
	    }

	    return builder.ToString();
	}
	
	public static int BreakLine(string text, int pos, int max)
	{
	    // Find last whitespace in line
	    int i = max - 1;
	    
	    // Scans back from the last allowed character for whitespace. Example: "aaa bbb" from pos 0
	    // with max 5 finds the space at 3, steps back over it and returns 3. With no whitespace in
	    // range the line is cut hard at max, and if the only whitespace opens the segment it
	    // returns 0. WordWrap calls it only when more than max characters remain, so text[pos +
	    // max - 1] is in range.
	    while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
	        i--;

	    if (i < 0)
	        return max; // No whitespace found; break at maximum length
	
	    // Find start of whitespace
	    while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
	        i--;
	
	    // Return length of text before whitespace
	    return i + 1;
	}

	public static void ClosePopupAll()
	{
		// Hides the warp list only if it was registered, so it never creates one.
		if (m_panelList.ContainsKey(typeof(Panel_Interaction_WarpList)))
		{
			UI.SetVisiblePanel<Panel_Interaction_WarpList>(false);
		}
	}
	
	public static void LoadItemIconAtlas()
	{
		// Loads every asset under UI/Icon_Atlas/ and keys each atlas by its name; Dictionary.Add
		// throws on a repeated name, so a second call throws.
		UnityEngine.Object[] objs = Singleton<ResManager>.inst.ResLoadAll("UI/Icon_Atlas/");
		
		foreach(UnityEngine.Object obj in objs)
		{
			GameObject go = obj as GameObject;
			
			if(go != null)
			{
				UIAtlas atlas = go.GetComponent<UIAtlas>();
				
				m_atlasList.Add(atlas.name, atlas);
			}			
		}
	}
	
	public static void UpdateItemIconSprite(UISprite targetSprite, string atlasName, string spriteName)
	{
		UIAtlas atlas = null;
		// An unknown atlas name leaves the sprite unchanged.
		if(m_atlasList.TryGetValue(atlasName, out atlas))
		{
			targetSprite.atlas = atlas;
			targetSprite.spriteName = spriteName;
		}
	}
	
	public static void CloseAllPanel(bool isArena = true)
	{
		// Starts a fresh snapshot: each registered panel's visibility is recorded and the panel is
		// hidden, except Panel_Loading, which stays as it is. With isArena true,
		// Panel_PlayerInfoSimple goes to OnArenaPanelOpen instead of being recorded; with false it
		// is saved and hidden like the rest. Panel_Fade is recorded and hidden too.
		panelVisibleDic.Clear();	
		foreach (KeyValuePair<Type, IPanel> kv in m_panelList)
		{
			if (kv.Key == typeof(Panel_PlayerInfoSimple) && isArena != false)
			{
				(kv.Value as Panel_PlayerInfoSimple).OnArenaPanelOpen();
			}
			else if (kv.Key != typeof(Panel_Loading))
			{
				panelVisibleDic.Add(kv.Value, kv.Value.IsVisible());
				kv.Value.SetVisible(false, false);
			}
		}
	}
	
	public static void RemoveVisiblePanel(IPanel panel)
	{
		// Drops a panel from the snapshot so that RecoverAll leaves it alone.
		if (panelVisibleDic.ContainsKey(panel))
		{
			panelVisibleDic.Remove(panel);
		}
	}
	
	public static void RecoverAll(bool isArena = true)
	{
		// Restores the saved visibility of recorded panels, skipping Loading and Fade; a panel
		// registered after the snapshot has no entry and stays as it is. The snapshot is kept, so
		// a second call applies it again. isArena has to match the CloseAllPanel call for
		// Panel_PlayerInfoSimple to get Restore.
		foreach (KeyValuePair<Type, IPanel> kv in m_panelList)
		{
			if (kv.Key == typeof(Panel_PlayerInfoSimple) && isArena != false)
			{
				(kv.Value as Panel_PlayerInfoSimple).Restore();
			}
			else if (kv.Key != typeof(Panel_Loading) && kv.Key != typeof(Panel_Fade))
			{
				if (panelVisibleDic.ContainsKey(kv.Value))
				{
					kv.Value.SetVisible(panelVisibleDic[kv.Value], false, false);
				}
			}
		}
	}
	
	public static bool CheckIdleMode()
	{
		// Idle means no visible panel outside the eight HUD types listed; a single visible dialog
		// returns false.
		foreach (KeyValuePair<Type, IPanel> kv in m_panelList)
		{
			if (kv.Value.IsVisible() &&
				kv.Key != typeof(Panel_PlayerInfoSimple) && 
				kv.Key != typeof(Panel_Attack) && 
				kv.Key != typeof(Panel_MiniMap) && 
				kv.Key != typeof(Panel_Joystick) && 
				kv.Key != typeof(Panel_Chat) &&
				kv.Key != typeof(Panel_EquipFast) 
				&& kv.Key != typeof(Panel_NoticeBelow)
				&& kv.Key != typeof(Panel_NoticeAbove)
				)
			{
				return false;
			}
		}

		return true;
	}
	
	public static void HidePanelWithNpc()
	{
		// GetPanel creates the player HUD if needed; if its action area is showing, it is toggled
		// shut first.
		if (GetPanel<Panel_PlayerInfoSimple>().Action_IsShowTime())
		{
			GetPanel<Panel_PlayerInfoSimple>().ActionToggleClick();
		}

		foreach (KeyValuePair<Type, IPanel> kv in m_panelList)
		{
			// Hides every visible panel outside the twelve listed types. Panel_Arena and
			// Panel_RoleInfo first get their own close handlers, called with a null sender, before
			// the generic hide.
			if (kv.Value.IsVisible() &&
				kv.Key != typeof(Panel_PlayerInfoSimple) && 
				kv.Key != typeof(Panel_Attack) && 
				kv.Key != typeof(Panel_Interaction_Info) && 
				kv.Key != typeof(Panel_MiniMap) && 
				kv.Key != typeof(Panel_Joystick) && 
				kv.Key != typeof(Panel_Chat) &&
				kv.Key != typeof(Panel_EquipFast) &&
				kv.Key != typeof(Panel_GiftPack) &&
				kv.Key != typeof(Panel_DiamondLuckyDraw) &&
				kv.Key != typeof(Panel_LuckyDraw) &&
				kv.Key != typeof(Panel_NoticeAbove) &&
                kv.Key != typeof(Panel_NoticeBelow)
				)
			{
                if (kv.Key == typeof(Panel_Arena))
                {
                    GetPanel<Panel_Arena>().OnCloseBtnClick(null);
                }
                if (kv.Key == typeof(Panel_RoleInfo))
                {
                    GetPanel<Panel_RoleInfo>().OnClickClose(null);
                }

				kv.Value.SetVisible(false, false);
			}
		}
	}
	
	public static string CoinFormat(ulong coin) 
	{
		// An amount longer than five digits becomes whole ten-thousands with the label appended,
		// truncating the rest: 123456 gives "12" plus the label. Zero gives an empty string, and 1
		// to 99999 print as they are.
		if (coin.ToString().Length > 5)
		{
            return (coin / 10000).ToString() + TEXT.LABEL("TenThousand");
		}
		else if (coin == 0) return string.Empty;
		return coin.ToString();
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////////	
	public static string CoinFormat(int coin) 
	{
        //10亿 修炼页面
        if (coin.ToString().Length > 9)
        {
            // Ten-character values split into 100000000 units and the ten-thousands below them:
            // 1234567890 gives 12 and 3456, each followed by its label.
            int decimal_first = (coin / 100000000);//亿
            int decimal_second = ((coin % 100000000) / 10000);//万
            return decimal_first + TEXT.LABEL("Billion") + decimal_second + TEXT.LABEL("TenThousand");
        }
		else if (coin.ToString().Length > 5)
		{
            // Six to nine characters give whole ten-thousands, truncated, so 1234567 gives 123
            // plus the label. The length counts a minus sign, so -12345 gives -1 plus the label.
            return (coin / 10000).ToString() + TEXT.LABEL("TenThousand");
		}
		// Zero prints "0" here, unlike the ulong overload.
		return coin.ToString();
	}

	public static void HidePanel<T>() where T : IPanel
	{
		// Only an existing panel is closed; a type that was never opened is not created.
		if (GetPanelExist<T>())
		{
			T panel = GetPanel<T>();
			panel.CloseAll();
		}
	}
	
	public static bool IsPanelVisible<T>() where T : IPanel
	{
		// Never creates the panel; an unregistered panel counts as hidden.
		if (!GetPanelExist<T>())
			return false;
		
		T panel = GetPanel<T>();
		if (panel.IsVisible())
			return true;
		return false;
	}

	public static void PayBoxCallBack(bool isYes)
	{
		// Yes opens the VIP panel in its Normal state, and No runs the pending OnPayFinish. The
		// callback is cleared either way, so it runs at most once and is dropped on Yes.
		if (isYes)
		{
			Panel_VIP vipPanel = GetPanel<Panel_VIP>();
			vipPanel.Init(Panel_VIP.State.Normal);
			vipPanel.SetVisible(true, false);
		}
		else
		{
			if (OnPayFinish != null)
				OnPayFinish();
		}
		OnPayFinish = null;
	}

	// Effect	
	public static GameObject AddEffect(Transform t, string effectName, string layer = "")
	{
		// The effect needs a row in the UIEffect table; its path column is loaded from under
		// Effect/ and parented to t. A missing row or a failed load logs an error and returns
		// null.
		Data data = DataListManager.inst.GetData("UIEffect", effectName);
		if (data == null)
		{
			Debug.LogError(string.Format("ui effectName [{0}] not find. ", effectName));
			return null;
		}

		GameObject obj = OBJ.CreateObject("Effect/" + data.GetString("path"), t, true);
		if (obj == null)
		{
			Debug.LogError("Add UI effect is null. Effect/" + data.GetString("path"));
			return null;
		}
		// The object and its active children move to the given layer, or to UI when none is given.
		// If the root is already on that layer, the children are left as they are.
		if(layer != string.Empty)
		{
			int uiLayer = LayerMask.NameToLayer(layer);
			if(obj.layer != uiLayer)
			{
				obj.layer = uiLayer;
				foreach(Transform child in obj.GetComponentsInChildren<Transform>())
				{
					child.gameObject.layer = uiLayer;
				}
			}
		}
		else
		{
			int uiLayer = LayerMask.NameToLayer("UI");
			if(obj.layer != uiLayer)
			{
				obj.layer = uiLayer;
				foreach(Transform child in obj.GetComponentsInChildren<Transform>())
				{
					child.gameObject.layer = uiLayer;
				}
			}
		}
		
		// A positive life schedules destruction after that many seconds; zero or less leaves the
		// effect's lifetime to the caller.
		float life = data.GetFloat("life");
		if (life > 0.0f)
		{
			GameObject.Destroy(obj, life);
		}

		return obj;
	}

	public static GameObject AddEffect(Transform t, string effectName, Vector3 pos)
	{
		// Uses the default UI layer, then places the effect at pos relative to t.
		GameObject eff = AddEffect(t, effectName);
		if (eff != null)
		{
			eff.transform.localPosition = pos;
		}
		return eff;
	}
	
	public static void PushPanel(IPanel panel)
	{
		if (panel != null)
		{
			// A GameConfig row EnableUIPanelStack whose default is "false" turns the stack off; a
			// missing row leaves it on.
			Data data = DataListManager.inst.GetData("GameConfig", "EnableUIPanelStack");
			if(data != null)
			{
				string enableStr = data.GetString("default");
				if(enableStr == "false")
					return;
			}
			
			// A panel whose object name has a row in SkipPushUIStack is never stacked; nothing
			// stops the same panel being pushed twice.
			Data skipData = DataListManager.inst.GetData("SkipPushUIStack", panel.transform.name);
			if(skipData == null)
			{
				openUIStack.Push(panel);
			}
		}
	}
	
	public static void PopPanel(IPanel panel)
	{
	}
	
	public static void CloseCurOpenPanel()
	{
		// Pops until one visible panel has been hidden, discarding hidden or null entries along
		// the way. The resources panel is hidden but doesn't end the loop, so the panel below it
		// closes too. Example: top to bottom [resources, bag, shop], all visible, hides resources
		// and bag and leaves shop.
		while(openUIStack.Count > 0)
		{
			IPanel curPanel = openUIStack.Pop();
			if(curPanel != null && curPanel.IsVisible())
			{
				curPanel.SetVisible(false, false, true);
				if(curPanel.transform.name != "Panel_Resources(Clone)")//skip resource panel
					break;
			}
		}
	}
	
	public static void ClearPanelStack()
	{
		openUIStack.Clear();
	}
    //弹出对话面板
    public static void Dialog(string key)
	{
        // The key "None" means no dialog; any other key shows the shared Panel_Dialog and binds
        // the key to it.
        if (key != "None")
        {
            Panel_Dialog dialog = UI.SetVisiblePanel<Panel_Dialog>(true);
            if (dialog != null)
            {
                dialog.BindDialog(key);
            }
        }
	}
	
	//检查金币是否足够	
    public static bool CheckMoneyEnough(int needGold, bool isMsgBox = true)
    {
        // Returns true when the player is short: needing 500 gold while holding 300 gives true.
        // With isMsgBox set, a yes/no prompt offers the coin shop through MsgBoxCallback.
        bool bCheck = false;
        if (needGold > PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD])
        {
			if(isMsgBox)
			{
				SOUND.PlaySound(SOUND_PATH.BtnClick6);
				MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
			}
			bCheck = true;
		}
        return bCheck;
    }
	
	public static void MsgBoxCallback(bool isYes)
    {
		if(isYes)
		{
			SOUND.PlaySound(SOUND_PATH.BtnClick6);

			// Reuses the registered Panel_BuyCoin, initialises it again and places it at the
			// root's centre with z -400.
			Panel_BuyCoin buyCoin = UI.GetPanel<Panel_BuyCoin>();
			buyCoin.Init();
			buyCoin.SetVisible(true, false);
			buyCoin.transform.localPosition = Vector3.forward * -400f;
		}
    }

    public static bool CheckDiamondEnough(int need, bool isMsgBox = true)
    {
        bool bCheck = false;
        // Same shortfall test for diamonds; the prompt's answer goes to PayBoxCallBack, which
        // opens the VIP panel on Yes.
        if (need > PLAYER.CurrentActorInfo.currencies[CurrenciesType.Diamond])
        {
			if(isMsgBox)
			{
				SOUND.PlaySound(SOUND_PATH.BtnClick6);
                UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_YES", "MESSAGE_NO", new MessageCallback_YesNo(UI.PayBoxCallBack));
			}
			bCheck = true;
		}
		
        return bCheck;
	}
//#############################################################################################################################################//	
	public static bool IsFadeEnd
	{
		// True when the fade has finished or when the fade panel's root object is inactive.
		get
		{
			return m_panel_fade.isFadeEnd || !m_panel_fade.transform.root.gameObject.activeSelf;
		}
	}
	
	public static void FadeIn()
	{
		// FadeIn hides the fade panel and FadeOut shows it. The first call of either one caches
		// the panel and moves it off HidePosition to the centre.
		if (m_panel_fade == null)
		{
			InitFadePanel();
		}
		
		SetVisiblePanel<Panel_Fade>(false);
	}
	
	public static void FadeOut()
	{
		if (m_panel_fade == null)
		{
			InitFadePanel();
		}
		
		SetVisiblePanel<Panel_Fade>(true);
	}
	
	private static void InitFadePanel()
	{
		// The fade panel survives OnEndScene by name and is registered again there, so this cached
		// reference stays valid across scenes.
		m_panel_fade = GetPanel<Panel_Fade>();
		m_panel_fade.transform.localPosition = Vector3.zero;
	}
//#############################################################################################################################################//	
	private static IPanel m_panel_wait = null;
	/// <summary>
	/// The current wait panel and the callback to run when the wait ends; both Wait overloads
	/// replace the previous panel.
	/// </summary>
	private static MessageCallback m_callback_wait = null;
	
	public static void Wait(string message)
	{
		// A previous wait panel is destroyed outright, not hidden.
		if (m_panel_wait != null)
		{
			GameObject.Destroy(m_panel_wait.gameObject);
			m_panel_wait = null;
		}
		
		string msgStr = TEXT.MESSAGE(message);
		// When TEXT.MESSAGE returns an empty string the argument itself is shown, so callers may
		// pass either a key or literal text; every message helper below does the same.
		if (msgStr == string.Empty)
		{
			msgStr = message;
		}

		Panel_MessageBox msgPanel = UI.CreatePanel<Panel_MessageBox>("UI/Panel/" + typeof(Panel_MessageBox).Name);
		msgPanel.SetVisible(true, false);
		msgPanel.SetMessage(MESSAGETYPE.WAIT, msgStr);
		// This message-box wait has no timer and no callback; ReleaseWait hides it.
		m_panel_wait = msgPanel;
	}
	
	public static void Wait(bool autoRelease = true, MessageCallback callback = null)
	{
		if (m_panel_wait != null)
		{
			GameObject.Destroy(m_panel_wait.gameObject);
			m_panel_wait = null;
		}

		if (m_callback_wait != null)
		{
			// A callback still pending from an earlier wait runs before it is replaced, so each
			// callback fires once.
			m_callback_wait();
		}

		m_callback_wait = callback;
		
		m_panel_wait = UI.CreatePanel<Panel_Wait>("UI/Panel/" + typeof(Panel_Wait).Name);
		m_panel_wait.SetVisible(true, false);
		// Only z changes, to -500, keeping the position CreatePanel gave.
		m_panel_wait.transform.localPosition 
			= new Vector3(m_panel_wait.transform.localPosition.x
			, m_panel_wait.transform.localPosition.y, -500f);

		if (autoRelease)
		{
			// Each auto-release call starts its own 5-second coroutine on GameManager. Later calls
			// don't cancel it, so when it fires it releases whichever wait is current at that
			// moment.
			Singleton<GameManager>.inst.StartCoroutine(ReleaseWait_ForOver());
		}
	}
	
	private static IEnumerator ReleaseWait_ForOver()
	{
		yield return new WaitForSeconds(5f);
		
		ReleaseWait();
	}
	
	public static void ReleaseWait()
	{
		// The wait panel is hidden rather than destroyed and then forgotten; the callback is
		// cleared after it runs so it can't fire twice.
		if (m_panel_wait != null)
			m_panel_wait.SetVisible(false, false);
		m_panel_wait = null;
		
		if (m_callback_wait != null)
		{
			m_callback_wait();
			m_callback_wait = null;
		}
	}
	
	public static void TradeCompleteBox(string type, int depth = 100, Color c = default(Color), string iconname = null, string soundpath = null)
	{
        if (soundpath != null)
        {
            SOUND.PlaySound(soundpath);
        }

        // Each toast is a new, unregistered instance. The fifth ShowToast argument, where
        // FloatingBox passes its width, is fixed at 220 here.
        Panel_DungeonToast msg = UI.CreatePanel<Panel_DungeonToast>(
            "UI/Panel/Dungeon/" + typeof(Panel_DungeonToast).Name);

        msg.ShowToast(type, 0.8f, 0.2f, 0.3f, 220, c, iconname);
        msg.SetVisible(true, false);
        msg.SetDepth(depth);

        // Placed at the root's centre with z -400, then its Animator, if it has one, is switched
        // on.
        msg.transform.localPosition = Vector3.forward * -400f;

        Animator ani = msg.GetComponent<Animator>();
        if (ani != null)
        {
            ani.enabled = true;
        }
	}
    
	public static void PVPFloating(string Message, int depth = 100, Color c = default(Color), int width = 400, string layerName = "UI")
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick2);
		
		Panel_UIFloating msg = UI.CreatePanel<Panel_UIFloating>(
			"UI/Panel/Dungeon/" + typeof(Panel_UIFloating).Name);
		// Any layer other than UI is applied to the whole hierarchy; unlike FloatingBox, no z
		// offset is set.
		if(layerName != "UI")
		{
			ZooUtil.ChangeLayersRecursively(msg.transform, LayerMask.NameToLayer(layerName));
		}
		msg.ShowToast(Message, 3f, 0.3f, 2f, width, c, null);		
		msg.SetVisible(true, false);
		msg.SetDepth(depth);
	}

    public static void FloatingBox(string Message, int depth = 100, Color c = default(Color), float width = 400, string backColor = "UI", string soundPath = "Sound/system/button_click_2")
    {
        SOUND.PlaySound(soundPath);

        Panel_DungeonToast msg = UI.CreatePanel<Panel_DungeonToast>(
            "UI/Panel/Dungeon/" + typeof(Panel_DungeonToast).Name);
        // backColor is used as a layer name and moves the toast off the UI layer when it differs.
        if (backColor != "UI")
        {
            ZooUtil.ChangeLayersRecursively(msg.transform, LayerMask.NameToLayer(backColor));
        }
        // A fractional width is truncated by the int cast.
        msg.ShowToast(Message, 1.2f, 0.3f, 0.2f, (int)width, c, null);
        msg.SetVisible(true, false);
        msg.SetDepth(depth);

        msg.transform.localPosition = Vector3.forward * -400f;

        Animator ani = msg.GetComponent<Animator>();
        if (ani != null)
        {
            ani.enabled = true;
        }
    }


    public static void RewardToast(string message, int depth, int cnt, string soundpath = null, float start_delay = 0.5f, int width = 400)
    {
        Panel_DungeonToast msg = UI.CreatePanel<Panel_DungeonToast>(
            "UI/Panel/Dungeon/" + typeof(Panel_DungeonToast).Name);

        // cnt staggers a batch: the first argument becomes cnt*0.97 and depth rises by cnt, so
        // with cnt 2 the toast gets 1.94 and depth+2 and draws over earlier ones.
        msg.StartCoroutine(msg.RewardToast_delay(cnt * 0.97f, message, depth + cnt, soundpath,start_delay, width));
    }

	public static IPanel MessageBox(string message, MessageCallback callback = null)
	{
		string msgStr = TEXT.MESSAGE(message);
		if (msgStr == string.Empty)
		{
			msgStr = message;
		}

		// A new box on every call; the callback is bound after the text is set.
		Panel_MessageBox msgPanel = CreatePanel<Panel_MessageBox>("UI/Panel/" + typeof(Panel_MessageBox).Name);
		msgPanel.SetVisible(true, false);
		msgPanel.SetMessage(MESSAGETYPE.INFO, msgStr);
		msgPanel.BindCallback(callback);

		return msgPanel;
	}

	public static GameObject MessageBox_YesNo(string message, MessageCallback_YesNo callback = null, string layerName = "UI")
	{
		string msgStr = TEXT.MESSAGE(message);
		if (msgStr == string.Empty)
		{
			msgStr = message;
		}

		Panel_MessageBox msgPanel = CreatePanel<Panel_MessageBox>("UI/Panel/" + typeof(Panel_MessageBox).Name);
		if(layerName != "UI")
		{
			ZooUtil.ChangeLayersRecursively(msgPanel.transform, LayerMask.NameToLayer(layerName));
		}
		msgPanel.SetVisible(true, false);
		msgPanel.SetMessage(MESSAGETYPE.YESNO, msgStr);
        msgPanel.BindCallback(callback);
        // Moved to (0,0,-200), replacing the hidden position.
        msgPanel.transform.localPosition = -Vector3.forward * 200;

        return msgPanel.gameObject;
	}

    public static GameObject MessageBox_YesNoCheckBox(string message, string checkboxMsg, MessageCallback_YesNoCheckbox callback = null, string layerName = "UI")
    {
       string msgStr = TEXT.MESSAGE(message);
        if (msgStr == string.Empty)
        {
            msgStr = message;
        }

        // Same flow as MessageBox_YesNo, with the checkbox panel type and a checkbox label.
        Panel_MessageBoxCheckBox msgPanel = CreatePanel<Panel_MessageBoxCheckBox>("UI/Panel/" + typeof(Panel_MessageBoxCheckBox).Name);
        if (layerName != "UI")
        {
            ZooUtil.ChangeLayersRecursively(msgPanel.transform, LayerMask.NameToLayer(layerName));
        }
        msgPanel.SetVisible(true, false);
        msgPanel.SetMessage(MESSAGETYPE.YESNO, msgStr);
        msgPanel.SetCheckboxText(checkboxMsg);
        msgPanel.BindCallback(callback);
        msgPanel.transform.localPosition = -Vector3.forward * 200;

        return msgPanel.gameObject;
    }
    public static IPanel MessageBox_YesNo(string message, MessageCallback_YesNoParam callback, int param = 0, string layerName = "UI")
    {
        string msgStr = TEXT.MESSAGE(message);
        if (msgStr == string.Empty)
        {
            msgStr = message;
        }

        Panel_MessageBox msgPanel = CreatePanel<Panel_MessageBox>("UI/Panel/" + typeof(Panel_MessageBox).Name);
        if (layerName != "UI")
        {
            ZooUtil.ChangeLayersRecursively(msgPanel.transform, LayerMask.NameToLayer(layerName));
        }
        msgPanel.SetVisible(true, false);
        msgPanel.SetMessage(MESSAGETYPE.YESNO, msgStr);
        // param is handed to the box together with the callback.
        msgPanel.BindCallback(callback, param);
        msgPanel.transform.localPosition = -Vector3.forward * 200;

        return msgPanel;
    }
    public static void MessageBox_YesNo(string message, string yesKey, string noKey, MessageCallback_YesNo callback = null, string SoundPath = null)
	{
		string msgStr = TEXT.MESSAGE(message);
		if (msgStr == string.Empty)
		{
			msgStr = message;
		}
		
		if (SoundPath != null)
		{
			SOUND.PlaySound(SoundPath);
		}

		// This overload sets custom button text keys before the message and sets no z offset.
		Panel_MessageBox msgPanel = CreatePanel<Panel_MessageBox>("UI/Panel/" + typeof(Panel_MessageBox).Name);
		msgPanel.SetVisible(true, false);
		
		msgPanel.SetYesNoMsgKey(yesKey, noKey);
		
		msgPanel.SetMessage(MESSAGETYPE.YESNO, msgStr);
		msgPanel.BindCallback(callback);
	}
	
	//재화 구매 비용 알림 팝업
	public static void MessageBoxInfo(MESSAGE_BUYTYPE buy, MESSAGE_TARGETTYPE target, int costVal, int targetVal, int restTimeVal, MessageCallback_YesNo callback = null, string SoundPath = null)
	{
		if (SoundPath != null)
		{
			SOUND.PlaySound(SoundPath);
		}
		
		// No text lookup happens here; the panel builds its text from the purchase type, the
		// target and the three values.
		Panel_MessageBoxInfo msgPanel = CreatePanel<Panel_MessageBoxInfo>("UI/Panel/" + typeof(Panel_MessageBoxInfo).Name);
		msgPanel.SetVisible(true, false);

		msgPanel.SetMessage(buy, target, costVal, targetVal, restTimeVal);
		msgPanel.BindCallback(callback);
		
	}

	public static IPanel MessageBoxInfo1(string message, string yesKey, string noKey, bool isUseTog, string layerName = "UI" ,MessageCallback_YesNo callback = null, MessageCallback_Toggle callbackTog = null)
	{
		string msgStr = TEXT.MESSAGE(message);
		if (msgStr == string.Empty)
		{
			msgStr = message;
		}
		
		Panel_MessageBoxInfo1 msgPanel = CreatePanel<Panel_MessageBoxInfo1>("UI/Panel/" + typeof(Panel_MessageBoxInfo1).Name);
		if(layerName != "UI")
		{
			ZooUtil.ChangeLayersRecursively(msgPanel.transform, LayerMask.NameToLayer(layerName));
		}
		msgPanel.SetVisible(true, false);
		
		msgPanel.SetYesNoMsgKey(yesKey, noKey);
		
		msgPanel.SetMessage(msgStr, isUseTog);
		msgPanel.BindCallback(callback);
		// Both callbacks go through BindCallback overloads, one for the buttons and one for the
		// toggle.
		msgPanel.BindCallback(callbackTog);
		
		return msgPanel;
	}	
	
	public static void MessageLine(string message, bool useFadeIn = false)
	{
		string str = TEXT.MESSAGE(message);
		if (str == string.Empty)
		{
			str = message;
		}
		
		// Shown only when the player HUD already exists; otherwise the message is dropped.
		Panel_PlayerInfoSimple player = GetPanelExist<Panel_PlayerInfoSimple>();
		if(player != null)
			player.ShowMessage(str, useFadeIn);
	}

    //발송 보상 .
    public static void MessageLine_Reward(string message,float delaytime, string soundpath = null,string ico = null)
    {
        string str = TEXT.MESSAGE(message);
        if (str == string.Empty)
        {
            str = message;
        }

        // Also needs the HUD to be visible; the 0.4 argument is fixed.
        Panel_PlayerInfoSimple player = GetPanelExist<Panel_PlayerInfoSimple>();
        if (player != null && player.IsVisible())
        player.ShowMessage_Delay(delaytime,str, 0.4f,soundpath,ico);
    }

	public static void MessageLine<T>(string message, bool useFadeIn = false) where T:IPanel
	{
		string str = TEXT.MESSAGE(message);
		if (str == string.Empty)
		{
			str = message;
		}
		
		// Same lookup for any panel type; a missing panel drops the message.
		T panel = GetPanelExist<T>();
		if(panel != null)
			panel.ShowMessage(str, useFadeIn);
	}	
//#########################################################################################################	
	//强制刷新消息
	//待命界面或通过了初始化时执行的消息都被堆积
	//战斗等界面后执行这些无法发送的消息。
	public static Queue<DelayReflushUIMsg> DelayReflushQue = new Queue<DelayReflushUIMsg>();
	/// <summary>
	/// Holds messages whose handler wasn't ready during Process. They move back to DelayReflushQue
	/// at the end of Process, so a message retries once per Process call, never within the same
	/// drain.
	/// </summary>
	public static Queue<DelayReflushUIMsg> DelayReflushQueBck = new Queue<DelayReflushUIMsg>();
	
	
	/// <summary>
	/// Values are explicit so each kind keeps its number; Process has a case for every one, and
	/// QUICKEQUIP does nothing.
	/// </summary>
	public enum DelayType
	{
	    EMAIL = 0,
	    QUICKEQUIP = 1,
	    UPDATE_SKILLLOCK = 2,
        UPDATE_QUEST = 3,
        UPDATE_EXP = 4,
        UPDATE_TARGETHUD = 5,
        UPDATE_POWER = 6,
        UPDATE_CHATTER = 7,
        NOTIFY_SIGN = 8,
        OFFLINE_EXP = 9,
        CHECK_PET_DIE = 10,
        CHECK_TEAMINFO = 11,
        CHECK_FAMILY = 12,
        CHECK_VIP = 13,
        NOTIFY_SDK_NAME = 14,
        NOTIFY_SDK_CREATE = 15,
        UPDATE_CREATETEAM = 16,
        CHECK_STRONGEREQUIP = 17,
        CHECK_DISCOUNT = 18,
        UPDATE_TEAM_CHANNEL = 19,
        UPDATE_FAMILY_CHANNEL = 20,
        UPDATE_CAMP_CHANNEL = 21,
	}

	public class DelayReflushUIMsg
	{
		public DelayType Type;
		/// <summary>
		/// Carries the data some kinds need: Process casts it to a packet for UPDATE_QUEST,
		/// UPDATE_POWER and UPDATE_CREATETEAM and to a string for OFFLINE_EXP, so a wrong type
		/// throws InvalidCastException.
		/// </summary>
		public object Param;
		public DelayReflushUIMsg(DelayType type, object param = null)
		{
			Type = type;
			Param = param;
		}
	}
	
	public static void Process()
	{
		// Drains the main queue in order. Handlers that find the game not ready push to the backup
		// queue instead of this one, which would otherwise keep this loop running forever.
		while (DelayReflushQue.Count > 0)
		{
			var curType = DelayReflushQue.Dequeue();
			switch (curType.Type)
			{
			case DelayType.EMAIL:
				ReflushEmail();
				break;
			case DelayType.QUICKEQUIP:
				break;
			case DelayType.UPDATE_SKILLLOCK:
				PLAYER.UpdateBasicSkillLockStatus(PLAYER.CurrentActorInfo.level);
				break;
			case DelayType.UPDATE_QUEST:
				ReflushQuest((PKS_ZC_QUEST)curType.Param);
				break;
            case DelayType.UPDATE_EXP:
                ReflushExp();
                break;
            case DelayType.UPDATE_TARGETHUD:
                ReflushTargetHud();
                break;
            case DelayType.UPDATE_POWER:
                ReflushPower((PKS_ZC_POWER)curType.Param);
                break;
            case DelayType.UPDATE_CHATTER:
                UpdateChatterList();
                break;
            case DelayType.NOTIFY_SIGN:
                NotifySignWelfare();
                break;
            case DelayType.OFFLINE_EXP:
                NotifyOfflineExp(curType.Param);
                break;
            case DelayType.CHECK_PET_DIE:
                CheckPetDie();
                break;
            case DelayType.CHECK_TEAMINFO:
                CheckTeamInfo();
                break;
            case DelayType.CHECK_FAMILY:
                CheckFamily();
                break;
            case DelayType.CHECK_VIP:
                CheckVIP();
                break;
            case DelayType.NOTIFY_SDK_CREATE:
                NotifySDKCreate();
                break;
            case DelayType.UPDATE_CREATETEAM:
                UpdateCreateTeam((PKS_ZC_CREATE_TEAM)curType.Param);
                break;
            case DelayType.NOTIFY_SDK_NAME:
                NotifySDKName();
                break;
            case DelayType.CHECK_STRONGEREQUIP:
                CheckStrongEquip();
                break;
            case DelayType.CHECK_DISCOUNT:
                CheckDiscount();
                break;
            case DelayType.UPDATE_CAMP_CHANNEL:
                UpdateCampChannel();
                break;
            case DelayType.UPDATE_TEAM_CHANNEL:
                UpdateTeamChannel();
                break;
            case DelayType.UPDATE_FAMILY_CHANNEL:
                UpdateFamilyChannel();
                break;
			}
		}

		DelayReflushQue.Clear();

		// Deferred items rejoin the main queue for the next Process. Example: CHECK_VIP while the
		// HUD is hidden goes to the backup, back to the main queue, and runs on a later Process
		// once the HUD shows.
		while (DelayReflushQueBck.Count > 0)
		{
			var curType = DelayReflushQueBck.Dequeue();
			DelayReflushQue.Enqueue(curType);
		}

		DelayReflushQueBck.Clear();
	}

    private static void UpdateTeamChannel()
    {
        // Channel updates wait for PLAYER.AllLoginDone rather than for an actor; the three channel
        // handlers differ only in chat type.
        if (PLAYER.AllLoginDone)
        {
            PLAYER.LogChatSystem(DEF_CHAT.Type.Team);
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.UPDATE_TEAM_CHANNEL);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void UpdateFamilyChannel()
    {
        if (PLAYER.AllLoginDone)
        {
            PLAYER.LogChatSystem(DEF_CHAT.Type.Family);
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.UPDATE_FAMILY_CHANNEL);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void UpdateCampChannel()
    {
        if (PLAYER.AllLoginDone)
        {
            PLAYER.LogChatSystem(DEF_CHAT.Type.Camp);
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.UPDATE_CAMP_CHANNEL);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckDiscount()
    {
        // The handlers below retry while there is no current actor; this one then runs the
        // discount check on the HUD's function part, creating the HUD if needed.
        if (PLAYER.CurrentActor != null)
        {
            GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_DISCOUNT);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckStrongEquip()
	{
        if (PLAYER.CurrentActor != null)
        {
            // Refreshes the stronger-manager conditions at the actor's level, then its equip and
            // pet data, then the HUD's honor battle entry.
            StrongerManager.Inst.UpdateAllCondition(PLAYER.CurrentActor.Level);
            StrongerManager.Inst.UpdateEquipInfo();
            StrongerManager.Inst.UpdatePetInfo();
            GetPanel<Panel_PlayerInfoSimple>().action.InitHonorBattle();
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_STRONGEREQUIP);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void UpdateCreateTeam(PKS_ZC_CREATE_TEAM param)
    {
        if (PLAYER.CurrentActor != null)
        {
            TeamManager.OnCreateTeam(param);
            ChatManager.Inst.UpdateTeamChannel();
        }
        else
        {
            // The packet is carried over so the retry gets the same team data.
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.UPDATE_CREATETEAM);
            getMessage.Param = param;
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void NotifySDKName()
    {
        if (PLAYER.CurrentActor != null)
        {
            // Reports to the SDK with first argument "1" and also sends login ad tracking;
            // NotifySDKCreate sends "2" without the tracking call.
            Singleton<SDKUtil>.inst.SubmitGameInfo("1", PLAYER.CurrentActorInfo.uid,
                PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.GameServerID,
                PLAYER.GameServerName, Singleton<RefreshTimer>.inst.GetUnixTimeStampSeconds(PLAYER.createPlayerTime),
                "-1", PLAYER.CurrentActor.VipLevel, string.Empty, 0f);

            Singleton<SDKUtil>.inst.AdTrackingOnLogin(PLAYER.CurrentActorInfo.uid, PLAYER.GameServerID,
                PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level);
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.NOTIFY_SDK_NAME);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void NotifySDKCreate()
    {
        if (PLAYER.CurrentActor != null)
        {
            Singleton<SDKUtil>.inst.SubmitGameInfo("2", PLAYER.CurrentActorInfo.uid,
                PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.GameServerID,
                PLAYER.GameServerName, Singleton<RefreshTimer>.inst.GetUnixTimeStampSeconds(PLAYER.createPlayerTime),
                "-1", PLAYER.CurrentActor.VipLevel, string.Empty, 0f);
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.NOTIFY_SDK_CREATE);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckFamily()
    {
        // Family, VIP and team checks also need the HUD visible and retry otherwise.
        if (PLAYER.CurrentActor != null && UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            GetPanel<Panel_PlayerInfoSimple>().LeaveDungeon.Init();
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_FAMILY);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckVIP()
    {
        if (PLAYER.CurrentActor != null && UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            GetPanel<Panel_PlayerInfoSimple>().Invalidate_PlayerHud();
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_VIP);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckTeamInfo()
    {
        if (PLAYER.CurrentActor != null && UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            // Outside dungeon mode None nothing happens, and the check is not retried.
            if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.None)
            {
                if (TeamManager.IsPublished)
                {
                    GetPanel<Panel_PlayerInfoSimple>().ShowTeamDungeon(true);
                }
                else
                {
                    GetPanel<Panel_PlayerInfoSimple>().ShowTeamDungeon(false);
                }
            }
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_TEAMINFO);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void CheckPetDie()
    {
        if (PLAYER.CurrentActor != null)
        {
            // With an actor present but the HUD hidden, the check is dropped, not retried.
            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
            {
                GetPanel<Panel_PlayerInfoSimple>().Check_PetDie();
            }
        }
        else
        {
            DelayReflushUIMsg getMessage = new DelayReflushUIMsg(DelayType.CHECK_PET_DIE);
            DelayReflushQueBck.Enqueue(getMessage);
        }
    }

    private static void UpdateChatterList()
    {

    }
    private static void ReflushEmail()
    {
        // Doesn't wait for readiness: GetPanel creates the HUD if needed, and the email flag is
        // set before the red dots refresh so they see it.
        var getUIPanel = GetPanel<Panel_PlayerInfoSimple>();
        EmailManager.isHaveRedPoint = true;
        getUIPanel.Function_RedDot();
        getUIPanel.Invalidate_Email();
    }

	private static void ReflushQuickEquip()
	{
		PLAYER.CheckFastList(PLAYER.QuickEquipMode.OnLine);
	}

	private static void ReflushQuest(PKS_ZC_QUEST msg)
	{
		QuestManager.UpdateQuest(msg);
	}

    private static void ReflushExp()
    {
        PLAYER.BindExp();
        // Experience is bound first; the HUD refresh runs only when there is a current actor.
        if (PLAYER.CurrentActor)
        {
            GetPanel<Panel_PlayerInfoSimple>().Invalidate_Function();
        }
    }

    private static void ReflushTargetHud()
    {
        PLAYER.ReflushTargetHud();
    }

    private static void ReflushPower(PKS_ZC_POWER msg)
    {
        PLAYER.UpdateBattlePower(msg);
    }

    private static void NotifySignWelfare()
    {
        PLAYER.OnNotifySignWelfare();
    }

	
	private static void NotifyOfflineExp(object param)
	{
		// Param is a colon-separated string of three integers: "150:3600:0" gives expRate 150,
		// curTime 3600 and exceedTime 0. Fewer parts throw IndexOutOfRangeException, and a
		// non-number throws FormatException.
		string str = (string)param;
		string[] splitStr = str.Split(':');
		int expRate = int.Parse(splitStr[0]);
		int curTime = int.Parse(splitStr[1]);
        int exceedTime = int.Parse(splitStr[2]);
		PLAYER.OnOfflineExp(expRate, curTime, exceedTime);
	}
//#############################################################################################################	
}
