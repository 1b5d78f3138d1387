  /*
   * Static helpers for the game client: a lazily loaded bad-word check, squared-distance range and
   * distance math, recursive layer changes, and builders for character, monster and pet preview
   * models. Each builder loads or creates an Actor, fills an Actor_Info, tunes renderer materials,
   * parents the object under the given root with zeroed local position and rotation, and moves it
   * onto the UI layer. The bad-word list and the Java class used by the battery queries are cached
   * in static fields on first use and shared by later calls.
   */
  using System;
using Share;
using System.Text;
using UnityEngine;
using DataProperty;
 
 
 
 
using System.Linq;

 
 

//=============================
// 字串過濾功能
//=============================
 
public class ZooUtil
{
	//常見不雅詞彙
	static string[] commonBadWords;
 
 
 
 
 
 
 
 

#region StringName편집

	internal static bool DataNullCheck( object data, string chkString, bool stop = true )
	{
		return true;
	}
	
	/// <summary>
	/// 검색한 텍스트가 안좋은 단어가 포함되어 있는지 검사하여 리턴해준다.
	/// </summary>
	/// <param name="word">Word.</param>
	public static bool CheckWord(string word)
	{
		// The list is loaded once and split on '、'; later calls reuse the cached array.
		if (commonBadWords == null)
		{
			TextAsset asset =  Singleton<ResManager>.inst.ResLoad("XML/Client/WordCheck", typeof(TextAsset)) as TextAsset;
			commonBadWords = asset.text.Split('、');
		}
		foreach (string myWord in commonBadWords)
		{
			// Both sides are lowercased, so matching ignores case and finds words inside longer
			// text: the entry "abc" matches "xABCy". A null word throws here.
			if (word.ToLower().Contains(myWord.ToLower()))
			{
				return true;
			}
		}
		return false;
	}
#endregion

	//printf
	internal static void DebugLog( string format, params object[] args )
	{
	}

	//＝＝ 射程距離判定 ＝＝
	internal static bool IsInRange(Vector3 myPos, Vector3 targetPos, float range)
	{
		// Compares squared lengths, which avoids a square root.
		float dis = (targetPos - myPos).sqrMagnitude;
		// The range is scaled by 0.1 before squaring: a range of 50 becomes 5 with threshold 25,
		// so a target 4 units away (16) is in range. The test is strict, so a target at exactly
		// the scaled range is out.
		range = range * 0.1f;
		if (range * range > dis)
		{
			return true;
		}
		return false;
	}
	
	//＝＝ 射程距離判定 ＝＝
	public static bool IsInRange(Util.Vec2 org, Util.Vec2 target, float range)
	{
		float dis = (org.x - target.x) * (org.x - target.x) + (org.y - target.y) * (org.y - target.y);
		// Unlike the Vector3 overload, the range is not scaled. With range 3, a squared distance
		// of 9 is not in range.
		if ((float)Math.Pow(range, 2) > dis)
		{
			return true;
		}
		return false;
	}

	//점간의 거리를 구한다.
	public static float GetDistancePower(Util.Vec2 pos1,Util.Vec2 pos2)
	{
		// Returns the squared distance: (0,0) to (3,4) gives 25.
		float dis = (pos1.x - pos2.x) * (pos1.x - pos2.x) + (pos1.y - pos2.y) * (pos1.y - pos2.y);
	 
		return dis;
	}
	public static float GetDistance(Util.Vec2 pos1,Util.Vec2 pos2)
	{
		float dis = (pos1.x - pos2.x) * (pos1.x - pos2.x) + (pos1.y - pos2.y) * (pos1.y - pos2.y);
		// Same sum as GetDistancePower, then the square root: (0,0) to (3,4) gives 5.
		return (Single)Math.Sqrt(dis);
	}

	public static void ChangeLayersRecursively(Transform trans, string name)
	{
		// Depth-first: the parent is set before its children. The name is resolved again at every
		// node.
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach(Transform child in trans)
		{
			ChangeLayersRecursively(child, name);
		}
	}

	public static void ChangeLayersRecursively(Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		foreach(Transform child in trans)
		{
			ChangeLayersRecursively(child, layer);
		}
	}
	
	/// <summary>
	/// infoId must hold at least 10 entries, read in the fixed order hair, hair colour, eye, left
	/// weapon, right weapon, head top, head middle, head bottom, mount, root.
	/// </summary>
	public static GameObject MakePreviewCharacter(string type, int[] infoId, Transform root, bool isPreviewModel = false, bool isShowWeapon = true)
	{
		GameObject tmp = Singleton<ResManager>.inst.ResLoad("Character/BasePrefab/Character", typeof(GameObject)) as GameObject;
		GameObject obj = UnityEngine.Object.Instantiate(tmp) as GameObject;
		Actor actor = obj.GetComponent<Actor>();
		actor.isPreviewModel = isPreviewModel;
		
		{
			Actor_Info info = new Actor_Info();
			info.isPc = true;
			info.jobID = type;
			
			info.hairId = infoId[0];
			info.hairColorId = infoId[1];
			info.eyeId = infoId[2];
			info.weaponBL = infoId[3];
			info.weaponBR = infoId[4];
			// A head-top id of 0 falls back to the "head" value of this job's row in the Job
			// table.
			info.headTopId = infoId[5] != 0 ? infoId[5] : DataListManager.inst.GetData("Job", type).GetInt("head");
			info.headMiddleId = infoId[6];
			info.headBottomId = infoId[7];
			info.mountId = infoId[8];
			info.rootId = infoId[9];
			 
			
			actor.m_current_animID = "std";
			actor.SetActorInfo(info);
			actor.SetVisibleTitle(false);
			actor.enabled = false;
			
			// An outline size of 5 is set only when the device version string equals this exact
			// text. Otherwise outlines get 0.2 and the alpha cutoff is set to 0.5.
			if (SystemInfo.graphicsDeviceVersion.ToString() == "OpenGL 4.3 [4.3.0]")
			{
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				{
						r.materials.ForEach( s=> 
					    {
							s.SetFloat("_outlinesize", 5f);
                             
						});
				});
			}
			else
			{
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				{
					r.materials.ForEach( s=> 
					{
					s.SetFloat("_outlinesize", 0.2f);
				});
			});
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				{
					r.materials.ForEach( s=> 
					{
					s.SetFloat("_Cutoff", 0.5f);
				});
			});
			}
			// For a non-preview model, the shared ZooGameCamera is reset to a fixed position,
			// scale and rotation and then disabled.
			if (!isPreviewModel)
			{
				Singleton<ZooGameCamera>.inst.transform.position = Vector3.up * -0.1f;
				Singleton<ZooGameCamera>.inst.transform.localScale = Vector3.one * 13f;
				
				Singleton<ZooGameCamera>.inst.transform.rotation = Quaternion.identity;
				Singleton<ZooGameCamera>.inst.enabled = false;
			}
			
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localRotation = Quaternion.identity;
			
			//layerChange
			ChangeLayersRecursively(root, LayerMask.NameToLayer("UI"));
			
			actor.SetHeadCosMOD(info);
			// The idle "std" animation is started only when the root has no UIWidget.
			if (!root.GetComponent<UIWidget>())
			{
			 
				actor.PlayAnim("std", true);
			}
			
			if ( !isShowWeapon)
			{
				 
				actor.HideWeapon();
			}
			else
			{
				// A shown weapon gets a -15 degree yaw, which replaces the identity rotation set
				// above.
				obj.transform.localRotation = Quaternion.Euler( 0f, -15f, 0f );
			}

			return obj;
		}
	}

	public static String GetCachePath()
	{
		string path = "";
		path = Application.temporaryCachePath;
		return path;
	}

	/// <summary>
	/// Same flow as the character builder, but with the NPC flags cleared and the head-top id taken
	/// from infoId without a fallback. There is no weapon handling.
	/// </summary>
	public static GameObject MakePreviewMonster(string type, int[] infoId, Transform root, bool isPreviewModel)
	{
		GameObject tmp = Singleton<ResManager>.inst.ResLoad("Character/BasePrefab/Character", typeof(GameObject)) as GameObject;
		GameObject obj = UnityEngine.Object.Instantiate(tmp) as GameObject;
		Actor actor = obj.GetComponent<Actor>();
		actor.isPreviewModel = isPreviewModel;

		{
			Actor_Info info = new Actor_Info();
			info.isPc = false;
			info.IsTrigger = false;
			info.isDerive = false;
			info.isPet = false;
			info.jobID = type;
			
			info.hairId = infoId[0];
			info.hairColorId = infoId[1];
			info.eyeId = infoId[2];
			info.weaponBL = infoId[3];
			info.weaponBR = infoId[4];
			info.headTopId = infoId[5];
			info.headMiddleId = infoId[6];
			info.headBottomId = infoId[7];
			info.mountId = infoId[8];
			info.rootId = infoId[9];

            actor.m_current_animID = "std";
            actor.SetActorInfo(info);
			actor.SetVisibleTitle(false);
			actor.enabled = false;
			
			
			
			if (SystemInfo.graphicsDeviceVersion.ToString() == "OpenGL 4.3 [4.3.0]")
			{
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				                                                  {
					r.materials.ForEach( s=> 
					                    {
						s.SetFloat("_outlinesize", 5f);
					});
				});
			}
			else
			{
				
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				                                                  {
					r.materials.ForEach( s=> 
					                    {
						s.SetFloat("_outlinesize", 0.2f);
					});
				});
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				                                                  {
					r.materials.ForEach( s=> 
					                    {
						s.SetFloat("_Cutoff", 0.5f);
					});
				});
			}
			
			
			if (!isPreviewModel)
			{
				Singleton<ZooGameCamera>.inst.transform.position = Vector3.up * -0.1f;
				Singleton<ZooGameCamera>.inst.transform.localScale = Vector3.one * 13f;
				Singleton<ZooGameCamera>.inst.transform.rotation = Quaternion.Euler( 0f, 0f, 0f );
				Singleton<ZooGameCamera>.inst.enabled = false;
			}
			
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localRotation = Quaternion.identity;
			
			//layerChange
			ChangeLayersRecursively(root, LayerMask.NameToLayer("UI"));

			actor.SetHeadCosMOD(info);
			if (!root.GetComponent<UIWidget>())
			{
				
				actor.PlayAnim("std", true);
			}

			return obj;
		}
	}
	
	public static GameObject MakePreviewCharacter(string type, int monType, Transform root, bool isPreviewModel = false, bool isShowWeapon = true)
	{
		GameObject tmp = Singleton<ResManager>.inst.ResLoad("Character/BasePrefab/Character", typeof(GameObject)) as GameObject;
		GameObject obj = UnityEngine.Object.Instantiate(tmp) as GameObject;
		Actor actor = obj.GetComponent<Actor>();
		actor.isPreviewModel = isPreviewModel;
		
		{
			Actor_Info info = new Actor_Info();
			info.isPc = false;
			
			// Values 1 to 3 each set one flag. Value 4 clears all three, and any other value
			// leaves the Actor_Info defaults.
			switch (monType)
			{
				case 1:
					info.IsTrigger = true;
					break;
				case 2:
					info.isDerive = true;
					break;
				case 3:
					info.isPet = true;
					break;
				case 4:
					info.IsTrigger = false;
					info.isDerive = false;
					info.isPet = false;
					break;
			}
			info.jobID = type;
			 
			actor.m_current_animID = "std";
			actor.SetActorInfo(info);
			actor.SetVisibleTitle(false);
			actor.enabled = false;
			
			if (SystemInfo.graphicsDeviceVersion.ToString() == "OpenGL 4.3 [4.3.0]")
			{
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				{
					r.materials.ForEach( s=> 
					{
						s.SetFloat("_outlinesize", 5f);
					});
				});
			}
			else
			{
				actor.GetComponentsInChildren<Renderer>().ForEach((r) =>
				{
					r.materials.ForEach( s=> 
					{
						s.SetFloat("_outlinesize", 0.2f);
					});
				});
			}
			
			
			// Unlike the other builders, this camera change runs whatever isPreviewModel is, and
			// it leaves position and rotation alone.
			Singleton<ZooGameCamera>.inst.transform.localScale = Vector3.one * 13f;
			Singleton<ZooGameCamera>.inst.enabled = false;
			
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localRotation = Quaternion.identity;
			
			//layerChange
			ChangeLayersRecursively(root, LayerMask.NameToLayer("UI"));
			
			actor.SetHeadCosMOD(info);
			if (!root.GetComponent<UIWidget>())
			{
				
				actor.PlayAnim("std", true);
			}
			
			if ( !isShowWeapon)
			{
				actor.HideWeapon();
			}
			else
			{
				obj.transform.localRotation = Quaternion.Euler( 0f, -15f, 0f );
				// Only the weapon-shown path switches the actor to the preview shader.
				actor.UsePreviewShader( true );
			}
			
			return obj;
		}
	}
	
	/// <summary>
	/// Any exception, such as a name found in neither table, is caught and reported as a null
	/// return.
	/// </summary>
	public static GameObject MakePreviewPet(string petName, Transform root, bool isPreviewModel = false, bool isEff = true)
	{
		try
		{
			Data data = DataListManager.inst.GetData("Pet", petName);
			if (data == null)
			{
				// Falls back to the PetMounts table when the Pet table has no row for this name.
				data = DataListManager.inst.GetData("PetMounts", petName);
			}
			
			Actor_Info info = new Actor_Info();
			info.id = data.ID;
			info.jobID = petName;
			info.isPet = true;
			info.isPc = false;
			info.isBoss = false;
			info.type = ActorType.PET;
			
			GameObject obj = new GameObject();
			obj.layer = LayerMask.NameToLayer("Character");
			// The object is named after the data ID, which lets the layer change below find it
			// under root.
			obj.name = info.id.ToString();
			
			Actor actor = obj.AddComponent<Actor>();
			actor.isPreviewModel = isPreviewModel;
			actor.SetActorInfo(info);
			actor.SetVisibleTitle(false);
			actor.enabled = false;
			
			if (isEff)
			{
				// Columns PetEff1 to PetEff3 fill m_pet_eff slots 0 to 2. Empty columns leave
				// their slot untouched.
				for (int i = 1; i < 4; i++)
				{
					string path = data.GetString("PetEff" + i);
					if (!string.IsNullOrEmpty(path))
					{
						actor.m_pet_eff[i - 1] = EFF.Effect2(actor, path, 0f, true, true);
					}
				}
			}
			
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localRotation = Quaternion.identity;
			
			// Looks for the bounding box inside the clone named "<ID>(Clone)" and hides its mesh
			// if one is found.
			Transform box = obj.transform.Find(data.ID + "(Clone)/Boundingbox");
			if (box)
			{
				box.GetComponent<MeshRenderer>().enabled = false;
			}
			
			// Only the subtree of the child named after the ID moves to the UI layer, not the
			// whole root as in the other builders.
			ChangeLayersRecursively(root.Find(data.ID.ToString())  , LayerMask.NameToLayer("UI"));
			
			return obj;
		}
		catch (Exception)
		{
			return null;
		}
	}

	public static int MoneyChangDiamond(int money)
	{
		// Doubles the amount: 150 gives 300.
		return money * 2;
	}

	public static int GetDeviceOrientation()
	{
		// Passes the call to the native helper unchanged.
		return PhoneNativeUtil.GetDeviceOrientation();
	}

	/// <summary>
	/// 등급
	/// </summary>
	public static float GetBatteryLevel()
	{
		float battery = 1f;
			// The Java class is created on first use and shared with GetBatteryCharge through jc.
			if (jc == null)
                jc = new AndroidJavaClass("com.ixlenor.zoo.AndroidTools");
			battery = jc.CallStatic<float>("getBatteryLevel");

		return battery;
	}
	
	/// <summary>
	/// 배터리 충전 유무 0: 충전안함 1:충전함
	/// </summary>
	public static bool GetBatteryCharge()
	{
		bool charge = false;
			if (jc == null)
                jc = new AndroidJavaClass("com.ixlenor.zoo.AndroidTools");
			// Asks the Java side for the charging state and logs it before returning.
			charge = jc.CallStatic<bool>("getBatteryState");
			Debug.Log("State " + charge);
		return charge;
	}

	/// <summary>
	/// Cached Java class handle, filled by whichever battery query runs first.
	/// </summary>
	static AndroidJavaClass jc;
}
