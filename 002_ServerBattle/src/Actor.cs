/*
 * Drives one on-screen character, which may be a player character, APC, NPC trigger, monster, pet,
 * derive, goods object or wedding model. BuildActor or BuildActorAsync picks table rows by
 * Info.jobID and the Info kind flags. They then instantiate the model, attach equipment and mount
 * to named dummy transforms, and wire up Animator override controllers. ChangeState only records a
 * requested state; CheckChangeState switches the active IFsm later, during UpdateFSM. Incoming
 * damage is queued by OnHit and applied after its delay by ProcessHit. The public Process method,
 * which Unity does not call itself, handles position, effects, hits and the gauge bar each tick,
 * while Update handles skill timers and the local player's auto-hunt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;
using Util;
using Share;
using static NET;

public class Actor : MonoBehaviour,Conditions
{
	#region Data
	/// <summary>
	/// Shared actor record. SetActorInfo replaces it, and almost every member reads it through
	/// Info, so it must describe this actor before the build methods run.
	/// </summary>
	public Share.Actor_Info m_info = new Share.Actor_Info();

	/// <summary>
	/// Row of the "Action" table chosen by actionType in BuildActor. It supplies collider size,
	/// label offsets, hit delays, the prefab name and shader flags, so UpdateGuage, CheckHitFinish,
	/// PlayEmoticon and PlayComment all need it set first.
	/// </summary>
	public Data data;
	public string hairName;
	AnimationEvent soundevt;
	/// <summary>
	/// Only the row matching the actor's kind is filled by BuildActor: job for PCs, APCs and
	/// wedding models, npc for triggers, and so on. Rows for other kinds keep whatever they held
	/// before.
	/// </summary>
	public Data jobData;
	public Data monsterData;
	public Data npcData;
	public Data deriveData;
	public Data petData;
	public Data GoodsData;


	public bool IsCollecting;
	public bool isNotAttack;
	public bool isNotSkill;
	public bool isNotUseItem;
	/// <summary>
	/// Timers for blocked actions. Update counts down only tiemNotSkill, by 0.03 per frame, and
	/// clears isNotSkill once it goes negative.
	/// </summary>
	public float tiemNotAttack;
	public float tiemNotMove;
	public float tiemNotSkill;
	public float tiemNotUseItem;

	MeshRenderer mr;

	/// <summary>
	/// Static, so every actor shares the one outline size; UpdateOutlineSetting refreshes it from
	/// CFG at each build.
	/// </summary>
	public static float outlineSizeNormal;

	public int hasPetNum = 0;
	private GameObject mObject;
	/// <summary>
	/// Full-path state hashes computed once, so they can be compared with AnimatorStateInfo hashes
	/// without hashing strings each frame.
	/// </summary>
	static public int animAtkState = Animator.StringToHash("Base Layer.atk");
	static public int animDeadState = Animator.StringToHash("Base Layer.dead");

	/// <summary>
	/// -1 means no collection in progress. CheckSendCollectDone reports CollectTargetID only when
	/// CollectSkillID equals the skill currently in skill_id.
	/// </summary>
	public int CollectSkillID = -1;
	public int CollectTargetID = -1;

    public float radius
    {
        // Picks the Radius column of whichever table matches the actor's kind. Pets, derives and
        // goods fall through to 0, which IsInRange then adds to the range as-is.
        get
        {
            if (m_info.isPc && jobData != null)
                return jobData.GetFloat("Radius");
            else if (m_info.IsTrigger && npcData != null)
                return npcData.GetFloat("Radius");
			else if(m_info.IsMonster && monsterData != null)
                return monsterData.GetFloat("Radius");
			else
				return 0.0f;
	    }
    }


	public bool IsGate
	{
		get
		{
			// No NPC row means not a gate; otherwise any scLeave text containing "Leave" counts.
			if (npcData == null)
				return false;

			return npcData.GetString("scLeave").Contains("Leave");
		}
	}

	public bool IsLegacy
	{
		get { return m_is_legacy; }
	}

	public bool isTriggerDungeon
	{
		get
		{
			// Reads npcData directly, so it only makes sense for a trigger after BuildActor has
			// filled that row.
			return npcData.GetString("scName").Contains("MapID");
		}
	}

	public bool IsMyActor
	{
		get
		{
			// True either by reference to the current player actor or, for PCs, by matching uid,
			// so a second instance of the local character, such as a preview model, also counts as
			// "mine".
			return PLAYER.CurrentActor == this || (Info.isPc && Info.uid == PLAYER.current_character_uid);
		}
	}

	public bool IsMyTarget
	{
		get
		{
			// Compares against the local player's resolved target actor; false while there is no
			// local actor.
			return PLAYER.CurrentActor != null && PLAYER.CurrentActor.TargetActor == this;
		}
	}

	public Share.Actor_Info Info
	{
		get { return m_info; }
	}
	
	#endregion

	#region AnimationController
	/// <summary>
	/// Preview instances skip async model substitution, camera setup and the transformer look, and
	/// keep weapons shown in town (see BindWeapon).
	/// </summary>
	public bool isPreviewModel = false;
	public bool usePreviewShader = false;

	bool m_is_legacy = false;
	bool ms_is_legacy = false;

	[HideInInspector]
	public string m_current_animID = "NONE";

	public Animation mAnimation;
	public Animator mAnimator;
	public AnimatorOverrideController overrideController;
	private ZooAnimationEvent animEventController;

	public Animator mHeadAnimtor;
	public AnimatorOverrideController mHeadController;

	public Animation mSkillAnimation;
	public Animator mSkillAnimator;
	public AnimatorOverrideController overrideSkillController;
	private ZooAnimationEvent animSkillEventController;

	public Animation hairAnimation;
	public Animator hairAnimator;
	public AnimatorOverrideController hairoverrideController;

	public Animation mountAnimation;
	public Animator mountAnimator;
	public AnimatorOverrideController mountoverrideController;

	#endregion

	#region GUIController
	public ZooGauageBar m_gaugeBar = null;

	private Emoticon m_emoticon = null;
	private Comment m_comment = null;

	public GestureInputOnPhone Input;
	#endregion

	#region HitInfo
	/// <summary>
	/// Seconds before a queued hit lands. Non-PCs read them from the Action row (hitDelay2 only for
	/// bosses); CheckhHitDelay sets both from the weapon type.
	/// </summary>
	public float hitDelay = 0.0f;
	public float hitDelay2 = 0.0f;

	/// <summary>
	/// Created fresh in each BuildActor and cleared in OnDeactivate, so deactivation expects a
	/// built actor.
	/// </summary>
	public Queue<KeyValuePair<int, bool>> damages;

	/// <summary>
	/// One pending hit. left_time counts down in ProcessHit. damage.Key is the amount and
	/// damage.Value the kind that the producers in this class assign: 1 normal, 2 critical, 3 heal,
	/// 4 blocked or dodged, 0 when left unset.
	/// </summary>
	private class HitInfo
	{
		public float left_time;
		public int attacker_id;
		public int left_hp;
		public bool is_dead;
		public string hit_effect;
		public bool hit_by_buff;
		public KeyValuePair<int, int> damage;
	}

	private List<HitInfo> m_hit_list = new List<HitInfo>();

	/// <summary>
	/// Set by OnDead so repeated lethal hits do not run death handling twice; Revive clears it.
	/// </summary>
	public bool AlreadyOnDead;
	public Actor Killer;

	#endregion

	#region shader
	/// <summary>
	/// Added by UpdateShader only for models whose Action row asks for the 2D shader, so every
	/// shadow and renderer call checks it for null.
	/// </summary>
	public shader_mananger sm;
	#endregion
	
	#region FSM
	public Actor target_inEditor;
	#endregion

	public bool isTriggerWarp = false;
	public bool isTriggerBoss = false;
	public bool isPowerful = false;
	
	public bool isSkillStart = false;
	public bool isSkillStand = false;
	public bool isSkillReady = false;
	public bool isCasting = false;
	public bool isCastingstart = false;
	public bool isLasting = false;
	public int skillNeedTarget;
	public bool isInvalidateBuff = false;

	public bool isSTD_1 = false;
	public bool isATK_2 = false;

	public bool Mount_isMove = false;
	public bool Mount_isStd = false;
	public bool isTransformer = false;

	/// <summary>
	/// 目前鎖定的目標 Id
	/// </summary>
	private int m_chaseTargetID = 0;
	public int ChaseTargetID
	{
		get
		{
			return m_chaseTargetID;
		}
	}
	/// <summary>
	/// 設定鎖定目標
	/// </summary>
	public void SetChaseTarget(int target_id)
	{
		// id 改變或是強制設定目標現在是 null
		if ( m_chaseTargetID != target_id
			|| (target_id != 0 && TargetActor == null) )
		{
			// Re-resolves the target when the ID changes, or when it is unchanged and non-zero but
			// the target actor can no longer be found. An unchanged ID of 0 does nothing.
			SetTarget(Singleton<CharacterManager>.inst.GetActorInfo(target_id));
		}
	}
	#region Display
	/// <summary>
	/// Written by CheckVisible; Process runs the FSM, hit processing and rotation only while it is
	/// true.
	/// </summary>
	private bool m_isVisible = true;
	private bool isMask = false;
	
	public int templayer;

	// bind shadow.
	public void BindShadow()
	{
		if(sm != null)
		{
			sm.BindShadow();
		}
	}
	
	// destory shadow.
	public void DestroyShadow()
	{
		if(sm != null)
		{
			sm.DestroyShadow();
		}
	}
	
	/// <summary>
	/// Derive actors other than "DaoCaoRen" are left untouched. Non-monsters get a gauge bar at
	/// once; monsters get one later in Process when first damaged. Clearing the anim ID to empty
	/// lets the IDLE state's first PlayAnim through even if it repeats the previous ID.
	/// </summary>
	public void OnActivated()
	{


        if (Info.isDerive && Info.jobID != "DaoCaoRen")
            return;

        if ( !Info.IsMonster )
            SetVisibleTitle(true);


		CheckShowMinimap();

		m_current_animID = string.Empty;
		ChangeState(CharacterState.IDLE);

        
    }

    /// <summary>
    /// Tear-down counterpart of OnActivated. Effects, emoticon and comment go first, then the
    /// object and its collider are disabled, and the gauge bar and minimap icon are removed.
    /// </summary>
    public void OnDeactivate()
    {
        DestroyEffects();
        DestroyEmoticon();
        DestroyComment();
        gameObject.SetActive(false);
        if (gameObject.collider)
            gameObject.collider.enabled = false;

        
        SetVisibleTitle(false);

        damages.Clear();

        UI.GetPanel<Panel_MiniMap>().DeleteIcon(Info.id);
    }

    public bool IsMask
    {
        get
        {
			return isMask;
        }

        set
        {
            isMask = value;
        }
    }

    /// <summary>
    /// These state checks accept either the running FSM state or the state just requested through
    /// ChangeState. They therefore turn true in the same frame as the request, before
    /// CheckChangeState applies it.
    /// </summary>
    public bool IsMove
    {
        get
        {
            return State == CharacterState.RUN || State_Reserved == CharacterState.RUN;
        }
    }

    public bool IsDead
    {
        get
        {
            return State == CharacterState.DEAD || State_Reserved == CharacterState.DEAD;
        }
    }

    public bool IsRevive
    {
        get
        {
            return State == CharacterState.REVIVE || State_Reserved == CharacterState.REVIVE;
        }
    }

    public bool IsWrap
    {
        get
        {
            return State == CharacterState.WRAP || State_Reserved == CharacterState.WRAP;
        }
    }

    public bool IsSkill
    {
        get
        {
            return State == CharacterState.SKILL || State_Reserved == CharacterState.SKILL;
        }
    }

    public bool IsAttack
    {
        get
        {
            return State == CharacterState.ATTACK || State_Reserved == CharacterState.ATTACK;
        }
    }

    public bool IsVisible
    {
        get
        {
            return m_isVisible;
        }
    }

	/// <summary>
	/// Visible within 12 world units of the delta. Triggers and goods must also carry a quest for
	/// this NPC. Example: a delta of (9,0,9) has magnitude about 12.7, so the actor is hidden.
	/// </summary>
	public bool GetVisible(Vector3 delta)
	{
		bool result = delta.magnitude < 12.0f;

		if (result)
		{
			if (Info.IsTrigger || Info.IsGoods)
			{
				if (!QuestManager.IsContainsNPCQuest(Info))
				{
					result = false;
				}
			}
		}

		return result;
	}

    /// <summary>
    /// Three cases. Another actor is shown or hidden by distance to the local player. The local
    /// actor is otherwise visible by default. A local observer hides its own renderers and those of
    /// its equipped pets while keeping the objects active.
    /// </summary>
    public void CheckVisible()
    {
        // t is a constant true, so the Mask argument below reduces to "not masking all and this
        // actor is flagged IsMask".
        bool t = true;
        m_isVisible = this.IsMyActor;

        if (!this.IsMyActor && PLAYER.CurrentActor != null)
        {
            Vector3 delta = PLAYER.CurrentActor.View_Pos - View_Pos;
			m_isVisible = GetVisible(delta);

            // Only PCs and pets join the neighbor list and take part in masking.
            if (Info.isPc || Info.isPet)
            {
                if (m_isVisible)
                {
                    PLAYER.AddNeighbor(this);
                  
                }
                else
                {
                    PLAYER.RemoveNeighbor(this);
                }

                this.Mask(PLAYER.IsMaskAll == false && IsMask == t);
            }
            
            // The gauge bar lives under the UI title group rather than under this object, so it
            // has to be toggled separately.
            gameObject.SetActive(m_isVisible);
            if(m_gaugeBar != null)
            {
                m_gaugeBar.gameObject.SetActive(m_isVisible);
            }

            // Forgetting the animation means the first PlayAnim after reappearing is not skipped
            // as a repeat.
            if (!m_isVisible)
			{
                m_current_animID = "NONE";
            }
        }
        else if(IsMyActor && PLAYER.CurrentActor != null && Info.IsObserver)
        {
            m_isVisible = false;
            List<Renderer> rd_array = GetComponent<shader_mananger>().Renderers;
            for (int i = 0; i < rd_array.Count; ++i)
                rd_array[i].enabled = false;

            if (m_gaugeBar != null && m_gaugeBar.gameObject.activeSelf)
                m_gaugeBar.gameObject.SetActive(m_isVisible);

            // The observer's equipped pets are looked up by ID; missing actors are skipped.
            if (PLAYER.EquipPetList.Count > 0)
            {
                foreach (PetInfoNew item in PLAYER.EquipPetList)
                {
                    Actor a = Singleton<CharacterManager>.inst.GetActor(item.Id);
                    if (a)
                    {
                        List<Renderer> rd_array2 = a.GetComponent<shader_mananger>().Renderers;
                        for (int i = 0; i < rd_array2.Count; ++i)
                            rd_array2[i].enabled = false;
                    }
                }
            }
            
        }
    }
    
	/// <summary>
	/// d true shows the model and d false hides it. Pets owned by the local player are left alone.
	/// Hiding keeps team members visible when the team display option is on. Showing only acts on a
	/// model that is currently inactive.
	/// </summary>
	private void Mask(bool d)
    {
        if(Info.owner_instance_id == PLAYER.current_character_Id)
        {
            return;
        }

        if (!d)
        {
			if(CFG.isEnableDisPlayTeam)
			{
				if(TeamManager.myTeam!=null)
				{
					if(TeamManager.myTeam.IsContainsMember(Info.uid))
					{
						return;
					}
				}
			}

			DestroyShadow();
			SetRenderVisible(false);
            // d is false here, so this deactivates the model after its shadow is removed and its
            // cutoff is raised.
            mObject.SetActive(d);
        }
        else if (!this.mObject.activeSelf)
        {
			if(Info.isPc)
            {
                this.SetWeaponEffVisible(d);
            }else if(Info.isPet)
            {
                this.SetPetEffVisible(d);
            }

            
            BindShadow();
            // Forcing IDLE restarts animation state, because the model was inactive while hidden.
            this.ChangeState(CharacterState.IDLE, true);

            mObject.SetActive(d);
            // Invoke calls the parameterless overload, which restores the cutoff half a second
            // after the model reappears.
            Invoke("SetRenderVisible", 0.5f);
        }
    }

	public void OnDestroyActor()
	{
		OnDeactivate();

        // OnDeactivate runs first so the UI, effects and minimap icon are released before the
        // GameObject is destroyed.
        Destroy(gameObject);
    }

    /// <summary>
    /// First match wins. Bosses, "Box" actors and PCs always get an icon. Monsters, triggers and
    /// goods need a quest link, or no table row. Pets not owned by the local player and monsters in
    /// dungeons also get one. The remaining monsters, goods, triggers and pets lose their icon, and
    /// other kinds are not touched.
    /// </summary>
    public void CheckShowMinimap()
    {
        if(Info.isBoss||Info.Race == "Box" || Info.isPc)
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
            return;
        }

		if (Info.IsMonster && (monsterData==null||PLAYER.IsQuestMonster(monsterData.Name)))
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
        }
        else if (Info.IsTrigger && (npcData==null||QuestManager.IsContainsNPCQuest(Info)))
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
        }
        else if (Info.IsGoods && (GoodsData == null || QuestManager.IsContainsNPCQuest(Info)))
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
        }
        else if (Info.isPet && Info.owner_instance_id != PLAYER.CurrentActorInfo.id)
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
        }
        else if (Info.IsMonster && PLAYER.IsInDungeon == true)
        {
            UI.GetPanel<Panel_MiniMap>().CreateIcon(this);
        }
        else if (Info.IsMonster || Info.IsGoods || Info.IsTrigger || Info.isPet)
        {
            UI.GetPanel<Panel_MiniMap>().DeleteIcon(Info.id);
        }
    } 
	#endregion



	/// <summary>
	/// Order matters. BindPosition places the transform, BindStat copies attack speed, and
	/// BuildActor fills the table rows. Only after that can radius be read and cached into m_info.
	/// </summary>
	public void SetActorInfo(Share.Actor_Info info)
	{
		m_info = info;
		
		BindPosition(true);
		BindStat();
		BuildActor();

	    m_info.radius = radius;
	}

	/// <summary>
	/// Used for UI previews of a PC's middle head piece: it is rebuilt and moved to the UI layer
	/// recursively.
	/// </summary>
	public void SetHeadCosMOD(Share.Actor_Info info)
	{
		if(info.isPc)
        {
			GetEquip(info.headMiddleId,7);

			if(m_head_middle_object != null)
			{
				ZooUtil.ChangeLayersRecursively(m_head_middle_object.transform,LayerMask.NameToLayer("UI"));
			}
		}
	}

	/// <summary>
	/// Copies attack speed from nature when the key exists; a failing read leaves m_attack_speed
	/// unchanged.
	/// </summary>
	private void BindStat()
	{
		if (Info.nature.ContainKey(NatureType.attackSpeed))
		{
			try
			{
				m_attack_speed = Info.nature[NatureType.attackSpeed];
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Depth-first search that checks the node itself before its children, in child order. It
	/// returns the first exact name match, or null when nothing matches or node is null.
	/// </summary>
	private Transform FindTransform(Transform node, string name)
	{
		if (node != null)
		{
			if (node.gameObject.name == name)
			{
				return node;
			}
			else
			{
				for (int i = 0, size = node.childCount; i < size; i++)
				{
					Transform child = node.GetChild(i);
					Transform rlt = FindTransform(child, name);
					if (rlt != null)
					{
						return rlt;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Every '2' and '3' is removed from the job ID before the path is built. Example: a jobID of
	/// "Xyz2" gives "Character/BaseAnimator/BaseAnim/xyz/normal/Xyz_Normal", or the
	/// ".../mount/Xyz_Mount" form when mounted. Non-PCs get one fixed path.
	/// </summary>
	public string GetAnimPath()
	{
		if (Info.isPc)
		{
			string temp = Info.jobID;

			temp = temp.Replace("2",string.Empty);
			temp = temp.Replace("3",string.Empty);

			if (Info.mountId!=0)
			{
				string animpath = "Character/BaseAnimator/BaseAnim/" + temp.ToLower() + "/mount/" + temp ;
				return animpath + "_Mount";
			}
			else
			{
				string animpath = "Character/BaseAnimator/BaseAnim/" + temp.ToLower() + "/normal/" + temp ;
				return  animpath + "_Normal";
			}
		}
		else
		{
			return "Character/BaseAnimator/BaseAnim/anmu/normal/AnMu_Normal";
		}
	}

	/// <summary>
	/// Synchronous build: table rows, collider, model instance, dummies, equipment, mount, shader,
	/// animator, FSM and input. Rebuilding is allowed, because the previous model is destroyed
	/// first and the dummy cache and damage queue are recreated.
	/// </summary>
	public void BuildActor()
	{
        UpdateOutlineSetting();
		string jobID = Info.jobID;
		bool isAsync = false;
        // Other players' actors whose job assets are not loaded yet take the base job's model from
        // asyncInfo for now. They are queued into ReloadNPCList at the end for a later rebuild.
        CharacterManager.AsyncInfo asyncInfo = Singleton<CharacterManager>.inst.GetResponseAsyncInfo(jobID);

        if ( asyncInfo!=null && !IsMyActor && !CFG.DebugMode && !asyncInfo.Loaded && !isPreviewModel)
        {
            jobID = asyncInfo.JobBase.jobID;
            isAsync = true;
        }

        if (CFG.DebugMode)
        {
            isAsync = false;
        }

		float scale = 1.0f;

		string actionType;

		// The action row is chosen in this order: transformer quest type for the local actor, then
		// suit card name when rootId is set, then the job's own type.
		if (Info.isPc)
		{
            int suitType = Info.rootId;
            if(IsMyActor && QuestManager.curMainQuest != null && QuestManager.curMainQuest.Transformer_Type != string.Empty && !isPreviewModel)
            {
                actionType = QuestManager.curMainQuest.Transformer_Type;
                jobData = DataListManager.inst.GetData("Job", jobID);
                this.isTransformer = true;
            }
            else if(suitType != 0)
            {
                Data suitData = DataListManager.inst.GetData("Card", suitType);
			actionType = suitData.Name;
			jobData = DataListManager.inst.GetData("Job", jobID);
                this.isTransformer = false;
            }
			else
			{
				jobData = DataListManager.inst.GetData("Job", jobID);
				actionType = jobData.GetString("type");
                this.isTransformer = false;
            }
		}
		else if (Info.isAPC)
		{
			jobData = DataListManager.inst.GetData("Job", jobID);
			actionType = jobData.GetString("type");
		}
		else if (Info.IsTrigger)
		{
			// Triggers get a fresh stat block and a fixed 100 HP, current and max, so their gauge
			// reads full.
			npcData = DataListManager.inst.GetData("NPC", jobID);
			ZooUtil.DataNullCheck(npcData, "triggerMeta " + jobID);
	
			actionType = npcData.GetString("type");
			string scName = npcData.GetString("scLeave");

			Info.stat = new ZooStat();
			Info.hp = 100;
			Info.nature[NatureType.CAL_HP] = Info.hp;
			Info.nature[NatureType.PRO_MAX_HP] = Info.hp;

		    // Warp triggers are always built synchronously, even when async substitution was
		    // chosen above.
		    if (scName == "Leave" )
		    {
                if (isAsync)
                {
                    isAsync = false;
                }

                isTriggerWarp = true;
            }

			string policy = npcData.GetString("Policy");
			if (policy == "DunBoss")
			{
				isTriggerBoss = true;
			}

			scale = npcData.GetFloat("Scale");
			// A missing or non-positive NPC scale falls back to 1; derive, pet and monster scales
			// are used as read.
			scale = (scale > 0.0f) ? scale : 1.0f;
		}
		else if (Info.isDerive)
		{
			deriveData = DataListManager.inst.GetData("Derive", jobID);
			actionType = deriveData.GetString("type");
			scale = deriveData.GetFloat("Scale");
		}
		else if (Info.isPet)
		{
			petData = DataListManager.inst.GetData("Pet", jobID);
            // Pets missing from the "Pet" table are looked up in "PetMounts".
            if (petData == null)
                petData = DataListManager.inst.GetData("PetMounts", jobID);
			actionType = petData.GetString("type");
			scale = petData.GetFloat("Scale");
		}
		else if (Info.IsGoods)
		{
			GoodsData = DataListManager.inst.GetData("Goods", jobID);
			ZooUtil.DataNullCheck(GoodsData, "triggerMeta " + jobID);

			actionType = GoodsData.GetString("type");

			Info.stat = new ZooStat();
			Info.hp = 100;
			Info.nature[NatureType.CAL_HP] = Info.hp;
			Info.nature[NatureType.PRO_MAX_HP] = Info.hp;
		}
        else if (Info.isWeddingModel)
        {
            int suitType = Info.rootId;
            Data suitData = DataListManager.inst.GetData("Card", suitType);
            actionType = suitData.Name;
            jobData = DataListManager.inst.GetData("Job", jobID);
            this.isTransformer = false;
        }
        else
		{
		    monsterData = DataListManager.inst.GetData("Monster", jobID);
			actionType = monsterData.GetString("type");
			scale = monsterData.GetFloat("Scale");
		}

		data = DataListManager.inst.GetData("Action", actionType);
		ZooUtil.DataNullCheck(data, "actionMeta " + actionType);



		// Pets and derives keep their prefab collider. For others the box sits on the ground
		// (center at half height) and is enlarged by 1.25: height 2 and width 0.8 give center y 1
		// and size (1, 2.5, 1).
		if (!Info.isPet && Info.type != ActorType.DERIVE) 
		{
			BoxCollider collider = GetComponent<BoxCollider>();

			float height = data.GetFloat("col_height");
			float width = data.GetFloat("col_width");

			collider.center = new Vector3(0, height * 0.5f, 0);

			collider.size = new Vector3(width, height, width) * 1.25f;
		}

		// The prefab is loaded before the old instance is destroyed, and the scale from the table
		// multiplies the prefab's own scale.
		GameObject prefab = CreateActorModel();
		
		if(mObject!=null)
		{
			Destroy(mObject);
		}
		
		mObject = Instantiate(prefab) as GameObject;
		Vector3 myScale = mObject.transform.localScale;
		myScale *= scale;
		mObject.transform.localScale = myScale;

		string ss = string.Empty;

		
		// Dummies, mount and equipment only exist on humanoid models that are not using a
		// transformer look.
		if ( Info.isPc || Info.isAPC || Info.isWeddingModel)
        {
            if(!this.isTransformer)
            {
                m_dummy_eye = FindTransform(mObject.transform, "Dummy_Eye");
                m_dummy_head = FindTransform(mObject.transform, "Dummy_Head");
                m_dummy_head_top = FindTransform(mObject.transform, "Dummy_Head_Top");
                m_dummy_mount = FindTransform(mObject.transform, "Dummy_Mount");
                m_dummy_root = FindTransform(mObject.transform, "Dummy_Root");

				m_dummy_rweapon_astd = FindTransform(mObject.transform, "Dummy_WeaponR");
				m_dummy_rsheild_astd = FindTransform(mObject.transform, "Dummy_WeaponL");

				m_dummy_b_lweapon_sword_std = FindTransform(mObject.transform, "Dummy_Dao");
				m_dummy_b_lweapon_rod_std = FindTransform(mObject.transform, "Dummy_Duanzhang");
				m_dummy_b_lweapon_throd_std = FindTransform(mObject.transform, "Dummy_FaZhang");
				m_dummy_b_lweapon_polearm_std = FindTransform(mObject.transform, "Dummy_Qiang");
				m_dummy_b_lweapon_bow_std = FindTransform(mObject.transform, "Dummy_Gong");
				m_dummy_b_lweapon_crossbow_std = FindTransform(mObject.transform, "Dummy_Nu");
				m_dummy_b_rweapon_shield_std = FindTransform(mObject.transform, "Dummy_Dun");

				m_dummy_prop_lweapon_prop = FindTransform(mObject.transform, "Dummy_Prop_LWeapon");
				m_dummy_prop_rweapon_prop = FindTransform(mObject.transform, "Dummy_Prop_RWeapon");

				m_dummy_wings = FindTransform(mObject.transform, "Dummy_ChiBang");

				// In dungeon mode the mount comes from lastMount rather than the current mountId.
				if (PLAYER.IsInDungeonMode())
				{
					BindMount(m_info.lastMount);
				}
				else
				{
					BindMount(m_info.mountId);
				}


				// Shader rebinding is skipped for each part here; UpdateShader runs once after
				// everything is attached.
				GetEquip(m_info.weaponBL, 0, false);
				GetEquip(m_info.headTopId, 6, false);

				m_dummy_head_middle = FindTransform(mObject.transform, "Dummy_Head_Middle");
				m_dummy_head_bottom = FindTransform(mObject.transform, "Dummy_Head_Bottom");

				GetEquip(m_info.headMiddleId, 7, false);
				GetEquip(m_info.headBottomId, 8, false);
				GetEquip(m_info.rootId, 9, false);

				// && binds tighter than ||, so this reads: a mount object exists and either
				// mountId is set or the map is in dungeon mode.
				if (Info.mountId != 0 && m_mount_object != null || PLAYER.IsInDungeonMode() && m_mount_object != null)
				{
					mountAnimator = m_mount_object.GetComponent<Animator>();

					mountAnimator.applyRootMotion = false;


					mountoverrideController = new AnimatorOverrideController();

					mountoverrideController.runtimeAnimatorController =
						Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Mount Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;

					mountAnimator.runtimeAnimatorController = mountoverrideController;

					int model;
					// In the dungeon case mountId can be 0, so the model number comes from
					// lastMount.
					if(Info.mountId == 0)
                    {
						model = DataListManager.inst.GetData("PetMounts", Info.lastMount).GetInt("Model");
					}
                    else
                    {
                        model = DataListManager.inst.GetData("PetMounts", Info.mountId).GetInt("Model");
                    }

					ss = string.Empty;
					ss = "Character/player/pet/Pet_" + model + "/Pet_" + model + "_MountAnimationList";

					GameObject go2 =  Singleton<ResManager>.inst.ResLoad(ss, typeof(GameObject)) as GameObject;

					AnimClipPath ac = go2.GetComponent<AnimClipPath>();

					// Mount clips are only applied when the rider's clips are not legacy.
					// m_is_legacy here still holds the value from the previous build, because it
					// is reassigned further down.
					IMCUtil.ForEach(ac.anims, (anim) =>
					{
						if (!m_is_legacy)
						{
							mountoverrideController[anim.name] = anim;
						}
					});
				}
			}
		}

		UpdateShader();

		animEventController = mObject.AddComponent<ZooAnimationEvent>();
		animEventController.Init(this);

		// Parenting happens after the FindTransform calls, so the dummy searches only cover the
		// model's own hierarchy.
		mObject.transform.parent = transform;

		float offsetY = data.GetFloat("ObjectOffsetY");
		mObject.transform.localPosition = new Vector3(0, offsetY, 0);
		
		// Re-parents rider and mount. The rider is lifted to the mount's Dummy_Mount seat offset,
		// then the mount hangs from the rider's Dummy_Mount_Best at the negated offset. Assigning
		// transform.parent keeps world position, so the -offset set under mObject carries over to
		// the new parent.
		if(Info.mountId != 0 && m_mount_object != null || PLAYER.IsInDungeonMode() && m_mount_object != null) 
		{
			Transform _petBackSlot = FindTransform(m_mount_object.transform,"Dummy_Mount");
			_petBackSlot.parent = m_mount_object.transform;
			Vector3 _locPos = _petBackSlot.localPosition;
			mObject.transform.localPosition = _locPos;
			
			Transform _petParent = FindTransform(mObject.transform,"Dummy_Mount_Best");
			m_mount_object.transform.parent = mObject.transform;
			m_mount_object.transform.localPosition = Vector3.zero;
			m_mount_object.transform.localRotation = Quaternion.identity;
			
			m_mount_object.transform.localPosition = -_locPos;
			m_mount_object.transform.parent = _petParent;
		
		}

        // Pets drive their single Animator with the mount controller and their own model's clip
        // list; the Boundingbox helper mesh is hidden.
        if(Info.isPet)
        {
            Transform cmLocator = mObject.transform.Find("Boundingbox");
            if(cmLocator)
                cmLocator.GetComponent<MeshRenderer>().enabled = false;

            mAnimator = mObject.GetComponent<Animator>();
            mAnimator.applyRootMotion = false;

            overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Mount Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            mAnimator.runtimeAnimatorController = overrideController;

            ss = "Character/player/pet/Pet_"+petData.GetInt("Model")+"/Pet_"+petData.GetInt("Model")+"_MountAnimationList";

            GameObject go =  Singleton<ResManager>.inst.ResLoad(ss, typeof(GameObject)) as GameObject;

            AnimClipPath animClips = go.GetComponent<AnimClipPath>();

            IMCUtil.ForEach(animClips.anims, (anim) =>
            {
                if (!m_is_legacy && anim!=null)
                {
                    overrideController[anim.name] = anim;

                }
            });
        }else
        {
            // The normal clip list is used when not mounted outside a dungeon, when transformed,
            // or for unmounted non-PCs. Otherwise the mount list is used, which includes PCs in
            // dungeons with mountId 0.
            bool isTransModel = IsMyActor && QuestManager.curMainQuest != null && QuestManager.curMainQuest.Transformer_Type != string.Empty;
            if ((!PLAYER.IsInDungeonMode() && m_info.mountId == 0) || isTransModel || m_info.mountId == 0 && !m_info.isPc)
			{
				// A suit (rootId) takes its clips from the job's type folder, unless the actor is
				// transformed, in which case the action row's name is used.
				if (Info.rootId!=0)
				{
					if (isTransModel)
					{
						ss = "Character/" + data.Name + "/" + data.Name + "_AnimationList";
					}
					else
					{
						ss = "Character/" + jobData.GetString("type") + "/" + jobData.GetString("type") + "_AnimationList";
					}
				}
				else
				{
					ss = "Character/" + data.Name + "/" + data.Name + "_AnimationList";
				}

			}
			else
			{
				if (Info.rootId != 0)
				{
					if (isTransModel)
					{
						ss = "Character/" + data.Name + "/" + data.Name + "_MountAnimationList";
					}
					else
					{
						ss = "Character/" + jobData.GetString("type") + "/" + jobData.GetString("type") + "_MountAnimationList";
					}

				}
				else
				{
					ss = "Character/" + data.Name + "/" + data.Name + "_MountAnimationList";
				}
			}
				
			GameObject go =  Singleton<ResManager>.inst.ResLoad(ss, typeof(GameObject)) as GameObject;
				
			AnimClipPath ac = go.GetComponent<AnimClipPath>();

			// Records whether the clip set is legacy; PlaySkillAnim and the mount/pet clip loops
			// branch on it.
			m_is_legacy = ac.is_legacy;

			
			mAnimator = mObject.GetComponent<Animator>();
			mAnimator.applyRootMotion = false;


			overrideController = new AnimatorOverrideController();

			// Unmounted monsters and everyone else get different base controllers; any mounted
			// actor uses the mount controller.
			if (m_info.mountId == 0)
			{
				if(Info.IsMonster)
				{
					overrideController.runtimeAnimatorController =
						Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Monster Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				}
				else
				{
					overrideController.runtimeAnimatorController =
						Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Pc Base Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				}
			}
			else 
			{
				overrideController.runtimeAnimatorController =
					Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Mount Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
			}
			
			mAnimator.runtimeAnimatorController = overrideController;
		
			

			// Each clip replaces the controller state clip with the same name; null entries are
			// skipped.
			IMCUtil.ForEach(ac.anims, (anim) =>
			{

				if (anim != null)
				{
					overrideController[anim.name] = anim;
				}
			});
		}

		// Position is re-applied now that the model exists, and the stored look angle is snapped
		// onto the transform.
		BindPosition(true);
		SetLookAngle();


		if (!Info.isPc)
		{
			hitDelay = data.GetFloat("hitDelay");
		}

		if (Info.isBoss)
		{
			hitDelay2 = data.GetFloat("hitDelay2");
		}

		InitFSM();

		// Only the local character gets input handling, a fixed-size collider and, outside
		// previews, the game camera.
		if (Info.isPc && Info.uid == PLAYER.current_character_uid)
		{
			CharacterInput cInput = gameObject.AddComponent<CharacterInput>();
			cInput.Init();
			
			BoxCollider bc = transform.GetComponent<BoxCollider>();
			bc.center = new Vector3(-0.04f, 0.26f, 0f);
			bc.size = Vector3.one * 0.59f;
			
			if(!isPreviewModel)
				InitM3Camera();
		}

		damages = new Queue<KeyValuePair<int, bool>>();
		
		dummy = new Dictionary<string, Transform>();
		
		// Renderers stay cut out for 0.2 s and then SetRenderVisible shows them.
		Invoke("SetRenderVisible",0.2f);
		
		// Substituted builds wait in ReloadNPCList. Otherwise the model's local rotation is reset,
		// except for goods, which keep the prefab rotation.
		if (isAsync)
		{
            Singleton<CharacterManager>.inst.ReloadNPCList.Add(this);
		}
		else if(!Info.IsGoods)
		{

			UpdateObjectTransform();
		}
	}

    /// <summary>
    /// Builds the prefab name from the kind. Pets use their model number. A PC or wedding model
    /// with a suit uses the costume folder unless transformed. Everything else uses
    /// Character/&lt;name&gt;/&lt;name&gt;. The "_Model" variant is tried first: pet model 12 tries
    /// "Character/player/pet/Pet_12/Pet_12_Model".
    /// </summary>
    GameObject CreateActorModel()
    {
        string prefabName = string.Empty;

        if (Info.isPet)
        {
            prefabName = "Character/player/pet/Pet_" + petData.GetInt("Model") + "/Pet_" + petData.GetInt("Model");
        }
        else
        {
            if (Info.rootId != 0)
			    if (Info.isPc || Info.isWeddingModel)
                {
                    if (isTransformer)
                    {
                        prefabName = "Character/" + data.Name + "/" + data.Name;
                    }
                    else
                    {
                        prefabName = "Character/player/costume/" + data.Name;
                    }
                }
                else
                    prefabName = "Character/" + data.Name + "/" + data.Name;
            else
                prefabName = "Character/" + data.Name + "/" + data.Name;
        }

        string prefabPath = prefabName + "_Model";
        GameObject prefab = Singleton<ResManager>.inst.ResLoad(prefabPath, typeof(GameObject)) as GameObject;

		if(prefab==null)
		{
			prefab = Singleton<ResManager>.inst.ResLoad(prefabName, typeof(GameObject)) as GameObject;
		}

        ZooUtil.DataNullCheck(prefab, "prefab " + prefabName);

        return prefab;
    }

	/// <summary>
	/// Starts the coroutine; the build itself reads both the passed info and the stored Info, so
	/// the stored record must already describe this actor.
	/// </summary>
	public void SetActorInfoAsync(Share.Actor_Info info)
	{
        CharacterManager.AsyncInfo asyncInfo = Singleton<CharacterManager>.inst.GetResponseAsyncInfo(info.jobID);
        StartCoroutine( BuildActorAsync(info, asyncInfo ) );
    }
    /// <summary>
    /// Deferred rebuild. It waits the configured delay and for the guide to begin. It then resolves
    /// table rows, streams the clip list and prefab from asset bundles over several frames,
    /// replaces the model keeping its scale, and re-wires dummies, mount and animators. It finally
    /// marks the job loaded and plays the idle animation.
    /// </summary>
    IEnumerator BuildActorAsync(Share.Actor_Info info, CharacterManager.AsyncInfo asyncInfo = null)
    {
        float asyncDelay = PLAYER.GameConfig.Get("AsyncDelay").GetFloat("delay");
        // The "Sync" config switches bundle loading to LoadBundleSync; only the exact string
        // "true" enables it.
        bool isSync = PLAYER.GameConfig.Get("Sync").GetString("default") == "true" ? true : false;

        yield return new WaitForSeconds(asyncDelay);

        while (!Singleton<GuideManager>.inst.Begin)
        {
            yield return null;
        }

		string characterType = info.jobID;
        string actionType;

        if (Info.isPc)
        {
            int suitType = Info.rootId;
            if (IsMyActor && QuestManager.curMainQuest != null && QuestManager.curMainQuest.Transformer_Type != string.Empty && !isPreviewModel)
            {
                actionType = QuestManager.curMainQuest.Transformer_Type;
                jobData = DataListManager.inst.GetData("Job", characterType);
                this.isTransformer = true;
            }
            else if (suitType != 0)
            {
                Data suitData = DataListManager.inst.GetData("Card", suitType);
                actionType = suitData.Name;
                jobData = DataListManager.inst.GetData("Job", characterType);
                this.isTransformer = false;
            }
            else
            {
                jobData = DataListManager.inst.GetData("Job", characterType);
                actionType = jobData.GetString("type");
                this.isTransformer = false;
            }
        }
        else if (Info.IsTrigger)
        {
            npcData = DataListManager.inst.GetData("NPC", characterType);
            ZooUtil.DataNullCheck(npcData, "triggerMeta " + characterType);

            actionType = npcData.GetString("type");
            // Unlike BuildActor, the warp flag here comes from the action type "ZoneMove", not
            // from scLeave.
            if (actionType == "ZoneMove")
            {
                isTriggerWarp = true;
            }
        }
        else if (Info.isPet)
        {
            petData = DataListManager.inst.GetData("Pet", characterType);
            if (petData == null)
                petData = DataListManager.inst.GetData("PetMounts", characterType);
            actionType = petData.GetString("type");
        }
        else if (Info.IsGoods)
        {
            GoodsData = DataListManager.inst.GetData("Goods", characterType);
            ZooUtil.DataNullCheck(GoodsData, "triggerMeta " + characterType);

            actionType = GoodsData.GetString("type");
        }
        else if (Info.isWeddingModel)
        {
            int suitType = Info.rootId;
            Data suitData = DataListManager.inst.GetData("Card", suitType);
            actionType = suitData.Name;
            jobData = DataListManager.inst.GetData("Job", characterType);
            this.isTransformer = false;
        }
        else
        {
            monsterData = DataListManager.inst.GetData("Monster", characterType);
            actionType = monsterData.GetString("type");
        }

        data = DataListManager.inst.GetData("Action", actionType);
        ZooUtil.DataNullCheck(data, "actionMeta " + actionType);

        // No "_Model" suffix and no transformer folder are used here, unlike CreateActorModel.
        string prefabPath = string.Empty;

        if (Info.isPet)
        {
            prefabPath = "Character/player/pet/Pet_" + petData.GetInt("Model") + "/Pet_" + petData.GetInt("Model");
        }
        else
        {
            if (Info.rootId != 0)
                if (Info.isPc || Info.isWeddingModel)
                    prefabPath = "Character/player/costume/" + data.Name;
                else
                    prefabPath = "Character/" + data.Name + "/" + data.Name;
            else
                prefabPath = "Character/" + data.Name + "/" + data.Name;
        }
        AnimClipPath mountanimClips = null;
        AnimClipPath animClips = null;

        if (info.isPet )
        {
            // Anim Clip Load Async
            string mountanimClipPath = "Character/player/pet/Pet_" + petData.GetInt("Model") + "/Pet_" + petData.GetInt("Model") + "_MountAnimationList";
            GameObject mountgo = Singleton<ResManager>.inst.ResLoad(mountanimClipPath, typeof(GameObject)) as GameObject;

            mountanimClips = mountgo.GetComponent<AnimClipPath>();
        }
        else
        {
            string animClipPath = string.Empty;
            if (info.mountId == 0)
            {
                if (info.rootId != 0)
                {
                    animClipPath = "Character/" + jobData.GetString("type") + "/" + jobData.GetString("type") + "_AnimationList";
                }
                else
                {
                    animClipPath = "Character/" + data.Name + "/" + data.Name + "_AnimationList";
                }
            }
            else
            {
                if (info.rootId != 0)
                {
                    animClipPath = "Character/" + jobData.GetString("type") + "/" + jobData.GetString("type") + "_MountAnimationList";
                }
                else
                {
                    animClipPath = "Character/" + data.Name + "/" + data.Name + "_MountAnimationList";
                }
            }

			// Asset lookup order: the asset cache, then a plain ResLoad when no bundle path
			// exists, then a bundle already loaded. Failing those, the bundle is loaded (sync or
			// async), registered, and the asset is read from it asynchronously. Assets from
			// bundles are added to the cache.
			GameObject go = null;
			go = Singleton<ResManager>.inst.CheckExist(animClipPath) as GameObject;
			if ( go==null)
			{
				AssetBundleRequest request = null;
				AssetBundleCreateRequest createRequset = null;
				string path = Singleton<ResManager>.inst.GetAssetPath(animClipPath);
				string lastPath = Singleton<ResManager>.inst.GetResLastPath(animClipPath);

				if(path==string.Empty)
				{
					go = Singleton<ResManager>.inst.ResLoad(animClipPath, typeof(GameObject)) as GameObject;
				}
				else
				{
					AssetBundle assetBundle = Singleton<ResManager>.inst.GetBundleLoaded("Resource/" + path);
					if(assetBundle==null)
					{
						if (isSync)
						{
							assetBundle = Singleton<ResManager>.inst.LoadBundleSync("Resource/" + path);
						}
						else
						{
							createRequset = Singleton<ResManager>.inst.ResLoadAssetAsync(path);
							while (!createRequset.isDone)
							{
								yield return null;
							}

							assetBundle = createRequset.assetBundle;
							// The bundle ref is registered under the path with ".unity3d" removed.
							path = path.Replace(".unity3d", string.Empty);

							// The coroutine yields until the create request has produced a bundle
							// object.
							while (assetBundle == null)
							{
								yield return null;
							}

                            Singleton<ResManager>.inst.AddAssetRef("Resource/" + path, assetBundle);
                        }

						request = Singleton<ResManager>.inst.ResLoadAsync(assetBundle, lastPath, typeof(GameObject));

						while (!request.isDone)
						{
							yield return null;
						}	
						
						go = request.asset as GameObject;
					}
					else
					{
						go = Singleton<ResManager>.inst.ResLoadByBundle(assetBundle, lastPath, typeof(GameObject)) as GameObject;
					}

					Singleton<ResManager>.inst.AddAssetData(animClipPath, go);
				}
			}

            animClips = go.GetComponent<AnimClipPath>();
            m_is_legacy = animClips.is_legacy;
        }

        // Prefab Async
        GameObject prefab = null;
		prefab = Singleton<ResManager>.inst.CheckExist(prefabPath) as GameObject;
		if ( prefab==null)
		{
			AssetBundleRequest request = null;
			AssetBundleCreateRequest createRequset = null;
			string path = Singleton<ResManager>.inst.GetAssetPath(prefabPath);
			string lastPath = Singleton<ResManager>.inst.GetResLastPath(path);

			if(path==string.Empty)
			{
				prefab = Singleton<ResManager>.inst.ResLoad(prefabPath, typeof(GameObject)) as GameObject;
			}
			else
			{
				AssetBundle assetBundle = Singleton<ResManager>.inst.GetBundleLoaded("Resource/" + path);
				if(assetBundle==null)
				{
					if (isSync)
					{
						assetBundle = Singleton<ResManager>.inst.LoadBundleSync("Resource/" + path);
					}
					else
					{
						createRequset = Singleton<ResManager>.inst.ResLoadAssetAsync(path);
						while (!createRequset.isDone)
						{
							yield return null;
						}

						assetBundle = createRequset.assetBundle;

						path = path.Replace(".unity3d", string.Empty);

						while (assetBundle == null)
						{
							yield return null;
						}

                        Singleton<ResManager>.inst.AddAssetRef("Resource/" + path, assetBundle);
                    }

					request = Singleton<ResManager>.inst.ResLoadAsync(assetBundle, lastPath, typeof(GameObject));

					while (!request.isDone)
					{
						yield return null;
					}	
					
					prefab = request.asset as GameObject;
				}
				else
				{
					prefab = Singleton<ResManager>.inst.ResLoadByBundle(assetBundle, lastPath, typeof(GameObject)) as GameObject;
				}

				Singleton<ResManager>.inst.AddAssetData(prefabPath, prefab);
			}
		}

        ZooUtil.DataNullCheck(prefab, "prefab " + prefabPath);

		// Keeps the old model's scale, which includes the table scale from the first build; a
		// first-time build uses 1.
		Vector3 originScale = new Vector3(1, 1, 1);
		if(mObject!=null)
		{
			originScale = mObject.transform.localScale;
			Destroy(mObject);
		}

        mObject = Instantiate(prefab) as GameObject;
		mObject.transform.localScale = originScale;

		if ( info.isPc || info.isAPC  || Info.isWeddingModel)
        {
            if(!this.isTransformer)
            {
                m_dummy_eye = FindTransform(mObject.transform, "Dummy_Eye");
                m_dummy_head = FindTransform(mObject.transform, "Dummy_Head");
                m_dummy_head_top = FindTransform(mObject.transform, "Dummy_Head_Top");
                m_dummy_mount = FindTransform(mObject.transform, "Dummy_Mount");
                m_dummy_root = FindTransform(mObject.transform, "Dummy_Root");

				m_dummy_rweapon_astd = FindTransform(mObject.transform, "Dummy_WeaponR");
				m_dummy_rsheild_astd = FindTransform(mObject.transform, "Dummy_WeaponL");

				m_dummy_b_lweapon_sword_std = FindTransform(mObject.transform, "Dummy_Dao");
				m_dummy_b_lweapon_rod_std = FindTransform(mObject.transform, "Dummy_Duanzhang");
				m_dummy_b_lweapon_throd_std = FindTransform(mObject.transform, "Dummy_FaZhang");
				m_dummy_b_lweapon_polearm_std = FindTransform(mObject.transform, "Dummy_Qiang");
				m_dummy_b_lweapon_bow_std = FindTransform(mObject.transform, "Dummy_Gong");
				m_dummy_b_lweapon_crossbow_std = FindTransform(mObject.transform, "Dummy_Nu");
				m_dummy_b_rweapon_shield_std = FindTransform(mObject.transform, "Dummy_Dun");

				m_dummy_prop_lweapon_prop = FindTransform(mObject.transform, "Dummy_Prop_LWeapon");
				m_dummy_prop_rweapon_prop = FindTransform(mObject.transform, "Dummy_Prop_RWeapon");

				m_dummy_wings = FindTransform(mObject.transform, "Dummy_ChiBang");

				if(PLAYER.IsInDungeonMode())
				{
					BindMount(m_info.lastMount);
				}
				else
				{
					BindMount(m_info.mountId);
				}


				GetEquip(m_info.weaponBL, 0, false);
				GetEquip(m_info.headTopId, 6, false);

				m_dummy_head_middle = FindTransform(mObject.transform, "Dummy_Head_Middle");
				m_dummy_head_bottom = FindTransform(mObject.transform, "Dummy_Head_Bottom");

				GetEquip(m_info.headMiddleId, 7, false);
				GetEquip(m_info.headBottomId, 8, false);
				GetEquip(m_info.rootId, 9, false);
			}
		}

		UpdateShader();
		
		animEventController = mObject.AddComponent<ZooAnimationEvent>();
		animEventController.Init(this);
		
		mObject.transform.parent = transform;
		mObject.transform.localPosition = Vector3.zero;

        // Only a current mountId triggers the rider/mount re-parenting here; the dungeon lastMount
        // case is not handled in this method.
        if (info.mountId != 0)
        {
            Transform _petBackSlot = FindTransform(m_mount_object.transform, "Dummy_Mount");
            _petBackSlot.parent = m_mount_object.transform;
            Vector3 _locPos = _petBackSlot.localPosition;
            mObject.transform.localPosition = _locPos;

            Transform _petParent = FindTransform(mObject.transform, "Dummy_Mount_Best");
            m_mount_object.transform.parent = mObject.transform;
            m_mount_object.transform.localPosition = Vector3.zero;
            m_mount_object.transform.localRotation = Quaternion.identity;

            m_mount_object.transform.localPosition = -_locPos;
            m_mount_object.transform.parent = _petParent;

        }
        

        // Animator Async
        mAnimator = mObject.GetComponent<Animator>();
        mAnimator.applyRootMotion = false;


        

        // Pets reuse the override controller already held by this actor; no new controller is
        // created on this path.
        if (Info.isPet)
        {
            
            mAnimator.runtimeAnimatorController = overrideController;
            IMCUtil.ForEach(mountanimClips.anims, (anim) =>
                           {
                if (!m_is_legacy && anim != null)
                {
                    overrideController[anim.name] = anim;

                }
            });
        }
        else
        {
            // Legacy clip sets go to the Animation component instead of the Animator controller.
            if (m_is_legacy == false)
                mAnimator.runtimeAnimatorController = overrideController;
            else
            {
                mAnimation = mObject.animation;
            }



            if (info.mountId != 0)
            {
                mountAnimator = m_mount_object.GetComponent<Animator>();
                mountAnimator.applyRootMotion = false;


                mountoverrideController = new AnimatorOverrideController();

               
                mountoverrideController.runtimeAnimatorController =
                    Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Mount Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;

                mountAnimator.runtimeAnimatorController = mountoverrideController;

                int modelID = DataListManager.inst.GetData("PetMounts", info.mountId).GetInt("Model");


                string mountanimClipPath = ("Character/player/pet/Pet_" + modelID + "/Pet_" + modelID + "_MountAnimationList");
                GameObject mountgo = Singleton<ResManager>.inst.ResLoad(mountanimClipPath, typeof(GameObject)) as GameObject;

                mountanimClips = mountgo.GetComponent<AnimClipPath>();

                IMCUtil.ForEach(mountanimClips.anims, (anim) =>
                               {
                    if (!m_is_legacy)
                    {
                        mountoverrideController[anim.name] = anim;

                    
                    }
                });

                
            }





            // Non-legacy clips override by name. Legacy clips are added to mAnimation, which was
            // taken from the model just above.
            IMCUtil.ForEach(animClips.anims, (anim) =>
            {
                if (!m_is_legacy)
                {
					if (anim != null)
                    {
                        overrideController[anim.name] = anim;
                    }

                }
                else
                {
                    mAnimation.AddClip(anim, anim.name);
                    
                }
            });


           

        }

		if (!info.isPc)
		{
			hitDelay = data.GetFloat("hitDelay");
		}

		if (info.isBoss)
		{
			hitDelay2 = data.GetFloat("hitDelay2");
		}

        // Marking the job loaded stops later BuildActor calls from substituting the base model
        // again.
        if (asyncInfo != null)
        {
            asyncInfo.Loaded = true;
        }

		Invoke("SetRenderVisible",0.2f);

        // A short wait, then PCs outside town snap to the combat idle "astd" and everyone else to
        // "std".
        yield return new WaitForSeconds(0.1f);

		if(!Singleton<MapManager>.inst.IsTown()&& Info.isPc)
        {
			this.mAnimator.CrossFade("astd", 0.0f);
		}
        else
        {
            this.mAnimator.CrossFade("std", 0.0f);
        }

		UpdateObjectTransform();
    }

    /// <summary>
    /// Same cache and bundle lookup as the prefab step of BuildActorAsync, for one prefab path. Its
    /// visible effect is the AddAssetData cache entry, since the loaded object goes only to the
    /// local parameter.
    /// </summary>
    IEnumerator AsyncLoad(string prefabPath, GameObject prefab, bool isSync = false)
    {

		prefab = Singleton<ResManager>.inst.CheckExist(prefabPath) as GameObject;
		if ( prefab==null)
		{
			AssetBundleRequest request = null;
			AssetBundleCreateRequest createRequset = null;
			string path = Singleton<ResManager>.inst.GetAssetPath(prefabPath);
			string lastPath = Singleton<ResManager>.inst.GetResLastPath(path);
			
			if(path==string.Empty)
			{
				prefab = Singleton<ResManager>.inst.ResLoad(prefabPath, typeof(GameObject)) as GameObject;
			}
			else
			{
				AssetBundle assetBundle = Singleton<ResManager>.inst.GetBundleLoaded("Resource/" + path);
				if(assetBundle==null)
				{
					if (isSync)
					{
						assetBundle = Singleton<ResManager>.inst.LoadBundleSync("Resource/" + path);
					}
					else
					{
						createRequset = Singleton<ResManager>.inst.ResLoadAssetAsync(path);
						while (!createRequset.isDone)
						{
							yield return null;
						}

						assetBundle = createRequset.assetBundle;
						
						path = path.Replace(".unity3d", string.Empty);

						while (assetBundle == null)
						{
							yield return null;
						}

						Singleton<ResManager>.inst.AddAssetRef("Resource/" + path, assetBundle);
					}

					request = Singleton<ResManager>.inst.ResLoadAsync(assetBundle, lastPath, typeof(GameObject));

					while (!request.isDone)
					{
						yield return null;
					}	
					
					prefab = request.asset as GameObject;
				}
				else
				{
					prefab = Singleton<ResManager>.inst.ResLoadByBundle(assetBundle, lastPath, typeof(GameObject)) as GameObject;
				}

				Singleton<ResManager>.inst.AddAssetData(prefabPath, prefab);
			}
		}
    }

	/// <summary>
	/// Each activation re-schedules the delayed cutoff reset, so renderers hidden by
	/// SetRenderVisible(false) come back 0.2 s after enabling.
	/// </summary>
	void OnEnable()
	{
		Invoke("SetRenderVisible",0.2f);
	}

    public void UpdateOutlineSetting()
    {
        outlineSizeNormal = CFG.NormalOutline;
    }
	
	private void SetRenderVisible()
	{
		SetRenderVisible (true);
	}

	/// <summary>
	/// Only materials whose shader is in the listed set are touched. Cutoff 0.5 is the normal alpha
	/// test, while 1.5 is above any alpha value, so every pixel is clipped and the model vanishes.
	/// Reading rd.material gives each renderer its own material instance.
	/// </summary>
	private void SetRenderVisible(bool visible)
	{
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		
		foreach (Renderer rd in renderers)
		{
			if("M3CharacterShader_Preview" == rd.material.shader.name || "M3CharacterShader" == rd.material.shader.name || "Adaptation/M3HeadTopShader"+Adaptation.GetAdaptionShader() == rd.material.shader.name || "Adaptation/M3HeadPreview"+Adaptation.GetAdaptionShader() == rd.material.shader.name || rd.material.shader.name == "M3CharacterShader_alpha")
			{
				rd.material.SetFloat("_Cutoff",visible? 0.5f : 1.5f);
			}
		}
	}
	
	//preview only
	public void UsePreviewShader(bool isUse)
	{
		this.usePreviewShader = isUse;
	}

	/// <summary>
	/// The gauge is created once under the title group and initialised through UpdateGuage; hiding
	/// destroys it rather than deactivating it.
	/// </summary>
	public void SetVisibleTitle(bool isVisible)
	{
		if (isVisible)
		{
			if (m_gaugeBar == null)
			{
				GameObject m_bar = OBJ.CreateObject("UI/LifeGauge", UI.GetGroupTitle(), true);

					m_bar.transform.localPosition = Vector3.zero;

				m_gaugeBar = m_bar.GetComponent<ZooGauageBar>();

				UpdateGuage();
			}
		}
		else
		{
			if (m_gaugeBar != null)
			{
                Destroy(m_gaugeBar.gameObject);
                m_gaugeBar = null;
            }
		}
	}

	/// <summary>
	/// A texture name takes priority over the text name. IDs below the configured "TitleShowLimit"
	/// blank the title, for example a limit of 100 and title 50. isTexture can then stay true while
	/// the title is empty.
	/// </summary>
	string GetTitle(out bool isTexture)
	{
		string title = string.Empty;
		isTexture = false;
		if (Info.titleID > 0)
		{
			Data d = DataListManager.inst.GetData("Title", Info.titleID);
			if(string.IsNullOrEmpty(d.GetString("NameTexture")))
			{
				isTexture = false;
				title = d.Name;
			}
			else
			{
				isTexture = true;
				title = d.GetString("NameTexture");
			}

			Data blockData = PLAYER.GameConfig.Get("TitleShowLimit");
			int block = blockData.GetInt("default");

			if(Info.titleID < block)
				title = string.Empty;
		}
		return title;
	}
	
	/// <summary>
	/// Maps the title's effcolor name to a fixed color; no title, no color, or an unknown name
	/// gives black.
	/// </summary>
	Color GetTitleEffColor()
	{
		if (Info.titleID > 0)
		{
			Data d = DataListManager.inst.GetData("Title", Info.titleID);
			
			string color = d.GetString("effcolor");
			if(color!=null)
			{
				switch(color)
				{
				case "green":
					return new Color(0.2784314f, 0.4392157f, 0.1882353f);
				case "blue":
					return new Color(0.3882353f, 0.62352943f, 0.85882354f);
				case "purple":
					return new Color(0.5686275f, 0.49803922f, 0.8901961f);
				case "orange":
					return new Color(0.7490196f, 0.38431373f, 0.1882353f);
				case "gold":
					return new Color(0.5803922f, 0.5411765f, 0f);
				}
			}
			return Color.black;
			
		}
		
		return Color.black;
	}



	/// <summary>
	/// Expects m_gaugeBar to exist already. The icon depends on the kind. Monsters scale the label
	/// offsets by half their table scale above 1, so Scale 2 gives 1.5. A mount raises the label by
	/// 0.05 before scaling.
	/// </summary>
	public void UpdateGuage()
	{
		float scale = 1.0f;
		string ss = "gauge_bar_green";
		if(Info.IsMonster)
		{	
			ss = "gauge_bar_red";

			scale = 1.0f + (DataListManager.inst.GetData("Monster",Info.jobID).GetFloat("Scale") -1.0f) * 0.5f;

		} else if (Info.IsTrigger)
		{
			ss = DataListManager.inst.GetData("NPC", Info.jobID).GetString("Icon");
		}
		else if (Info.isPet)
		{
			ss = null;
		}



		float offsetx = data.GetFloat("labelOffsetX");
		float offsety = data.GetFloat("labelOffsetY");
		
		if (Info.mountId != 0 || m_mount_object != null)
		{
			offsety += 0.05f;
		}
		
		// Bar color rules by PVP mode. Outside PVP only pets (quality color) and monsters change.
		// Observer/flag mode also colors other-camp actors. Arena colors every PC and monster
		// except the local one.
		Color barColor = COLOR.WhiteColor;
        if (Singleton<MapManager>.inst.PVPType == Util.PVPType.None)
        {
            if (Info.isPet)
            {
                Data petData = DataListManager.inst.GetData("Pet", Info.jobID);
                barColor = COLOR_CARD.GetQualityColor(petData.GetInt("Quality"));
            }

            else if (Info.IsMonster)
            {
                barColor = COLOR.TitleMonColor;
            }
        }
        else if(Singleton<MapManager>.inst.PVPType == Util.PVPType.ObersverOrFlag)
        {
            if (Info.isPet)
            {
                Data petData = DataListManager.inst.GetData("Pet", Info.jobID);
                barColor = COLOR_CARD.GetQualityColor(petData.GetInt("Quality"));
            }
            else if (Info.IsMonster)
            {
                barColor = COLOR.TitleMonColor;
           }
            else if (PLAYER.CurrentActorInfo.Camp != Info.Camp && !Info.IsTrigger && !Info.IsGoods)
            {
                barColor = COLOR.TitleMonColor;
           }
       }
       else  if(Singleton<MapManager>.inst.PVPType == Util.PVPType.Arena)
       {
            if (Info.isPet)
            {
                Data petData = DataListManager.inst.GetData("Pet", Info.jobID);
                barColor = COLOR_CARD.GetQualityColor(petData.GetInt("Quality"));
            }
            else if (Info.IsMonster || Info.isPc)
            {
                if(!IsMyActor)
                    barColor = COLOR.TitleMonColor;
            }
        }
        else if(FamilyBattleManager.inst.isInFamilyWar
            && Info.FamilyID != FamilyManager.Inst.RealTimeFamilyId && Info.uid != PLAYER.current_character_uid)
        {
            barColor = COLOR.RedColor;
        }

        string campNameTemp = string.Empty;

        if (Info.Camp == CampType.ROYALVS)
        {
            campNameTemp = "zylm";
        }
        else if (Info.Camp == CampType.HONORVS)
        {
            campNameTemp = "hjwd";
        }

        bool isTexture = false;
        string title = GetTitle(out isTexture);
        Color campEffColor = GetTitleEffColor();

        // Flags are renamed by camp before Init, so the bar shows the camp label rather than the
        // raw name.
        if (Info.IsFlag)
        {
            if (Info.Camp == CampType.ROYALVS)
            {
                Info.name = TEXT.LABEL("ZYLM");
            }
            else if (Info.Camp == CampType.HONORVS)
            {
                Info.name = TEXT.LABEL("HJWD");
            }
            else
            {
                Info.name = GoodsData.GetString("NpcName");
            }

        }

            m_gaugeBar.Init(Info.name,
                            ss,
                            offsetx * scale,
                            offsety * scale,
                            Info.IsTrigger,
                            false,
                            Info.id,
                            barColor,campNameTemp,title,isTexture,campEffColor);

            if (Info.nature.ContainKey(NatureType.PRO_MAX_HP))
            {
                m_gaugeBar.SetState(Info.hp, Info.nature[NatureType.PRO_MAX_HP],false);

                // The camp marker is shown only while HP is exactly at max.
                if (Info.Camp != CampType.NONE && Info.hp == Info.nature[NatureType.PRO_MAX_HP])
                {
                    m_gaugeBar.SetCampVisible(true);
                }
            }

        m_gaugeBar.ShowGem(Info.gemId.ToString());
	}

	/// <summary>
	/// Polls every 0.2 s until the gauge exists and is active, then applies the title.
	/// </summary>
	public IEnumerator DelayChangeTitle(int title)
	{
		while(m_gaugeBar == null || !m_gaugeBar.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.2f);
		}

		this.ChangeTitle(title);
	}

	public void ChangeTitle(int titleId)
	{
        if(titleId == -1 && IsMyActor)
        {
            // Unequipping marks the previous title entry in titleDic before titleID is
            // overwritten.
            PLAYER.titleDic[Info.titleID].isEquip = -1;
        }
        
		Info.titleID = titleId;
		
		// A missing gauge is created here without Init, so only the title part is set on it.
		if(! m_gaugeBar)
		{
			GameObject m_bar = OBJ.CreateObject("UI/LifeGauge", UI.GetGroupTitle(), true);
			m_gaugeBar = m_bar.GetComponent<ZooGauageBar>();
		}

		bool isTexture = false;
        string title = GetTitle(out isTexture);
        Color campEffColor = GetTitleEffColor();

        m_gaugeBar.ChangeTitle(title,isTexture,campEffColor);
	}

	
	#region Move
	private UnityEngine.Vector3 view_position = new UnityEngine.Vector3();
	public UnityEngine.Vector3 View_Pos
	{
		get
		{
			return view_position;
		}
	}

	/// <summary>
	/// Map-space position; its y becomes the world z in BindPosition. m_last_position starts at
	/// (-1,-1), so it differs from any real position at first.
	/// </summary>
	private Vec2 m_position;
	private Vec2 m_last_position = new Vec2(-1, -1);
	
	public Vec2 Pos
	{
		get
		{
			return m_position;
		}
	}

	/// <summary>
	/// With isUpdateInfo the map position is first copied from Info.cPos. Map (x, y) becomes world
	/// (x, z), with the height supplied by MapManager, and the gauge bar follows.
	/// </summary>
	public void BindPosition(bool isUpdateInfo = false)
	{
		if (isUpdateInfo)
		{
			m_position = Info.cPos;
		}
		
		if (m_last_position != m_position)
		{
			view_position.x = m_position.x;
			view_position.z = m_position.y;

			view_position = Singleton<MapManager>.inst.GetViewPosition(view_position);
		
		    transform.position = view_position;

			if(m_gaugeBar != null)
			{
				m_gaugeBar.BindPosition(view_position);
			}
		}
	}

	#endregion
	
	#region Animation

	/// <summary>
	/// Maps weapon card IDs to a type by fixed range. 20000101 alone is "Dagger", while 20200101 to
	/// 20210000 is "Sword", and so on. IDs outside every range give an empty string, not null.
	/// </summary>
	public string CheckWeaponType(int weaponID)
	{
		string str = string.Empty;

		if (weaponID == 20000101)
		{
			str = "Dagger";
		}
		else if (weaponID  >= 20200101 &&
				weaponID  <= 20210000)
		{
			str = "Sword";
		}
		else if (weaponID  >= 20400101 &&
				weaponID  <= 20410000)
		{
			str = "Rod";
		}
		else if (weaponID  >= 20300101 &&
				weaponID  <= 20310000)
		{
			str = "ThRod";
		}
		else if (weaponID  >= 20100101 &&
				weaponID  <= 20110000)
		{
			str = "Polearm";
		}
		else if (weaponID  >= 20600101 &&
				weaponID  <= 20610000)
		{
			str = "Bow";
		}
		else if (weaponID  >= 20500101 &&
				weaponID  <= 20510000)
		{
			str = "Crossbow";
		}
		return str;
	}

	/// <summary>
	/// Sets both hit delays from the weapon type. Empty and unknown types take the default
	/// 0.37/0.4, the same values as Dagger and Sword, while Rod gets 0.5/0.5.
	/// </summary>
	private void CheckhHitDelay(int weaponID)
	{
		string str = CheckWeaponType(weaponID);

		if (str != null)
		{
			switch (str)
			{
			  default:
				{
					hitDelay = 0.37f;
					hitDelay2 = 0.4f;
				}
				break;
			case "Rod":
				{
					hitDelay = 0.5f;
					hitDelay2 = 0.5f;
				}
				break;
			case "ThRod":
				{
					hitDelay = 0.61f;
					hitDelay2 = 0.63f;
				}
				break;
			case "Polearm":
				{
					hitDelay = 0.64f;
					hitDelay2 = 0.49f;
				}
				break;
			case "Bow":
				{
					hitDelay = 0.41f;
					hitDelay2 = 0.41f;
				}
				break;
			case "Crossbow":
				{
					hitDelay = 0.51f;
					hitDelay2 = 0.65f;
				}
				break;
			case "Dagger":
				{
					hitDelay = 0.37f;
					hitDelay2 = 0.4f;
				}
				break;
			case "Sword":
				{
					hitDelay = 0.37f;
					hitDelay2 = 0.4f;
				}
				break;
			}
		}
		else
		{
			hitDelay = 0.37f;
			hitDelay2 = 0.4f;
		}
	}

	/// <summary>
	/// "W" maps to 2 and anything else to 1.
	/// </summary>
	public int GetPlayerSex()
	{
		return ( Info.sex == "W" ) ? 2 : 1;
	}

	public void UpdateObjectTransform()
	{
		mObject.transform.localRotation = new Quaternion(0, 0, 0, 1);
	}

	/// <summary>
	/// Only models flagged use2Dshader get a shader_mananger. The first build adds it. A rebuild
	/// destroys the PersonalCamera and AxisTransform children under the actor before Init is called
	/// again with the new model and its Bip001 bone.
	/// </summary>
	void UpdateShader()
	{
		if (data.GetString("use2Dshader") == "true")
		{
			if ( sm == null)
			{
				sm = this.gameObject.AddComponent<shader_mananger>();
			}
			else
			{
				Destroy(transform.FindChild("PersonalCamera").gameObject);
				Destroy(transform.FindChild("AxisTransform").gameObject);
			}
			Transform main_bone = FindTransform(mObject.transform,"Bip001");

			sm.Init(mObject, main_bone);

				if(data.GetString("useShadow") == "false")
				{
					sm.DestroyShadow();
				}
			
		}
	}

	private void InitM3Camera()
	{ 
		Singleton<ZooGameCamera>.inst.Init(transform, ZooGameCamera.CameraMode.Default);
	}


    private Util.Vec2 jtv2;
	private Util.Vec2 pv2;
	private Util.Vec2 cv2;
	public GameObject currentatkeffect;
	
	public static GameObject Eff_AutoHunt;

    private Vector3 forward = new Vector3();

	/// <summary>
	/// Sets both the smoothing source (forward) and the target (lookAngle), so Process's LerpAngle
	/// starts with no turn left to make.
	/// </summary>
	void SetLookAngle()
    {
		forward.Set(0, (float) Info.lookAngle, 0);
		lookAngle = Info.lookAngle;
		 
		transform.eulerAngles = forward;
	}

	/// <summary>
	/// Only "DiLei" actors leave an effect: effect row 220421 is spawned at the view position,
	/// scaled on both its transform and its particle scalers, and destroyed after its Life seconds.
	/// </summary>
	internal void RemoveAction()
	{
		if(Info.jobID == "DiLei")
		{
			Data d = DataListManager.inst.GetData("Effect","220421");
			if(d == null)
				return;

			UnityEngine.Object r = Singleton<ResManager>.inst.ResLoad("Effect/"+d.GetString("PrefabPath"), typeof(GameObject));
			if(r == null)
				return;
			
			GameObject o = Instantiate(r) as GameObject;
			
			o.transform.position = View_Pos;
			o.transform.localScale *= d.GetFloat("Scale");
			
			IMCUtil.ForEach(o.GetComponentsInChildren<ParticleScaler>(), (p) =>
			                {
				p.particleScale *= d.GetFloat("Scale");
			});
			
			Destroy(o, d.GetFloat("Life"));
		}
	}
    #endregion

	#region Debug
	public void SuperLog(params object[] msg)
	{
	}
	#endregion

    #region condition

    /// <summary>
    /// Used as condition inputs; each reads live data, so JobLevel needs jobData and Task needs a
    /// current main quest.
    /// </summary>
    public int JobLevel
    {
        get
        {
            return jobData.GetInt("Level");
        }
        
    }

    public int Level
    {
        get
        {
            return Info.level;
        }
    }

    public int Task
    {
        get
        {
            return QuestManager.curMainQuest.ID;
        }
    }

	public int VipLevel
	{
		get
		{
			if(IsMyActor)
			{
				return VIPManager.Inst.VIPLevel;
			}

			// The local actor reads VIP level from VIPManager; others read the "VIP" stat.
			return Info.stat["VIP"];
		}
	}

	#endregion
	
	#region Equip

	/// <summary>
	/// Card ID of the bound weapon; BindWeapon and PreviewBindWeapon pick dummies from its type.
	/// </summary>
	private int weaponId;
	private Data actionData;

	/// <summary>
	/// Dummy and part references are filled from the model in the build methods. A dummy missing
	/// from a model stays null, and AttachToDummy then leaves the part unattached.
	/// </summary>
	private Transform m_weapon_dummy_astd;
	private Transform m_weapon_dummy_std;
	private Transform m_weapon_dummy_prop;
	private GameObject m_weapon_object;

	private Transform m_dummy_eye;
	private Transform m_dummy_head;
	private Transform m_dummy_head_top;
	private Transform m_dummy_head_middle;
	private Transform m_dummy_head_bottom;
	private Transform m_dummy_rweapon_astd;
	private Transform m_dummy_rsheild_astd;
	private Transform m_dummy_b_lweapon_std;
	private Transform m_dummy_b_lweapon_sword_std;
	private Transform m_dummy_b_lweapon_polearm_std;
	private Transform m_dummy_b_lweapon_bow_std;
	private Transform m_dummy_b_lweapon_crossbow_std;
	private Transform m_dummy_b_lweapon_throd_std;
	private Transform m_dummy_b_lweapon_rod_std;
	private Transform m_dummy_b_rweapon_shield_std;
	private Transform m_dummy_prop_lweapon_prop;
	private Transform m_dummy_prop_rweapon_prop;
	private Transform m_dummy_mount;
	private Transform m_dummy_root;
	private Transform m_dummy_wings;

	private GameObject m_rweapon_object;
	private GameObject m_lsheild_object;
	private GameObject m_eye_object;
	private GameObject m_head_object;
	private GameObject m_head_top_object;
	private GameObject m_head_middle_object;
	private GameObject m_head_bottom_object;
	private GameObject m_mount_object;
	private GameObject m_weapon_eff;
	private GameObject m_shield_eff;

	/// <summary>
	/// Three pet effect slots; SetPetEffVisible walks all of them and skips empty ones.
	/// </summary>
	public Effect[] m_pet_eff = new Effect[3];
	
	public GameObject GetMountObject()
	{
		return m_mount_object;
	}

	/// <summary>
	/// Replaces any previous head-top object with the prefab for this ID; AttachToDummy ignores a
	/// failed load or a missing dummy.
	/// </summary>
	public void BindHeadTop(int headTopId)
	{
		if (m_head_top_object != null)
		{
			Destroy(m_head_top_object);
			m_head_top_object = null;
		}
		
		string path = "Character/player/headtop/headtop" + headTopId.ToString();
		
		m_head_top_object = OBJ.CreateObject(path, null, false);
		
		AttachToDummy(m_head_top_object, m_dummy_head_top);
	}

	public void BindHeadMiddle(int headMiddleId)
	{
		if (m_head_middle_object != null)
		{
			Destroy(m_head_middle_object);
			m_head_middle_object = null;
		}
		
		string path = "Character/player/headmiddle/headmiddle" + headMiddleId.ToString();

		m_head_middle_object = OBJ.CreateObject(path, null, false);
		
		AttachToDummy(m_head_middle_object, m_dummy_head_middle);
	}

	public void BindHeadBottom(int headBottomId)
	{
		if (m_head_bottom_object != null)
		{
			Destroy(m_head_bottom_object);
			m_head_bottom_object = null;
		}
		
		string path = "Character/player/headbottom/headbottom" + headBottomId.ToString();
		
		m_head_bottom_object = OBJ.CreateObject(path, null, false);
		
		AttachToDummy(m_head_bottom_object, m_dummy_head_bottom);
	}

	/// <summary>
	/// ID 0 leaves any current mount in place. Otherwise the old mount is destroyed, and a missing
	/// table row or prefab leaves none. The "_Model" prefab is tried before the bare path, and the
	/// Boundingbox helper mesh is hidden.
	/// </summary>
	public void BindMount(int mountId)
	{
		if (mountId != 0)
		{
			if (m_mount_object != null)
			{
				Destroy(m_mount_object);
				m_mount_object = null;
			}
			
			Data d = DataListManager.inst.GetData("PetMounts", mountId);
			
			if (d == null)
			{
				return;
			}
			
			string ss = "Character/player/pet/Pet_" + d.GetInt("Model") + "/Pet_" + d.GetInt("Model");

			string prefabPath = ss + "_Model";
			GameObject prefab = Singleton<ResManager>.inst.ResLoad(prefabPath, typeof(GameObject)) as GameObject;
			
			if(prefab==null)
			{
				prefab = Singleton<ResManager>.inst.ResLoad(ss, typeof(GameObject)) as GameObject;
			}
			
			if(!prefab)
			{
				
				return;
			}
			
			
			
			m_mount_object = Instantiate(prefab) as GameObject;
			
			Transform tempcm = m_mount_object.transform.Find("Boundingbox");
			
			if(tempcm)
				tempcm.GetComponent<MeshRenderer>().enabled=false;
						
			

			AttachToDummy(m_mount_object, m_dummy_mount);
			
		}
	}
	
	
	/// <summary>
	/// Shows inactive effects or hides all of them; empty slots are skipped.
	/// </summary>
	public void SetPetEffVisible(bool isVisible)
	{
		for(int i=0;i<3;i++)
		{
			if (m_pet_eff[i] != null)
			{
				if (isVisible && !m_pet_eff[i].gameObject.activeSelf)
				{
					m_pet_eff[i].gameObject.SetActive(true);
				}
				else if (!isVisible)
				{
					m_pet_eff[i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// With holdShield the shield effect keeps its current state while the weapon effect changes.
	/// </summary>
	public void SetWeaponEffVisible(bool isVisible, bool holdShield = false)
	{
		if (m_weapon_eff != null)
		{
			if (isVisible && !m_weapon_eff.gameObject.activeSelf)
			{
				m_weapon_eff.SetActive(true);
			}
			else if (!isVisible)
			{
				m_weapon_eff.SetActive(false);
			}
		}

		if (m_shield_eff != null)
		{
			if (!holdShield)
			{
				if (isVisible && !m_shield_eff.gameObject.activeSelf)
				{
					m_shield_eff.SetActive(true);
				}
				else if (!isVisible)
				{
					m_shield_eff.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// The component is disabled while the skill wings are attached and renderers rebound.
	/// WaitForWing later removes the wings and restores the title, which stays hidden while they
	/// play.
	/// </summary>
	public void SetSkillWings()
	{
		this.enabled = false;

		GameObject _wingObject=null;
		string path = "Character/Wings/wings_" +Info.GetJobItem(Info.jobID)+"_skill";
		_wingObject = OBJ.CreateObject(path, null, false);
		
		if(_wingObject!=null)
		{
			AttachToDummy(_wingObject,m_dummy_wings);
		}

		if(this.sm!=null)
		{
			this.sm.BindRenderer();
		}
		
		this.enabled = true;

		Animator tempAni = _wingObject.GetComponent<Animator>();
		float tempTime = tempAni.GetCurrentAnimatorStateInfo(0).length;

		if(tempAni!=null)
		{
		    StartCoroutine(WaitForWing(tempAni,_wingObject));
		}
		this.SetVisibleTitle(false);
	}

    /// <summary>
    /// Polls each frame until the layer 0 state finishes one pass (normalizedTime 1) or the
    /// animator is gone, then removes the wings and restores the title.
    /// </summary>
    IEnumerator WaitForWing(Animator animator, GameObject go)
    {
        while (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
        {
            yield return new WaitForEndOfFrame();
        }

        Destroy(go);
        SetVisibleTitle(true);
    }
	
	/// <summary>
	/// Index 0 binds the weapon plus a shield for Sword or Rod. Indices 6, 7 and 8 bind the head,
	/// middle and bottom pieces. Index 9 only records rootId. The component is disabled during the
	/// swap.
	/// </summary>
	public void GetEquip(int itemId, int equip_index,bool initShader=true)
	{
		this.enabled = false;
		switch (equip_index)
		{

            
                
        case 0:
        {
            if (m_rweapon_object != null)
            {
                Destroy(m_rweapon_object);
                m_rweapon_object = null;
            }

            if (m_lsheild_object != null)
            {
                Destroy(m_lsheild_object);
                m_lsheild_object = null;
            }

            weaponId = itemId;
            Info.weaponBL = itemId;

            // A missing Card row falls back to the default weapon model. The shield and effect
            // steps below read the same row, so Sword and Rod IDs need one.
            Data d = DataListManager.inst.GetData("Card", weaponId);

            string path;
            if (d != null)
            {
                path = "Character/Weapon/" + d.GetString("Weapon_Mod_Path");
            }
            else
            {
                path = "Character/Weapon/weapon0";
            }

            m_rweapon_object = OBJ.CreateObject(path, null, false);

            if (CheckWeaponType(itemId) == "Sword" || CheckWeaponType(itemId) == "Rod")
            {
                string path2 = "Character/Weapon/" + d.GetString("Shield_Mod_Path");

                m_lsheild_object = OBJ.CreateObject(path2, null, false);
            }

            BindWeapon();

            if(this.sm != null)
            {
                if(initShader)
                {
                    this.sm.BindRenderer();
                }
                
            }

            if (d != null)
            {

                string eff_path = d.GetString("Eff_Path");
                if (eff_path != "None" && m_rweapon_object.transform != null)
                {
                    m_weapon_eff = OBJ.CreateObject("Effect/Eff_Prefab/Eff_Weapon/" + eff_path,
                                                    m_rweapon_object.transform,
                                                    true);
                    // Toggling the new effect off and on runs its OnEnable again so it starts
                    // fresh.
                    if (m_weapon_eff != null)
                    {
                        m_weapon_eff.gameObject.SetActive(false);
                        m_weapon_eff.gameObject.SetActive(true);
                    }
                }
            
            }

            if (m_lsheild_object != null)
            {
                Data shield = DataListManager.inst.GetData("Card", weaponId);

                if (shield != null)
                {
                    string eff_path = d.GetString("Eff_Path2");

                    if (eff_path != "None" && m_lsheild_object.transform != null)
                    {
                        m_shield_eff = OBJ.CreateObject("Effect/Eff_Prefab/Eff_Weapon/" + eff_path,
                                                        m_lsheild_object.transform,
                                                        true);
                        if (m_shield_eff != null)
                        {
                            m_shield_eff.gameObject.SetActive(false);
                            m_shield_eff.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
		break;

		case 6:
            {
                // Head ID 0 falls back to the job's default "head" column.
                Info.headTopId = itemId != 0 ? itemId : DataListManager.inst.GetData("Job", Info.jobID).GetInt("head");

                BindHead(Info.headTopId);

                if (this.sm != null)
                {
                    if(initShader)
                    {
                        this.sm.BindRenderer();
                    }
                }
            }
            
		break;

		case 7:
		{
			Info.headMiddleId = itemId;

			BindHeadMiddle(itemId);
			if(this.sm!=null)
			{
				if(initShader)
				{
					this.sm.BindRenderer();
				}
			}
		}
		break;

		case 8:
		{
			Info.headBottomId = itemId;

			BindHeadBottom(itemId);
			
			if(this.sm!=null)
			{
				if(initShader)
				{
					this.sm.BindRenderer();
				}
			}
		}
		break;

		case 9:
		{
			Info.rootId = itemId;
		}
		break;
		}

		this.enabled = true;
	}


	/// <summary>
	/// DestroyImmediate removes the old head within this call, so the new one is the only head
	/// under the dummy when it is attached.
	/// </summary>
	public void BindHead(int headId)
	{
		if (m_head_object != null)
		{
			DestroyImmediate(m_head_object);
			m_head_object = null;
		}

		Info.headName = data.Name;
		string path = "Character/player/head/head" + headId;

		m_head_object = OBJ.CreateObject(path, null,false);

		if (m_head_object != null && m_dummy_head != null)
		{
			AttachToDummy(m_head_object, m_dummy_head);
			InitHeadAnim(m_head_object, path);
		}
	}

    /// <summary>
    /// Gives the head its own Animator fed from "&lt;head path&gt;_AnimationList". After 0.2 s it
    /// plays the body's current animation, or "astd" when none has been played.
    /// </summary>
    public void InitHeadAnim(GameObject obj, string animPath)
    {
        if (mObject == null)
            return;

        if (obj == null)
            return;

        string ss = animPath + "_AnimationList";
        GameObject go = Singleton<ResManager>.inst.ResLoad(ss, typeof(GameObject)) as GameObject;
        if (go == null)
            return; 

        AnimClipPath ac = go.GetComponent<AnimClipPath>();

        mHeadAnimtor = obj.GetComponent<Animator>();
        mHeadAnimtor.applyRootMotion = false;

        mHeadController = new AnimatorOverrideController();

        mHeadController.runtimeAnimatorController =
            Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Pc Base Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;

        mHeadAnimtor.runtimeAnimatorController = mHeadController;

        foreach (AnimationClip anim in ac.anims)
        {
            mHeadController[anim.name] = anim;
        }

        if (m_current_animID == "NONE")
        {
            StartCoroutine(PlayHeadAnimDelay("astd"));
        }
        else
        {
            StartCoroutine(PlayHeadAnimDelay(m_current_animID));
        }
    }

    IEnumerator PlayHeadAnimDelay(string name, float delay = 0.2f)
    {
        yield return new WaitForSeconds(delay);

        if (mHeadAnimtor != null)
        {
            mHeadAnimtor.CrossFade(name, 0f, 0, 0);
        }
    }

	/// <summary>
	/// Preview placement: bows go in the left hand, everything else in the right, the shield in the
	/// left. Parts move to the UI layer, and renderers are rebound and shown after 0.2 s.
	/// </summary>
	public void PreviewBindWeapon()
	{
		if(CheckWeaponType(weaponId) == "Bow")
		{
			AttachToDummy(m_rweapon_object, m_dummy_rsheild_astd);
		}
		else
		{
			if(CheckWeaponType(weaponId) == "Rod")
			{
				AttachToDummy(m_rweapon_object, m_dummy_rweapon_astd);
				if(!m_rweapon_object.activeSelf)
				{
					m_rweapon_object.SetActive(true);
				}
			}
			else
			{
				AttachToDummy(m_rweapon_object, m_dummy_rweapon_astd);
			}
		}

        AttachToDummy(m_lsheild_object, m_dummy_rsheild_astd);
		
		ZooUtil.ChangeLayersRecursively(m_rweapon_object.transform,LayerMask.NameToLayer("UI"));

		if(m_lsheild_object!=null)
		{
			ZooUtil.ChangeLayersRecursively(m_lsheild_object.transform,LayerMask.NameToLayer("UI"));
		}

		if(this.sm!=null)
		{
			this.sm.BindRenderer();

		    Invoke("SetRenderVisible",0.2f);	
		}
	}

	public void HideWeapon()
	{
		if (m_rweapon_object != null)
		{
            m_rweapon_object.SetActive(false);
		}

        if (m_lsheild_object != null)
		{
            m_lsheild_object.SetActive(false);
		}
	}

	public void ShowWeapon()
	{
		if (m_rweapon_object != null)
		{
			m_rweapon_object.SetActive(true);
		}
		
        if (m_lsheild_object != null)
		{
			m_lsheild_object.SetActive(true);
		}
	}

	/// <summary>
	/// Weapon placement follows the current animation. "dead" uses the prop dummies. Idle, running,
	/// dizzy and teleport animations sheath the shield on the back, outside previews, and keep the
	/// weapon at the right-hand dummy. All other animations draw both, with bows in the left hand.
	/// In town, outside previews, weapons are hidden afterwards.
	/// </summary>
	public void BindWeapon()
	{
		if(m_current_animID=="dead")
        {
            if (m_rweapon_object != null && m_dummy_prop_lweapon_prop!=null)
            {
                AttachToDummy(m_rweapon_object, m_dummy_prop_lweapon_prop);
            }

			if (m_lsheild_object != null && m_dummy_prop_rweapon_prop != null)
            {

                AttachToDummy(m_lsheild_object, m_dummy_prop_rweapon_prop);
            }	
		}
        else if( m_current_animID == "std" || m_current_animID == "run_std" || Info.IsDizzy
		        || m_current_animID == "chuansong1" || m_current_animID == "chuansong2")
		{		
			if (this.isPreviewModel)
			{
				AttachToDummy(m_lsheild_object, m_dummy_rsheild_astd);
			}
			else
			{
				AttachToDummy(m_lsheild_object, m_dummy_b_rweapon_shield_std);
			}
			
			
			if(this.CheckWeaponType(weaponId)=="Bow" && this.isPreviewModel)
			{
                AttachToDummy(m_rweapon_object, m_dummy_rsheild_astd);
			}
			else
			{
                AttachToDummy(m_rweapon_object, m_dummy_rweapon_astd);
			}

           
		}
		else
		{
            if (m_rweapon_object != null && !m_rweapon_object.activeSelf)
			{
                m_rweapon_object.SetActive(true);
			}
			
            if (m_lsheild_object != null && !m_lsheild_object.activeSelf)
			{
                m_lsheild_object.SetActive(true);
			}

			if(this.CheckWeaponType(weaponId)=="Bow")
			{
                AttachToDummy(m_rweapon_object, m_dummy_rsheild_astd);
			}
			else
			{
                AttachToDummy(m_rweapon_object, m_dummy_rweapon_astd);
			}

            AttachToDummy(m_lsheild_object, m_dummy_rsheild_astd);
		}



		if(Singleton<MapManager>.inst.IsTown() && !isPreviewModel)
		{
			HideWeapon();
		}
	}

	/// <summary>
	/// Snaps the part onto the dummy with identity local rotation and unit scale; a null part or
	/// dummy does nothing.
	/// </summary>
	private void AttachToDummy(GameObject obj, Transform dummy)
	{
		if ((obj != null) && (dummy != null))
		{
			obj.transform.parent = dummy;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
	}
   
	/// <summary>
	/// Returns the clip length so callers can time states, or 0 when inactive or when a PC lacks
	/// the clip. While a hit reaction runs, "astd", "std" and "hit" are ignored. A repeat of the
	/// current ID restarts the state only when forced. While "buff" is current, the next call only
	/// records the new ID.
	/// </summary>
	public float PlayAnim(string animID, bool isForced = false)
	{
        if (gameObject == null)
            return 0;

        if (!gameObject.activeInHierarchy)
            return 0;

		float temptime = 0;


		if (!IsHitFinish)
		{
			if (animID == "astd" || animID == "std" || animID == "hit")
				return temptime;
		}
		
		if(this.m_current_animID != animID || isForced)
		{

			if (this.overrideController[animID] != null)
			{
				temptime = this.overrideController[animID].length;
			}

			if (this.Info.isPc)
			{
				if (!( m_current_animID == animID || m_current_animID == "buff"))
				{
					if(overrideController==null || overrideController[animID]==null)
					{
						return 0;
					}

					this.mAnimator.CrossFade(animID, 0.03f);

					if (mountAnimator != null)
					{
						// Mounts mirror the rider. Attacks, swim, hit and charge keep the mount in
						// "astd", "run_std" makes it "run", "std" makes it "astd", and any other
						// ID is passed through.
						if(animID == "atk1" || animID == "atk2" || animID =="atk3" || animID == "swim" || animID=="hit" || animID == "chongfeng")
						{
							mountAnimator.CrossFade("astd", 0.03f);
						}
						else if (animID == "run_std")
						{
							mountAnimator.CrossFade("run", 0.03f);
						}else if(animID == "std")
						{
							mountAnimator.CrossFade("astd", 0.03f);
						}
						else
						{
						    mountAnimator.CrossFade(animID, 0.03f);
						}
					}
				}
				else if ( m_current_animID != "buff" )
				{
					// A forced repeat restarts the current layer 0 state from time 0 instead of
					// cross-fading.
					AnimatorStateInfo stateInfo = this.mAnimator.GetCurrentAnimatorStateInfo(0);
					int stateHash = stateInfo.nameHash;
					this.mAnimator.Play(stateHash, 0, 0f);

					if (mountAnimator!=null)
					{
						if(animID == "atk1" || animID == "atk2" || animID =="atk3" || animID == "swim" || animID=="hit" || animID == "chongfeng")
						{
							mountAnimator.CrossFade("astd", 0.03f);
						}
						else if(animID == "run_std")
						{
							mountAnimator.CrossFade("run", 0.03f);
						}else if(animID == "std")
						{
							mountAnimator.CrossFade("astd", 0.03f);
						}
						else
						{
						    mountAnimator.CrossFade(animID, 0.03f);
						}
					}  
				}
			}
			else
			{
				if (!( m_current_animID == animID || m_current_animID == "buff" ))
				{
					this.mAnimator.CrossFade(animID, 0.03f);
					// Pets cross-fade twice: first to the requested ID, then to the pet name
					// mapping (run_std to run, std to astd).
					if(Info.isPet)
					{
						if(animID == "run_std")
						{
							mAnimator.CrossFade("run", 0.03f);
						}else if(animID == "std")
						{
							mAnimator.CrossFade("astd", 0.03f);
						}
						else
						{
							mAnimator.CrossFade(animID, 0.03f);
						}
					}
				}
				else if ( m_current_animID != "buff" )
				{
					int stateHash = this.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
					this.mAnimator.Play(stateHash, 0, 0f);
					if(Info.isPet)
					{
						if(animID == "run_std")
						{
							mAnimator.CrossFade("run", 0.03f);
						}else if(animID == "std")
						{
							mAnimator.CrossFade("astd", 0.03f);
						}
						else
						{
							mAnimator.CrossFade(animID, 0.03f);
						}
					}
				}
			}
			
			// The ID is recorded before BindWeapon, which reads it to choose dummies.
			this.m_current_animID = animID;

			this.BindWeapon();

			// The head animator follows only when its controller has a clip of the same name.
			if (this.mHeadAnimtor != null)
			{
				if (this.mHeadController[animID] != null)
				{
					this.mHeadAnimtor.CrossFade(animID, 0.03f);
				}
			}	
		}

		return temptime;
	}

	private bool AvoidPlayAnim(string animID)
	{   
		return animID == "buff" || animID == "Buff";
	}

	/// <summary>
	/// Whether anything plays depends on the skill_id field, while the clip name comes from the
	/// skillid argument's "AnimationName". "buff" clips are skipped and 0 is returned.
	/// </summary>
	public float PlaySkillAnim(int skillid, bool isForced = false)
	{
        if (!gameObject.activeInHierarchy)
            return 0;

		float temptime = 0;

		if (!PLAYER.IsEmptySkillID(skill_id))
		{
			Data skillMeta = DataListManager.inst.GetData("Skill", skillid);
			string animID = skillMeta.GetString("AnimationName");
			string midAnimID = animID;
			

			if(AvoidPlayAnim(midAnimID))
			{
				return temptime;
			}
			
			if (this.m_current_animID != midAnimID || isForced)
			{

                if (!IsLegacy)
                {
                    if (this.overrideController[midAnimID] != null)
                    {
                        temptime = this.overrideController[midAnimID].length;
                    }

                    if (this.Info.isPc)
                    {
                        if (this.m_current_animID != midAnimID)
                        {
                            // The gathering animation "caiji" hides both weapon parts before it
                            // plays.
                            if (midAnimID == "caiji")
                            {
                                if (this.m_rweapon_object != null && this.m_rweapon_object.activeSelf)
                                {
                                    this.m_rweapon_object.SetActive(false);
                                }

                                if (this.m_lsheild_object != null && this.m_lsheild_object.activeSelf)
                                {
                                    this.m_lsheild_object.SetActive(false);
                                }
                            }

                          

                            // PCs play skills on templayer, and any mount holds "astd" meanwhile.
                            this.mAnimator.CrossFade(midAnimID, 0.03f, this.templayer);

                            if (mountAnimator != null)
                            {
                                mountAnimator.CrossFade("astd", 0.03f);
                            }

                        }
                        else
                        {
                            AnimatorStateInfo stateInfo = this.mAnimator.GetCurrentAnimatorStateInfo(this.templayer);
                            int stateHash = stateInfo.nameHash;
                            this.mAnimator.Play(stateHash, this.templayer, 0f);

                            if (mountAnimator != null)
                            {
                                mountAnimator.CrossFade("astd", 0.03f);
                            }
                        }
                    }
                    else
                    {
                        // Monsters cross-fade on each call. Other non-PCs restart layer 1 when the
                        // same skill repeats.
                        if (this.Info.IsMonster)
                        {
                            this.mAnimator.CrossFade(midAnimID, 0.03f);
                        }
                        else
                        {
                            if (this.m_current_animID != midAnimID)
                            {
                                this.mAnimator.CrossFade(midAnimID, 0.03f);
                            }
                            else
                            {
                                int stateHash = this.mAnimator.GetCurrentAnimatorStateInfo(1).nameHash;
                                this.mAnimator.Play(stateHash, 1, 0f);
                            }
                        }
                    }
                }
                else if (mAnimation != null)
                {
                    this.gameObject.animation.Play();
                    this.mAnimation.CrossFade(midAnimID, 0.03f);
                    temptime = this.mAnimation[midAnimID].length;
                }

				this.m_current_animID = midAnimID;
			}
		}

		return temptime;
	}

	public void PlayWrapAnim(string name, float delay = 0.2f)
	{
		StartCoroutine(PlayR(name,delay));
	}

	/// <summary>
	/// After 0.1 s, PCs play the town or combat idle and other actors play "born"; inactive objects
	/// are skipped.
	/// </summary>
	public void PlayRevive()
	{
        if (gameObject.activeSelf)
        {
            if (Info.isPc)
            {
                if (Singleton<MapManager>.inst.IsTown())
                {
                    StartCoroutine(PlayR("std", 0.1f));
                }
                else
                {
                    StartCoroutine(PlayR("astd", 0.1f));
                }
            }
            else
            {
                StartCoroutine(PlayR("born", 0.1f));
            }
        }
	}

	IEnumerator PlayR(string animStateName,float delayTime = 0.1f)
	{
		yield return new WaitForSeconds(delayTime);
		
		PlayAnim(animStateName);
	}

	/// <summary>
	/// Waits for the current clip's length ("std" when nothing played yet) before cross-fading to
	/// the new state.
	/// </summary>
	IEnumerator DoAnim(string animStateName)
	{
		float lastTime = Time.time;
		
		float curAnimLen = 
			(m_current_animID == "NONE") ? 
				overrideController["std"].length : overrideController[m_current_animID].length;

		while (Time.time - lastTime <= curAnimLen)
		{
			yield return null;
		}

		mAnimator.CrossFade(animStateName, 0.01f);
		
		m_current_animID = animStateName;
	}
	
	public void Astd()
	{
        if (gameObject.activeSelf)
        {
            StartCoroutine(pAstd());
        }
	}

	/// <summary>
	/// Raised for 0.3 s by SendAgain; UpdateAutoAttack returns early while it is set, which spaces
	/// out auto-attack requests.
	/// </summary>
	public bool SendTarget;

	public void SendAgain()
	{
        if (gameObject.activeSelf)
        {
            StartCoroutine(Again());
        }
	}
	
	IEnumerator Again()
	{
		SendTarget = true;
		yield return new WaitForSeconds(0.3f);
		SendTarget = false;
	}
	
	/// <summary>
	/// Waits one physics step before playing the combat idle.
	/// </summary>
	IEnumerator pAstd()
	{   
		yield return new WaitForFixedUpdate();
		PlayAnim("astd");
	}

    private int m_attack_speed = 0;
	public void SetAttackSpeed(int attack_speed)
	{
		m_attack_speed = attack_speed;
	}

	/// <summary>
	/// m_attack_speed is in milliseconds: 800 gives 0.8 s. When it is 0, BasicASPD from the actor's
	/// table is written into Info.nature.
	/// </summary>
	public float GetAttackTime()
	{
		if (m_attack_speed == 0)
		{
		    if (Info.IsMonster)
		    {
		        Info.nature[NatureType.attackSpeed] = monsterData.GetInt("BasicASPD");
		    }
		    else if (Info.isPet)
		    {
		        Info.nature[NatureType.attackSpeed] = petData.GetInt("BasicASPD");
		    }
		    else if (Info.isPc)
		    {
		        Info.nature[NatureType.attackSpeed] = jobData.GetInt("BasicASPD");
		    }
            else if (Info.isDerive)
            {
                Info.nature[NatureType.attackSpeed] = deriveData.GetInt("BasicASPD");
            }
            else if (Info.IsTrigger)
            {
                Info.nature[NatureType.attackSpeed] = npcData.GetInt("BasicASPD");
            }
		}
		
		return m_attack_speed * 0.001f;
	}
	#endregion

	#region Hit
	/// <summary>
	/// Queues a hit to land after hit_delay seconds. Kinds 1 and 2 take the attacker's normal or
	/// critical hit effect. Suit-wearing attackers use the Action row of their base job for this.
	/// Kinds 3 and 4 take the passed effect, and any non-empty hit_effect argument overrides the
	/// others.
	/// </summary>
	public void OnHit(float hit_delay, 
		Actor attacker, 
		KeyValuePair<int, int> damage, 
		int left_hp, 
		bool is_dead,
		string hit_effect = "",
		bool hit_by_buff = false)
	{
		HitInfo info = new HitInfo();
		info.left_time = hit_delay;
		if (attacker == null)
		{
		    info.attacker_id = 0;
		}
		else
		{
		    info.attacker_id = attacker.Info.id;
		}

		info.left_hp = left_hp;
		info.is_dead = is_dead;
		info.hit_by_buff = hit_by_buff;

		if (attacker != null)
		{
			if (attacker.Info.rootId != 0)
			{
				// actionData is a field, so the last suit attacker's row stays cached between
				// calls.
				actionData = DataListManager.inst.GetData("Action", attacker.Info.GetJob(attacker.Info.jobID));
			}

			if (damage.Value == 1)
			{
				if (attacker.Info.rootId != 0)
				{
					info.hit_effect = actionData.GetString("hitEffect");
				}
				else
				{
					info.hit_effect = attacker.data.GetString("hitEffect");
				}
			}
			else if (damage.Value == 2)
			{
				if (attacker.Info.rootId != 0)
				{
					info.hit_effect = actionData.GetString("CriticalhitEffect");
				}
				else
				{
					info.hit_effect = attacker.data.GetString("CriticalhitEffect");
				}
			}
			else if (damage.Value == 3)
			{
				info.hit_effect = hit_effect;
			}
			else if (damage.Value == 4)
			{
				info.hit_effect = hit_effect;
			}		
		}
		else
		{
			if (damage.Value == 3)
			{
				info.hit_effect = hit_effect;
			}
			else if (damage.Value == 4)
			{
				info.hit_effect = hit_effect;
			}	
		}

		if (hit_effect != string.Empty)
		{
			info.hit_effect = hit_effect;
		}

		info.damage = damage;
		
		m_hit_list.Add(info);
	}

	/// <summary>
	/// Counts down pending hits in order and applies at most one per call. Entries after the one
	/// applied are not counted down this call.
	/// </summary>
	private void ProcessHit(float deltaTime)
	{
		for ( int i = 0; i < m_hit_list.Count; ++i)
		{
			HitInfo info = m_hit_list[i];
			info.left_time -= deltaTime;

			if (info.left_time <= 0.0f)
			{
				OnHit(info);

				m_hit_list.Remove(info);
				break;
			}
		}
	}
	
	/// <summary>
	/// Heals (kind 3) set HP to the reported value. Other kinds can only lower it: at 500 HP, a
	/// reported 520 keeps 500 and a reported 300 gives 300. A death flag forces 0.
	/// </summary>
	private void OnHit(HitInfo hitInfo)
	{
		if (hitInfo.damage.Value == 3)
		{
			Info.nature[NatureType.CAL_HP] = hitInfo.left_hp;
			Info.hp = hitInfo.left_hp;
		}
		else
		{
			Info.nature[NatureType.CAL_HP] = hitInfo.left_hp >= Info.hp ? Info.hp : hitInfo.left_hp;
			Info.hp = hitInfo.left_hp >= Info.hp ? Info.hp : hitInfo.left_hp;
		}

		if (hitInfo.is_dead)
		{
		    Info.hp = 0;
			Info.nature[NatureType.CAL_HP] = 0;
		}

		UpdateDungeonCondition(Info.hp, (int)Info.nature[NatureType.PRO_MAX_HP]);
		
		Actor attacker = null;
		if (hitInfo.attacker_id != 0)
		{
			attacker = Singleton<CharacterManager>.inst.GetActor(hitInfo.attacker_id);
			UpdateFamilyDungeon(hitInfo.attacker_id, hitInfo.damage.Key);
		}

		// Monsters turn to face a living attacker when hit.
		if (attacker != null
			&& attacker.State != CharacterState.DEAD
			&& Info.IsMonster)
		{
			SetForward(Pos, attacker.Pos);
		}

		// Hits without an attacker show through BossDamage. Death handling runs once because of
		// AlreadyOnDead, and the killer is recorded first.
		if (hitInfo.is_dead)
		{
			if (attacker != null)
			{
				EFF.Damage(attacker, this, hitInfo.damage, hitInfo.hit_effect, hitInfo.hit_by_buff);
			}
			else
			{
				EFF.BossDamage(this, hitInfo.damage, hitInfo.hit_effect, hitInfo.hit_by_buff);
			}
			if (!AlreadyOnDead)
			{
				Killer = attacker;
				OnDead();
			}
		}
		else
		{
			if (attacker != null)
			{
                EFF.Damage(attacker, this, hitInfo.damage, hitInfo.hit_effect, hitInfo.hit_by_buff);
            }
			else
			{
                EFF.BossDamage(this, hitInfo.damage, hitInfo.hit_effect, hitInfo.hit_by_buff);
			}

			// The hit reaction plays only for positive non-heal damage on actors that accept hits.
			if (hitInfo.damage.Key > 0 && hitInfo.damage.Value != 3 && Info.isCanHit)
			{
				OnDamageHit();
			}
		}

		// An open PVP panel is refreshed first. Otherwise the local HUD or the target HUD is
		// refreshed, depending on which actor was hit.
		Panel_PVP pvp = UI.GetPanelExist<Panel_PVP>();
		if (pvp != null && pvp.IsVisible())
		{
			if(IsMyActor)
			{
				UI.GetPanel<Panel_PVP>().UpdateLife(false);
			}
			else
			{
				UI.GetPanel<Panel_PVP>().UpdateLife(true);
			}
		}
		else if (IsMyActor)
		{
			UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_PlayerHud();
		}
		else if (IsMyTarget)
		{
			if(UI.GetPanel<Panel_PlayerInfoSimple>().IsVisible_TargetHud())
			{
				UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_TargetHud();
			}
        }
	}

	/// <summary>
	/// Only in dungeon mode, and skipped for dungeon types 3 and 13 (WonderLand counts as 4). Kill
	/// goals count each monster instance once through KilledMonsterInDungeon. Damage and survival
	/// goals store HP as a percentage: 250 of 1000 gives 25. Survival key "0" means the local
	/// actor.
	/// </summary>
	public void UpdateDungeonCondition(float curHP, float maxHP)
	{
		if (PLAYER.IsInDungeonMode())
		{
			int DungeonType = -1;

			if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
			{
				DungeonType = 4;
			}
			else if(PLAYER.CurDungeonInfo!=null)
			{
				DungeonType = PLAYER.CurDungeonInfo.DungeonType;
			}

			switch(DungeonType)
			{
			case 3:
			case 13:
				return;
			default:
				break;
			}


			Dictionary<PLAYER.VictoryCondition, PLAYER.ConditionRes>.Enumerator iter =
				PLAYER.CurVictoryCondtion.GetEnumerator();
			
			while (iter.MoveNext())
			{
				PLAYER.VictoryCondition key = iter.Current.Key;
				
				if (key.Type == PLAYER.VictoryConditionType.Killl &&
					Info.IsMonster && 
					monsterData.Name == key.Name)
				{
					if (!PLAYER.KilledMonsterInDungeon.Contains(GetInstanceID()))
					{
						
						if (curHP <= 0.0f)
						{
							key.CurParam++;
							PLAYER.KilledMonsterInDungeon.Add(GetInstanceID());
						}
					}
				}
				else if (key.Type == PLAYER.VictoryConditionType.Damage &&
						Info.IsMonster && 
						monsterData.Name == key.Name)
				{
					float ss = (float) curHP / (float) maxHP;
					key.CurParam = ss * 100;
				}
				else if (key.Type == PLAYER.VictoryConditionType.Survival )
				{
					if ( (key.Name == "0" && IsMyActor) || (Info.IsTrigger && npcData.Name == key.Name) )
					{
						float ss = (float)curHP / (float)maxHP;
						key.CurParam = ss * 100;
					}
				}
			}

            UpdateLimitAreaInfo(curHP);
		}

	}

	/// <summary>
	/// Only in dungeon type 21 with a boss target. Each PC attacker's damage is summed by uid, with
	/// negatives counted as 0. The local player's running total is copied into the current entry
	/// before the battle info refreshes.
	/// </summary>
	private void UpdateFamilyDungeon(int attackerId,int damage)
	{
        int DungeonType = -1;

        if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
        {
            DungeonType = 4;
        }
        else if (PLAYER.CurDungeonInfo != null)
        {
            DungeonType = PLAYER.CurDungeonInfo.DungeonType;
        }

        if (DungeonType == 21)
        {
            FamilyDungeonManager fdm = FamilyDungeonManager.Inst;

            if (this.Info.isBoss)
            {
                Share.Actor_Info a_info = Singleton<CharacterManager>.inst.GetActorInfo(attackerId);
                if (a_info != null)
                {
                    if (a_info.isPc)
                    {
                        damage = damage <= 0 ? 0 : damage;

                        if (!fdm.BattleMem.ContainsKey(a_info.uid))
                        {
                            fdm.BattleMem.Add(a_info.uid, new FamilyDungeonManager.DamageInfo());
							
							fdm.BattleMem[a_info.uid].Damage = (ulong)damage;
							fdm.BattleMem[a_info.uid].Name = a_info.name;
						}
						else
						{
							fdm.BattleMem[a_info.uid].Damage += (ulong)damage;
                        }

                        if (a_info.uid == PLAYER.CurrentActorInfo.uid)
                        {
							fdm.Infos[fdm.CurId].MSingleDamage = fdm.BattleMem[a_info.uid].Damage;
                        }

                        fdm.UpdateBattleInfo(fdm.CurId);
                    }
                }
            }
        }

	}

    /// <summary>
    /// At zero HP every limit area's monster count is updated for this actor.
    /// </summary>
    private void UpdateLimitAreaInfo(float hp)
    {
        if (hp <= 0)
        {
            foreach (MapManager.LimitArea area in Singleton<MapManager>.inst.LimitList)
            {
                PLAYER.UpdateLimitAreaMonsterCnt(this, area);
            }
        }
    }

	/// <summary>
	/// Plays the hit animation only from IDLE and when no reaction is running. IsHitFinish then
	/// stays false until CheckHitFinish has counted onHitAnimTime.
	/// </summary>
	private void OnDamageHit()
	{
		if (State == CharacterState.IDLE)
		{
			if (IsHitFinish)
			{
                PlayAnim("hit",true);
			    IsHitFinish = false;
			}
		}
	}

	/// <summary>
	/// Forces the DEAD state and interrupts effects. For the local PC it closes open flag-grab and
	/// score panels, clears buffs and controls when revival is allowed, and in dungeons picks what
	/// follows. The local player's own pet reports its death.
	/// </summary>
	public void OnDead()
	{
		AlreadyOnDead = true;
		
		ChangeState(CharacterState.DEAD, true);
		
		EFF.InterruptEffectFromActor(this,1);
		
		if(Info.isPc)
		{
			if (Info.id == PLAYER.current_character_Id)
			{
				//死亡时，关闭收集箱子界面
				if (UI.IsPanelVisible<Panel_FlagGrab>())
				{
					UI.GetPanel<Panel_FlagGrab>().SetVisible(false);
					m_is_playingskill=0;
					IsCollectFlag=false;
				}

				if(FamilyBattleManager.inst.isInFamilyWar)
				{
					if (UI.IsPanelVisible<Panel_FamilyBattleScoreLoading>())
					{
						m_is_playingskill = 0;

						FamilyBattleManager.inst.isScoreLoading = false;

						UI.SetVisiblePanel<Panel_FamilyBattleScoreLoading>(false, false);
					}
				}

                //复活
                if (PLAYER.CanRevive)
                {
                    //死亡时，自己的buff会消失
                    Info.BuffClear();
                    // Control flags are switched off here with zero duration.
                    PLAYER.CurrentActorInfo.SetControlInfo(Share.Actor_Info.ControlType.NOTMOVE, 0.0f,false);
                    PLAYER.CurrentActorInfo.SetControlInfo(Share.Actor_Info.ControlType.NOTATTACK, 0.0f,false);
                    PLAYER.CurrentActorInfo.SetControlInfo(Share.Actor_Info.ControlType.NOTSKILL, 0.0f,false);

                    UI.SetVisiblePanel<Panel_Dead>(true, true);
                }
                
                if (PLAYER.IsInDungeonMode())
                {
                    // Arena and the listed dungeon types show no extra panel. Other dungeons
                    // without revival show the fail panel, except type 19, which ends the dungeon
                    // and stops auto-hunt at once.
                    if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Arena ||
                        (PLAYER.CurDungeonInfo != null &&
                        (PLAYER.CurDungeonInfo.DungeonType == 13 ||
                         PLAYER.CurDungeonInfo.DungeonType == 12 ||
                         PLAYER.CurDungeonInfo.DungeonType == 14 ||
                        PLAYER.CurDungeonInfo.DungeonType == 9 ||
                         PLAYER.CurDungeonInfo.DungeonType == 10 ||
                         PLAYER.CurDungeonInfo.DungeonType == 11 ||
						 PLAYER.CurDungeonInfo.DungeonType == 15)))
                    {
                        
                    }
                    else
                    {
                        if (!PLAYER.CanRevive)
                        {
                            //讨伐等玩法死亡时弹出面板
                            int DungeonType = -1;
                            
                            if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
                            {
                                DungeonType = 4;
                            }
                            else if (PLAYER.CurDungeonInfo != null)
                            {
                                DungeonType = PLAYER.CurDungeonInfo.DungeonType;
                            }

                            if (DungeonType != 19)
                            {
                                Panel_DungeonFail pdf = UI.GetPanel<Panel_DungeonFail>();

                                pdf.Init(false);

                                pdf.SetVisible(true);
                            }
                            else
                            {
                                PLAYER.SendDungeonEnd();
                                PLAYER.SetDungeonEnd();
                                PLAYER.DisableAutoHuntMode();
                                if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
                                {
                                    PLAYER.ResetAuto(false);
                                }
                            }
                        }
                    }
                }
			}
			else if (Info.id == Panel_Arena.myId)
			{
				Panel_Arena.deadInJJC = true;
			}
		}
		

        // The pet death request and its timestamp are sent only once the server battle has
        // started; the HUD pet icon updates regardless.
        if (Info.isPet && Info.owner_instance_id == PLAYER.CurrentActorInfo.id)
        {
            if (ServerBattle.ServerEntry.inst.IsStart)
            {
                GAME_REQ.Requeset_PetDead(Info.pet_uid);

                //死亡时间记录
                for (int i = 0; i < PLAYER.m_pet_list.Count; i++)
                {
                    if (PLAYER.m_pet_list[i].Uid == Info.pet_uid)
                    {
                        PLAYER.m_pet_list[i].DeadTime = Singleton<RefreshTimer>.inst.GetSyncTime().ToString();
                    }
                }
            }

            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().SetPetDie(true);
        }
	}

	/// <summary>
	/// Clears the target, tells the server about the idle state, then forces IDLE locally.
	/// </summary>
	public void ChangeToIdle()
	{
		SetTarget(null);
		NET.GAME_REQ.Request_ChangeState(PKS_CZ_CHANGE_STATE.CharacterState.IDLE);
		ChangeState(CharacterState.IDLE, true);
	}
    
	/// <summary>
	/// Moves to pos, restores HP to PRO_MAX_HP and clears the death guard. BindPosition(true)
	/// copies cPos into the map position and transform.
	/// </summary>
	public void Revive(Vec2 pos)
	{
		SetTarget(null);
		ChangeState(CharacterState.IDLE, true);
	
		Info.cPos = pos;
		Info.dPos = pos;
		Pos.x = Info.cPos.x;
		Pos.y = Info.cPos.y;
		AlreadyOnDead = false;


		BindPosition(true);
		Info.hp = (int)Info.nature[NatureType.PRO_MAX_HP];
        
		Info.nature[NatureType.CAL_HP] = Info.hp;
		
		OnRevive();
	}

	/// <summary>
	/// Length of the override clip with that name, or 0 when missing.
	/// </summary>
	public float GetAnimLen(string anim)
	{
		float time = 0.0f;
		
		if (this.overrideController[anim] != null)
		{
			time = this.overrideController[anim].length;
		}
		
		return time;
	}
	#endregion


	#region SKILL
	
	/// <summary>
	/// 目標列表
	/// </summary>
	private List<Share.Actor_Info> targetList = new List<Share.Actor_Info>();
	public List<Share.Actor_Info> TargetList
	{
		get
		{
			return this.targetList;
		}
	}

	public Share.Actor_Info TargetInfo
	{
		get
		{
			return m_target_info;
		}
	}

	/// <summary>
	/// Resolved by ID through CharacterManager on each access; only the info record is stored.
	/// </summary>
	public Actor TargetActor
	{
		get
		{
			Actor actor = null;
			if(m_target_info != null)
			{
				actor = Singleton<CharacterManager>.inst.GetActor(m_target_info.id);
			}
			return actor;
		}

	}
	
	/// <summary>
	/// 設定目標
	/// </summary>
	/// <param name="actorInfo">Actor info.</param>
	public void SetTarget(Share.Actor_Info actorInfo = null)
	{
		Share.Actor_Info old_actor = m_target_info;
		m_target_info = actorInfo;

		if (IsMyActor)
		{
			UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_TargetHud();
			if (old_actor != m_target_info)
			{
				UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Buff();
			}
		}
	}

	/// <summary>
	/// 設定目標(不通知伺服器，僅供設定舊值用)
	/// </summary>
	public void SetTargetInfo(Share.Actor_Info actorInfo)
	{
		m_target_info = actorInfo;
	}

	/// <summary>
	/// Appends the damaged targets. For skill "2215" a copy is then appended again in random order,
	/// taking entries out of a temporary list one by one.
	/// </summary>
	public void SetTargetList(string skillID, List<PKS_ZC_DAMAGE> damageList)
	{
		foreach (PKS_ZC_DAMAGE damage in damageList)
		{
			Share.Actor_Info info = Singleton<CharacterManager>.inst.GetActorInfo(damage.target_id);
			targetList.Add(info);
		}

        if (skillID == "2215")
        {
            List<Share.Actor_Info> tempList = new List<Share.Actor_Info>();
            tempList.AddRange(targetList);

            System.Random ran = new System.Random(DateTime.Now.Millisecond);
            while (tempList.Count > 0)
            {
                int idx = ran.Next(0, tempList.Count - 1);
                Share.Actor_Info info = tempList[idx];
                tempList.Remove(info);

                targetList.Add(info);
            }
        }
	}

	public void ResetTargetList()
	{
		targetList.Clear();
	}

	private Share.Actor_Info m_target_info = null;
	
	/// <summary>
	/// 檢查目標是否有效
	/// </summary>
	public void ProcessCheckTarget()
	{
		if (IsMyActor)
		{
			if (UI.GetPanel<Panel_PlayerInfoSimple>().IsVisible_TargetHud())
            {
                if ( TargetActor == null )
                {
                    SetTarget(null);
                }
            }
		}
	}

	private float scale = 1.0f;
	/// <summary>
	/// Non-zero while a skill plays; Update ends it at casting_time, and StopSkillAnimEffect resets
	/// it. Value 3 changes run animations and suspends auto-attack.
	/// </summary>
	public int m_is_playingskill;
	public bool IsCollectFlag;
	public bool IsPlayingSkillAnim;
	public bool IsPlayingAttackAnim;
	public float DeltaAnimTime;
	public float BreakAnimTime = 2.0f;
	public float deltaSkillTime;
	private Data mEffectData;
	private Effect mSkillEffect;
	private float mDeltaUpdateTime;
	public bool SearchMonster;
	public float HitAnimTime;
	/// <summary>
	/// False while a hit reaction plays; PlayAnim ignores idle and hit requests until
	/// CheckHitFinish sets it back.
	/// </summary>
	public bool IsHitFinish = true;
	private GameObject jtgo;
	private GameObject jtgo_outrange;
	private GameObject jtgo_inrange;
	private Effect Effect_range;
	private Effect Effect_powerful;
	private Data skill_info;
	private int isNeedTarget;
	private float skill_range;
	private float skill_castrange;
	private float skill_width;
	private float skill_pan;
	public float deltaTime;
	private float power_time;
	private float casting_time;
	public int skillType;
	private float lasting_time;
	public float startSkillTime;
	private Vector3 skill_input = new Vector3();
	public int skill_id;
	private int curSkillStep;
	private float delay;
	
	/// <summary>
	/// 目前技能
	/// </summary>
	/// <value>The skill.</value>
	public int Skill_Id
	{
		get
		{
			if (m_skill == null)
				return 0;
			
			return m_skill.skill_id;
		}

		set
		{
			m_skill.skill_id = skill_id = value;
		}
	}
	/// <summary>
	/// 目前技能資訊
	/// </summary>
	private PKS_ZC_CHARACTER_SKILL m_skill;
	
	/// <summary>
	/// 設定技能
	/// </summary>
	/// <param name="msg">Message.</param>
	public void SetSkill(PKS_ZC_CHARACTER_SKILL msg)
	{
		m_skill = msg;
	}

	/// <summary>
	/// 播放技能
	/// </summary>
	public void PlaySkill(int skillID = -1)
	{
		if (m_skill != null || skillID != -1)
		{
			Data skill;

			if (skillID == -1)
			{
				skill = DataListManager.inst.GetData("Skill", m_skill.skill_id);
			}
			else
			{
				skill = DataListManager.inst.GetData("Skill", skillID);
			}

			//	当前技能分段数
			//	当前技能延迟释放时间
			int splitCount = skill.GetInt("Split_Count");
			float splitTick = skill.GetFloat("Split_Tick");
			
			this.casting_time = skill.GetFloat("CastingTime");
			this.lasting_time = skill.GetFloat("LastingTime");
			this.power_time = skill.GetFloat("PowerTime");
			string effectCaster = skill.GetString("Effect_Caster");
			string effectTarget = skill.GetString("Effect_Missile");
			string effectCaster2 = skill.GetString("Effect_Caster2");

			Quaternion rotation = transform.rotation;
			
			Data effectdata;
			Data _effectdata2;
			Data _effectdata3;
            
            string effKey = string.Empty;
            string midEffKey = string.Empty;
            string lateEffKey = string.Empty;
            CheckCameraShake(skill);
            Vector3 hitPoint;
			if (effectCaster != "None")
			{
				effectdata = DataListManager.inst.GetData("Effect", (((skill.ID*10) + 1).ToString()));
                effKey = (((skill.ID * 10) + 1)).ToString();
			}

			if (effectTarget != "None")
			{
				_effectdata2 = DataListManager.inst.GetData("Effect", (((skill.ID*10) + 2).ToString()));
                lateEffKey = (((skill.ID * 10) + 2)).ToString();
			}

			if (effectCaster2 != "None")
			{
				_effectdata3 = DataListManager.inst.GetData("Effect", (((skill.ID*10) + 3).ToString()));
                midEffKey = (((skill.ID * 10) + 3)).ToString();
			}

			
			startSkillTime = Time.time;

			if (effectCaster != "None")
			{
				if(skill.GetInt("Effect_Type") == 1)
				{
					// Target- or position-started skills spawn at the player's input point; others
					// spawn 1 unit above the actor.
					if(skill.GetString("Start") == "Target" || skill.GetString("Start") == "Position")
					{
						hitPoint = PLAYER.input_point;
					}
					else
					{
						hitPoint = View_Pos;
						hitPoint.y += 1.0f;
					}
					
					EFF.PlayEffect(effectCaster, hitPoint, rotation, casting_time);
				}
				else
				{
					Actor actor1 = null;
					actor1 = Singleton<CharacterManager>.inst.GetActor(Info.id);
					//effectCaster Type1
					Data _data = DataListManager.inst.GetData("Effect", effKey);
					float delay = 0.0f;

					if (_data == null)
						return;

					delay = _data.GetFloat("Delay");
					int skilltype1 = skill.GetInt("Effect_Type1");
					
					StartCoroutine(DoSkillEffect(delay, actor1,effKey,skill, skilltype1));
				}
			}

			if (effectCaster2 != "None")
			{
				if(skill.GetInt("Effect_Type") == 1)
				{
					if(skill.GetString("Start") == "Target" || skill.GetString("Start") == "Position")
					{
						hitPoint = PLAYER.input_point;
					}
					else
					{
						hitPoint = View_Pos;
						hitPoint.y += 1.0f;
					}
					
 					EFF.PlayEffect(effectCaster2,hitPoint,rotation,casting_time);
				}
				else
				{
					Actor actor2 = null;
					actor2 = Singleton<CharacterManager>.inst.GetActor(Info.id);
					//effectCaster2 Type3
					Data _data = DataListManager.inst.GetData("Effect", midEffKey);
					float delay = 0.0f;

					if (_data == null)
						return;

					delay = _data.GetFloat("Delay");
					int skilltype3 = skill.GetInt("Effect_Type3");
					
					StartCoroutine(DoSkillEffect(delay, actor2, midEffKey, skill, skilltype3));
				}
			}

			if (effectTarget != "None")
			{
				if(skill.GetInt("Effect_Type") == 1)
				{
					if(skill.GetString("Start") == "Target" || skill.GetString("Start") == "Position")
					{
						hitPoint = PLAYER.input_point;
					}
					else
					{
						hitPoint = View_Pos;
						hitPoint.y += 1.0f;
					}
					
					EFF.PlayEffect(effectTarget, hitPoint,rotation,casting_time); 
				}
				else
				{
					Actor actor3 = null;
					actor3 = Singleton<CharacterManager>.inst.GetActor(Info.id);
					//effectTarget Type2
					Data _data = DataListManager.inst.GetData("Effect", lateEffKey);
					float delay = 0.0f;

					if (_data == null)
						return;

					delay = _data.GetFloat("Delay");
					int skilltype2 = skill.GetInt("Effect_Type2");
					
					StartCoroutine(DoSkillEffect(delay, actor3, lateEffKey, skill, skilltype2));
				}

			}
		}
	}
	
	public void ProcessDamageList(List<PKS_ZC_DAMAGE> damage, string effect, float delay)
	{
		OnDamageTargets(damage,effect, delay);
	}
	
	/// <summary>
	/// Appends to the list that DoTargetDamage consumes.
	/// </summary>
	public void SaveDamageList(List<PKS_ZC_DAMAGE> damageList)
	{
		damageList.ForEach((PKS_ZC_DAMAGE p) =>
		                   {
			this.damageList.Add(p);
		});
	}

	private List<PKS_ZC_DAMAGE> damageList = new List<PKS_ZC_DAMAGE>();
	/// <summary>
	/// Per-target FIFO of buff damage ticks, filled by SaveBuffDamageList and drained by
	/// DoTargetBuffDamage.
	/// </summary>
	private Dictionary<int, Queue<PKS_ZC_DAMAGE> > buffDamageDic = new Dictionary<int, Queue<PKS_ZC_DAMAGE> >();
	

	public void SaveBuffDamageList(List<PKS_ZC_DAMAGE> damageList)
	{
		foreach ( PKS_ZC_DAMAGE damage_item in damageList)
		{
			// 있다면
			if (buffDamageDic.ContainsKey(damage_item.target_id))
			{
				buffDamageDic[damage_item.target_id].Enqueue(damage_item);
			}
			// 신규
			else
			{
				Queue<PKS_ZC_DAMAGE> list = new Queue<PKS_ZC_DAMAGE>();
				list.Enqueue(damage_item);
				
				buffDamageDic.Add(damage_item.target_id, list);
			}
		}
	}

	public void ClearDamageList()
	{
		damageList.Clear();
	}

	public void ClearBuffDamageList(int key)
	{
		buffDamageDic.Remove(key);
	}

	// 효과들을 코루틴으로 만들어서 딜레이 처리하게만든다.
	// 진짜 이펙트 출력은 이곳에서 이루어진다.
	private IEnumerator DoSkillEffect(float delayTime, Actor actor, string fxName, Data skillInfo,int skilltype)
	{
		yield return new WaitForSeconds(delayTime);

		switch (skilltype)
		{
		case 2:
            mSkillEffect = EFF.Effect2(actor, fxName, 0f, false, false);
			break;
		case 3:
			EFF.Effect3(actor, fxName, 0f);
			break;
		case 4:
			EFF.Effect4(actor, fxName, 0f);
			break;
		case 5:
			EFF.Effect5(actor, fxName, 0f);
			break;
		case 6:
			int _deriveID = -1;
			foreach(PKS_ZC_DERIVE_INFO derive in Singleton<CharacterManager>.inst.tempderive)
			{
				if (derive != null && derive.owner_instance_id == actor.Info.id)
				{
					_deriveID = derive.instance_id;
				}
			}

			Actor _actor1 = Singleton<CharacterManager>.inst.GetActor(_deriveID);
			
			EFF.Effect4(_actor1, fxName, 0f);	
			
			Singleton<CharacterManager>.inst.RemoveFromTempDerive(_deriveID);
			break;
		case 7:
		{
			int splitCount = skillInfo.GetInt("Split_Count");
			float splitTick = skillInfo.GetFloat("Split_Tick");

			StartCoroutine(DoEffect4(actor, fxName, splitCount, delayTime, splitTick));
			break;
		}		
		}
	}

	/// <summary>
	/// The first effect plays at once and the rest once more than splitTick has passed each: 3
	/// splits with a 0.5 s tick fire at 0 s, just after 0.5 s and just after 1 s.
	/// </summary>
	private IEnumerator DoEffect4(Actor actor, string fxName, int splitCount, 
		float delayTime, float splitTick)
	{
		float lastTime = Time.time;
		EFF.Effect4(actor, fxName, 0f);
		
		while (splitCount - 1 > 0)
		{
			if (Time.time - lastTime > splitTick)
			{
				EFF.Effect4(actor, fxName, 0f);
				lastTime = Time.time;
				--splitCount;
			}

			yield return new WaitForEndOfFrame();
		}
	}

    /// <summary>
    /// Only when the local player is involved during an honor battle. The attacker check comes
    /// first, so a self-kill counts as a kill. A ROYALVS local kill adds to FreedomKill and a
    /// ROYALVS local death adds to RoyalKill; other camps mirror this.
    /// </summary>
    private void CheckInHonorBattle(Actor attacker, 
                                    Actor target, 
                                    bool isDead)
    {
		if (attacker.IsMyActor || target.IsMyActor)
        {
            if (Singleton<HonorBattleManager>.inst.InBattle)
            {
                if (isDead)
                {
					if (attacker.IsMyActor)
                    {
                        Singleton<HonorBattleManager>.inst.OwnKill++;
                        if (PLAYER.campType == Util.CampType.ROYALVS)
                        {
                            Singleton<HonorBattleManager>.inst.FreedomKill += 1;
                        }
                        else
                        {
                            Singleton<HonorBattleManager>.inst.RoyalKill += 1;
                        }
                    }
                    else if (target.IsMyActor)
                    {
                        Singleton<HonorBattleManager>.inst.OwnDead++;
                        if (PLAYER.campType == Util.CampType.ROYALVS)
                        {
                            Singleton<HonorBattleManager>.inst.RoyalKill += 1;
                        }
                        else
                        {
                            Singleton<HonorBattleManager>.inst.FreedomKill += 1;
                        }
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Zero-damage entries are skipped. The amount shown is the full damage and left_hp equals
	/// hp_result, because damageNum is reduced by the same amount: damage 120 with hp_result 380
	/// gives (120, kind) and 380. Blocked and dodged hits pass an empty pair.
	/// </summary>
	private void OnDamageTargets(List<PKS_ZC_DAMAGE> target_list, string effect, float hitDelay)
	{
		foreach (PKS_ZC_DAMAGE damage in target_list)
		{
			Actor target_actor = Singleton<CharacterManager>.inst.GetActor(damage.target_id);

			if (target_actor != null)
			{
				if (damage.damage == 0)
					continue;

				int damageNum = damage.damage;
		
				int left_hp = damage.hp_result + damageNum;
				
				bool isDead = false;

				float delaytime = hitDelay;

				int lefthp = damage.damage;
				lefthp = damageNum;
				
				isDead = damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
				
				CheckInHonorBattle(this,target_actor, isDead);

				damageNum -= lefthp;
				left_hp = damage.hp_result + damageNum;

				KeyValuePair<int, int> tempDamage = new KeyValuePair<int, int>();

				if(damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
				{
					tempDamage = new KeyValuePair<int, int>(lefthp, 3);
				}
				else if (damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
				{
					tempDamage = new KeyValuePair<int, int>(lefthp,damage.is_critical ? 2 : 1);
				}
	
				target_actor.OnHit(delaytime, this, tempDamage, left_hp, isDead, effect);
			}
		}
	}
	
	/// <summary>
	/// curSkillStep counts the segments of a split skill. Targets are sorted by their offset along
	/// the actor's right axis: left to right on earlier steps or single hits, right to left on the
	/// final step of a split. Equal offsets sort nearer first.
	/// </summary>
	public void ProcessDamageListOrder(List<PKS_ZC_DAMAGE> damageList,Data skillData,string buffEffect)
	{
		curSkillStep++;

		int splitCount = skillData.GetInt("Split_Count");
		float splitTick = skillData.GetFloat("Split_Tick");
		string effectName = !string.IsNullOrEmpty(buffEffect) ?
							buffEffect : skillData.GetString("Effect_Target");
		float holdTime = skillData.GetFloat("HoldTime");
		
		if (skillData.GetInt("IsSplit") == 1 )
		{
			splitCount = Mathf.Max(1,splitCount);
		}
		else
		{
			splitCount = 1;
		}
				
		
		//不一定左优先进行攻击 根据步数  一段一段来判断 一段中内部排序    第一步 第二步。。。
		damageList.Sort(delegate(PKS_ZC_DAMAGE damageInfo1, PKS_ZC_DAMAGE damageInfo2)
                 {
					int sortnumb = 0 ;

					Actor temp1 = Singleton<CharacterManager>.inst.GetActor(damageInfo1.target_id);
					Actor temp2 = Singleton<CharacterManager>.inst.GetActor(damageInfo2.target_id);

					if (temp1==temp2)
					{
						return 0;
					}

					if (temp1==null || temp2==null)
					{
						return 0;
					}

                    Vector3 village1 = (temp1.transform.position - transform.position);

					Vector3 temp3 = village1.normalized;
					Vector3 temp4 = (temp2.transform.position - transform.position).normalized;
					
					float tempfloat1 = Vector3.Dot(transform.right, temp3);
					float tempfloat2 = Vector3.Dot(transform.right, temp4);
					
					bool flag = curSkillStep != splitCount || splitCount <= 1 ? tempfloat1 - tempfloat2 > 0 : tempfloat2 - tempfloat1 > 0;
					
					sortnumb = flag ? 1 : -1;

					if (tempfloat1 - tempfloat2 == 0)
					{
						float dis1 = Vector3.Distance(transform.position, temp1.transform.position);
						float dis2 = Vector3.Distance(transform.position, temp2.transform.position);

						sortnumb = (dis1 - dis2 >= 0) ? 1 : -1;
					}
					
					return sortnumb;
                 }  );
				
		OnDamageSkillTargetsOrder(splitCount, splitTick, effectName, damageList);
	}
	
	/// <summary>
	/// The delay field keeps growing by split_tick per target across steps: three targets with a
	/// 0.2 s tick land at 0, 0.2 and 0.4, and the next step starts at 0.6. Both counters reset once
	/// the final step is reached.
	/// </summary>
	private void OnDamageSkillTargetsOrder(int splitCount, float split_tick, string buffEffect,
		List<PKS_ZC_DAMAGE> target_list)
	{
		foreach (PKS_ZC_DAMAGE damage in target_list)
		{
			Actor target_actor = Singleton<CharacterManager>.inst.GetActor(damage.target_id);
			
			if (target_actor != null)
			{
				int damageNum = damage.damage;
				
				KeyValuePair<int, int> tempDamage = new KeyValuePair<int, int>();
				
				if(damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
				{
					tempDamage = new KeyValuePair<int, int>(damageNum, 3);
				}
				else if (damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
				{
					tempDamage = new KeyValuePair<int, int>(damageNum, damage.is_critical ? 2 : 1);
				}
				
				bool isDead = damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;

				target_actor.OnHit(delay,
									this,
									tempDamage,
									damage.hp_result,
									isDead,
									buffEffect);

				delay += split_tick;

			}
		
		}

		if (curSkillStep >= splitCount)
		{
			curSkillStep = 0;
			delay = 0.0f;
		}
	}

	public void DamageSkillTarget()
	{
		StartCoroutine(DoTargetDamage());
	}

	/// <summary>
	/// Waits until damage has been saved, then applies one entry at once and one more whenever 0.3
	/// s has accumulated. Only the final entry can carry death, and each target also starts buff
	/// tick processing. Afterwards target, target list and damage list are cleared.
	/// </summary>
	IEnumerator DoTargetDamage()
	{
		while (damageList.Count == 0)
		{
			yield return null;
		}

		float startTime = Time.time;
		float lastTime = 0f;
		bool one = true;

		int curIdx = 0;
		while (curIdx < damageList.Count)
		{

			if (one)
			{
				Actor actor_target = Singleton<CharacterManager>.inst.GetActor(damageList[curIdx].target_id);
				int left_damage = damageList[curIdx].damage;
				int damage_step = damageList[curIdx].damage;
				
				int left_hp = damageList[curIdx].hp_result + left_damage;
				
				bool isDead = false;
				
				int currentDamage = damage_step;

				if (curIdx == damageList.Count -1 )
				{
					currentDamage = left_damage;
					
					isDead = damageList[curIdx].type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
				}

				left_damage -= currentDamage;
				left_hp = damageList[curIdx].hp_result + left_damage;
				
				KeyValuePair<int, int> a = new KeyValuePair<int, int>();
				KeyValuePair<int, int> damage = a;
	
				if(damageList[curIdx].type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
				{
					damage = new KeyValuePair<int, int>(currentDamage, 3);
				}
				else if (damageList[curIdx].type != PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && damageList[curIdx].type != PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
				{
					damage = new KeyValuePair<int, int>(currentDamage, damageList[curIdx].is_critical ? 2 : 1);
				}
				
				actor_target.OnHit(0, 
				                   this,
				                   damage,
				                   left_hp, 
				                   isDead,
				                   "atk_warriorhit2");
				// target buff damage	
				StartCoroutine(DoTargetBuffDamage(actor_target.Info.id));

				++curIdx;
				lastTime = 0f;
			}
			
			lastTime += Time.deltaTime;
			
			one = lastTime >= 0.3f;
			yield return new WaitForEndOfFrame();
		}

		SetTargetInfo(null);
		SetTarget(null);

		TargetList.Clear();	


		ClearDamageList();
	}

	/// <summary>
	/// Waits until a buff tick is queued for the target. While the actor is in SKILL it applies at
	/// most one tick per second for BuffTime1 seconds, chasing the target meanwhile. The queue is
	/// dropped afterwards.
	/// </summary>
	IEnumerator DoTargetBuffDamage(int targetId)
	{
		while(buffDamageDic.Count == 0 ||
				  !buffDamageDic.ContainsKey(targetId) || buffDamageDic[targetId].Count == 0)
		{
			yield return null;
		}

		if ((State == CharacterState.SKILL && IsMyActor ) || (State == CharacterState.SKILL && !IsMyActor))
		{
			Actor _acotr = Singleton<CharacterManager>.inst.GetActor(targetId);

			float _buffTime = skill_info.GetFloat("BuffTime1");

			float startTime = Time.time;
			float lastTime = 0f;
			bool one = true;

			SetChaseTarget(_acotr.Info.id);

			while (Time.time-startTime <= _buffTime )
			{
				if (buffDamageDic.ContainsKey(targetId) && buffDamageDic[targetId].Count > 0)
				{ 
					if (one)
					{
						lastTime = 0f;
						PKS_ZC_DAMAGE damage_info = buffDamageDic[targetId].Dequeue();

						if(_acotr.Info.id == damage_info.target_id)
						{
							KeyValuePair<int, int> a = new KeyValuePair<int, int>();
							KeyValuePair<int, int> damage = a;
							
							if(damage_info.type == PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED)
							{
							}
								else if (damage_info.type == PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
							{
							}
							else if(damage_info.type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
							{
								damage = new KeyValuePair<int, int>(damage_info.damage, 3);
							}
							else 
							{
								damage = new KeyValuePair<int, int>(damage_info.damage, damage_info.is_critical ? 2 : 1);
							}
							
							bool isDead = damage_info.type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
							_acotr.OnHit(0,
								this,
								damage,
								damage_info.hp_result,
								isDead,
								string.Empty,
								true);
						}
					}
				}
				lastTime += Time.deltaTime;
				one = lastTime >= 1f;
				
				yield return new WaitForEndOfFrame();
			}
		}

		ClearBuffDamageList(targetId);
	}
	
	/// <summary>
	/// Like OnDamageTargets but with the full amount and every hit flagged as a buff hit.
	/// </summary>
	private void OnDamageBuffTargets(float hit_delay, string effect_target, List<PKS_ZC_DAMAGE> target_list)
	{
		foreach (PKS_ZC_DAMAGE damage in target_list)
		{
			Actor target_actor = Singleton<CharacterManager>.inst.GetActor(damage.target_id);
			
			if (target_actor != null)
			{
				int damageNum = damage.damage;
				
				float delaytime = hit_delay;
				
				int left_hp = damage.hp_result + damageNum;
				
				bool isDead = false;
				
				left_hp = damage.hp_result + damageNum;

				KeyValuePair<int, int> a = new KeyValuePair<int, int>();
				KeyValuePair<int, int> damage2 = a;

				if (damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
				{
					damage2 = new KeyValuePair<int, int>(damageNum, 3);
				}
				else if (damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && damage.type != PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
				{
					damage2 = new KeyValuePair<int, int>(damageNum, damage.is_critical ? 2 : 1);
				}

				isDead = damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
				target_actor.OnHit(delaytime,
					this,
					damage2,
					left_hp,
					isDead,
					effect_target,
					true);
			}
		}
	}
	
	/// <summary>
	/// buff特效的延时处理
	/// </summary>
	public void OnCheckDamageTargets(float hit_delay, List<PKS_ZC_DAMAGE> target_list, string buff_effect = "", bool hit_by_buff = false,Data skillData = null)
	{
        int Cnt = 0;

		foreach (PKS_ZC_DAMAGE damage in target_list)
		{
			Actor actor = Singleton<CharacterManager>.inst.GetActor(damage.target_id);
			
			if (actor != null)
			{
				KeyValuePair<int, int> tempDamage = new KeyValuePair<int, int>();

				if(damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED)
				{
					tempDamage = new KeyValuePair<int, int>(damage.damage, 4);
				}
                else if (damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
                {
                    tempDamage = new KeyValuePair<int, int>(damage.damage, 4);
                }
				else if(damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
				{
					tempDamage = new KeyValuePair<int, int>(damage.damage, 3);
				}
				else
				{
					tempDamage = new KeyValuePair<int, int>(damage.damage,damage.is_critical ? 2 : 1);
				}
				
				bool isDead = damage.type == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;

				actor.OnHit(hit_delay, 
					this,
					tempDamage, 
					damage.hp_result, 
					isDead, 
					buff_effect,
					hit_by_buff);
                
                Cnt++;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Counts in steps of 1/totalTime per frame rather than by elapsed time: a totalTime of 2 adds
	/// 0.5 each frame and ends after five frames.
	/// </summary>
	private IEnumerator CastingTime(float totalTime, bool casting, bool lasting)
	{
		float timeSum = 0.0f;
		
		if (casting)
		{
			while (timeSum <= totalTime)
			{
				timeSum += 1.0f / totalTime;
				yield return null;
			}
		}
		else if (lasting)
		{
			timeSum = totalTime;
			while (timeSum >= 0.0f)
			{
				timeSum -= 1.0f / totalTime;
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Ramps the scale linearly over the power window: begin 10, power 2, current 11 and scale 1.5
	/// give 0.75. Past the window the full scale applies; before it the field is unchanged.
	/// </summary>
	public void PowerfulTime(float beginTime, float currentTime, float powerTime,float scale)
	{
		if (currentTime >= beginTime && currentTime <= (beginTime + powerTime))
		{
			scale *= (currentTime - beginTime) / powerTime;
			this.scale = scale;
		}
		else if (currentTime >= (beginTime + powerTime))
		{
			this.scale = scale;
		}	
	}

	public void InterruptSkill()
	{   
		ChangeState(CharacterState.IDLE);
	}

	public void GetCastingTime(int skillid)
	{
		Data skill = DataListManager.inst.GetData("Skill", skillid);

		casting_time = skill.GetFloat("CastingTime");
	}

	public int GetSkillEnergyPoint(int skillid)
	{
		Data skill = DataListManager.inst.GetData("Skill", skillid);

		return skill.GetInt("EnergyPoint");
	}
	
	/// <summary>
	/// Per-frame order: control timers, skill end check, local animation lock, quest press,
	/// auto-attack and target release, hit reaction timer, then the skill block timer.
	/// </summary>
	private void Update()
	{
		UpdateControlStatus(Time.deltaTime);
		
		if (m_is_playingskill > 0)
		{
			if (IsMyActor)
			{
			    PLAYER.CurSkill.isPlaying = true;
			}

          

			deltaSkillTime += Time.deltaTime;

			// When the skill has no caster effect or uses Effect_Type 1, it ends at casting_time.
			// Otherwise up to ten effect rows (skill*10+1 to +10) are checked, and an
			// interruptible row ends it early once the state is neither IDLE nor SKILL.
			if (Info.IsMonster || !PLAYER.IsEmptySkillID(skill_id))
			{

				mEffectData = DataListManager.inst.GetData("Skill", skill_id);

				if (mEffectData.GetString("Effect_Caster") == "None" || mEffectData.GetInt("Effect_Type") == 1)
				{
					if (deltaSkillTime >= casting_time)
					{	
						StopSkillAnimEffect();
						ContinueAttackLastTarget();
					}
				}
				else
				{
						for (int i = 0;i<10;i++)
						{
							mEffectData = DataListManager.inst.GetData("Effect", ((skill_id * 10)+i+1).ToString());
							
							if (mEffectData == null)
							{
								break;
							}
							bool isInt = mEffectData.GetInt("IsInterrupt") == 1 ? true : false;
							if (isInt && m_currentState != CharacterState.IDLE && m_currentState != CharacterState.SKILL)
							{
								StopSkillAnimEffect();
							}
							else if (deltaSkillTime >= casting_time)
							{
								StopSkillAnimEffect();
								ContinueAttackLastTarget();
							}
						}
				}
			}
		}
		else
		{
			if (IsMyActor)
			{
			    PLAYER.CurSkill.isPlaying = false;
			}

			deltaSkillTime = 0f;
		}
       
		if (IsMyActor)
		{
			if (IsPlayingAttackAnim || IsPlayingSkillAnim)
			{
			    PLAYER.CurSkill.isPlaying = true;

				DeltaAnimTime += Time.deltaTime;
				// Attack animations release after BreakAnimTime times the attack time, 2 × 0.8 =
				// 1.6 s for 800 ms attack speed; skill animations release after BreakAnimTime
				// seconds.
				if (IsPlayingAttackAnim && DeltaAnimTime >= BreakAnimTime * GetAttackTime() || IsPlayingSkillAnim && DeltaAnimTime >= BreakAnimTime)
				{
					IsPlayingAttackAnim = false;
					IsPlayingSkillAnim = false;
					DeltaAnimTime = 0.0f;
				}
			}
			else
			{
			    PLAYER.CurSkill.isPlaying = false;

				// A pressed quest is handled only when no attack or skill animation lock is
				// active.
				if (PLAYER.curQuestInfo != null && PLAYER.curQuestInfo.Pressed == true)
				{
					ReleaseTarget();
					PLAYER.OnPressQuest();
					PLAYER.curQuestInfo.Pressed = false;
				}
			}

			// Auto-attack is suspended while a boss revive is pending and during family war.
			if (!Singleton<CharacterManager>.inst.HasBossRevive() && !FamilyBattleManager.inst.isInFamilyWar)
				UpdateAutoAttack();

		    UpdateAutoReleaseTarget();

		    Singleton<CharacterManager>.inst.CheckAutoPath_Eff();
		}

		CheckHitFinish(Time.deltaTime);

		if (tiemNotSkill >= 0)
		{
			tiemNotSkill -= 0.03f;	
		}
		else
		{
			isNotSkill = false;
			tiemNotSkill = 0f;
		}
	}
	
	/// <summary>
	/// Signed angle in degrees between the vectors' XZ projections: (1,0,0) to (0,0,1) gives sin 1,
	/// cos 0 and so 90.
	/// </summary>
	public double AngleBetween(Vector3 vector1, Vector3 vector2)
	{
		double sin = vector1.x * vector2.z - vector2.x * vector1.z;
		double cos = vector1.x * vector2.x + vector1.z * vector2.z;

		return (Math.Atan2(sin, cos) * (180 / Math.PI));
	}
	
	/// <summary>
	/// Draws the selected skill's sector in the scene view: the center line of CastRange, the two
	/// edges rotated by ±Pan/2, and lines joining the end point to each edge tip.
	/// </summary>
	private void TestPan()
	{
		if (PLAYER.CurrentActor == null)
		{
		    return;
		}

		Data data = DataListManager.inst.GetData("Skill", PLAYER.selectSkill);

		if (data == null)
		{
		    return;
		}

		Share.SkillInfo info = new SkillInfo(PLAYER.selectSkill);


		Vec2 pos = PLAYER.CurrentActor.Pos;
		Vec2 dir = new Vec2(PLAYER.CurrentActor.transform.forward.x, PLAYER.CurrentActor.transform.forward.z);

		Vec2 end = pos + dir * info.CastRange;

		Vector3 pos2 = new Vector3(pos.x, PLAYER.CurrentActor.transform.position.y, pos.y);
		Vector3 end2 = new Vector3(end.x, PLAYER.CurrentActor.transform.position.y, end.y);

		UnityEngine.Debug.DrawLine(pos2, end2);

		float pan = info.Info.GetFloat("Pan") / 2.0f;

		Quaternion rotation = Quaternion.AngleAxis(-pan, UnityEngine.Vector3.up);

		Vector3 newDir = rotation * (end2 - pos2);
		Vector3 normalDir = newDir.normalized;


		Quaternion rotation2 = Quaternion.AngleAxis(pan, UnityEngine.Vector3.up);

		Vector3 newDir2 = rotation2 * (end2 - pos2);
		Vector3 normalDir2 = newDir2.normalized;

		UnityEngine.Debug.DrawLine(pos2, pos2 + normalDir * info.CastRange, Color.green);
		UnityEngine.Debug.DrawLine(pos2, pos2 + normalDir2 * info.CastRange, Color.green);
		UnityEngine.Debug.DrawLine(end2, pos2 + normalDir2 * info.CastRange, Color.green);
		UnityEngine.Debug.DrawLine(end2, pos2 + normalDir * info.CastRange, Color.green);
	}

	/// <summary>
	/// Ends the hit reaction once onHitAnimTime seconds of the Action row have accumulated.
	/// </summary>
	private void CheckHitFinish(float deltaTime)
	{
		if (!IsHitFinish)
		{
			float time  = data.GetFloat("onHitAnimTime");

			HitAnimTime += deltaTime;

			
			if (HitAnimTime >= time)
			{
				IsHitFinish = true;
				HitAnimTime = 0f;
			}
		}
	}
	/// <summary>
	/// release target
	/// </summary>
	public void ReleaseTarget()
	{
		if (PLAYER.CurrentActor != null)
		{
			if (PLAYER.CurrentActor.TargetActor != null)
			{
				PLAYER.CurrentActor.SetTarget(null);
                PLAYER.lastSelectedActor = null;
			}
		}
	}
	
	/// <summary>
	/// The local target is dropped when it is more than 5 map units away, or when none is resolved.
	/// </summary>
	private void UpdateAutoReleaseTarget()
	{
		if (PLAYER.CurrentActor != null)
		{
			if (PLAYER.CurrentActor.TargetActor != null)
			{
				float range = (float)Vec2.GetRange(PLAYER.CurrentActor.Pos, PLAYER.CurrentActor.TargetActor.Pos);

				if (range > 5.0f )
				{
				    ReleaseTarget();
                    PLAYER.lastSelectedActor = null;
                    UI.GetPanel<Panel_PlayerInfoSimple>().notInvalidate_TargetHud();
				}
			}
			else
			{
                ReleaseTarget();

                PLAYER.lastSelectedActor = null;
                UI.GetPanel<Panel_PlayerInfoSimple>().notInvalidate_TargetHud();
			}
		}
	}

	/// <summary>
	/// Fires medicine slot 5 below 30 % HP (250 of 1000 gives 0.25) when it is unlocked and off
	/// cooldown.
	/// </summary>
	private void UpdateAutoHpMedicine()
	{
		if (!UI.IsPanelVisible<Panel_Attack>())
		{
			return;
		}

		Panel_Attack r = UI.GetPanel<Panel_Attack>();
		if(!r.gameObject.activeSelf)return;

		SkillInfo info = PLAYER.GetBasicSkillInfoBySlot(5);

		if (info != null && !info.IsLocked && !info.IsOnCD)
		{
			float hpPercent = (float)PLAYER.CurrentActorInfo.hp / (float)PLAYER.CurrentActorInfo.nature[NatureType.PRO_MAX_HP];

			if (hpPercent < 0.3f)
			{
			   r.SetAutoSkill(info.Slot, true);
			}
		}
	}

	/// <summary>
	/// Uses the first usable non-medicine basic skill in slots 0–5. In range it is set as the auto
	/// skill and the attack chain resets; out of range the player moves toward the target. Only
	/// when no skill is usable does it fall back to a basic attack, unless attacking is blocked,
	/// and set the target.
	/// </summary>
	private void DoAttack(Actor target)
	{
		bool skillfind = false;
        PLAYER.CurrentActor.StopCheckDungeonPoint();
		for (int i = 0; i < 6; ++i)
		{
			SkillInfo si = PLAYER.GetBasicSkillInfoBySlot(i);
			
            if (si != null && !si.IsOnCD && !si.IsLocked && !si.IsMedicine)
            {
				if (PLAYER.IsInSkillRange(si, PLAYER.CurrentActor, target))
				{
						//基础技能可以用
						Panel_Attack panel_ = UI.GetPanel<Panel_Attack>();
						panel_.SetAutoSkill(si.Slot, false);
						
						PLAYER.CurrentActor.Info.AttackInfo.BackToFirID();
						skillfind = true;
				}
                else
                {
					
					PLAYER.MoveToTarget(si, target);
                    return;
                }
				break;

			}

		}
		
		if (!skillfind)
		{
			if(!Info.ControlAction[(int)Share.Actor_Info.ControlType.NOTATTACK].Active)
			{
				Share.SkillInfo si = new Share.SkillInfo(PLAYER.CurrentActorInfo.AttackInfo.CurID);
				if (PLAYER.IsInSkillRange(si, PLAYER.CurrentActor, target))
				{
					SendTarget = true;
					PLAYER.AutoAttack(target.Info.id);
				}else
				{
					PLAYER.MoveToTarget(si, target);
				}
			}

			SetTarget(target.Info);
		}
	}
	
	/// <summary>
	/// Keeps the auto-hunt indicator in step with the mode. For the living local actor it then
	/// tries the current target, enemies in each usable skill's sector, the basic attack's sector,
	/// and finally the nearest enemy within 8 units. With none, dungeons move to the next point and
	/// elsewhere a message is shown.
	/// </summary>
	private void UpdateAutoAttack()
	{
        if (PLAYER.auto_hunt && Eff_AutoHunt == null)
        {
            Eff_AutoHunt = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_zhandouzhong", UI.GetRoot(),true);

            Eff_AutoHunt.transform.localScale = Vector3.one * 100;
        }else if(!PLAYER.auto_hunt && Eff_AutoHunt != null)
        {
            Destroy(Eff_AutoHunt);
        }

		if (PLAYER.CurrentActor && IsMyActor && PLAYER.auto_hunt && !IsDead)
		{
			if (IsPlayingSkillAnim || PLAYER.CurrentActor.IsSkill || SendTarget || m_is_playingskill == 3)
			{
				return;
			}
			
			if (PLAYER.CurrentActorInfo.AttackInfo.IsLongPressed)
			{
                return;
            }

            PLAYER.CurrentActor.SendAgain();

			Actor target = PLAYER.CurrentActor.TargetActor;
			
			// 타겟이 있다면,
			if ( (target!=null) && !target.Info.IsTrigger && !target.IsDead)
			{
                DoAttack(target);
                return;
			}
			
			target = null;
			bool skillfind = false;
			for (int i = 0; i < 6; ++i)
			{
				SkillInfo si = PLAYER.GetBasicSkillInfoBySlot(i);
				
                if (si != null && !si.IsOnCD && !si.IsLocked && !si.IsMedicine)
                {
                    PLAYER.SkillSearchEnemy(out target, si.Pan, si.CastRange);
					
					if (target != null)
					{
                        DoAttack(target);
                        return;
					}
				}
			}
			
			if (!skillfind)
			{
				Share.SkillInfo si = new Share.SkillInfo(PLAYER.CurrentActorInfo.AttackInfo.CurData.ID);
				PLAYER.SkillSearchEnemy(out target, si.Pan, si.CastRange);
				
				if (target != null)
				{
                    DoAttack(target);
                    return;
				}
			}
            
			if(!skillfind)
			{
				// 타겟이 없다면,
                target = Singleton<CharacterManager>.inst.GetNearestEnemyInRange(Pos, 8.0f);
			    if (target == null)
			    {
                    if (PLAYER.IsInDungeonMode())
                    {
                        PLAYER.Dungeon_MoveNextPoint();
                    }
                    else
			        {
			            UI.MessageLine(TEXT.LABEL("SearchEnemy"));
			        }

			        return;
			    }
			    else
			    {
			        DoAttack(target);
			    }
			}
		}
	}

	/// <summary>
	/// Completes a collection when the finished skill is the collect skill, through
	/// FamilyBattleManager during family war or a request otherwise; skipped while treasure
	/// hunting.
	/// </summary>
	private void CheckSendCollectDone()
	{
		if (IsMyActor && IsCollecting && CollectSkillID == skill_id && !QuestManager.IsTreasuring)
		{
            FamilyBattleManager FBM = FamilyBattleManager.inst;

            if (FBM.isInFamilyWar)
            {
                FBM.CollectItem(CollectTargetID);
            }
            else
            {
                GAME_REQ.Request_CollectDone(CollectTargetID);
            }

			IsCollecting = false;
		}
	}

	private void ContinueAttackLastTarget()
	{
	}

	/// <summary>
	/// Ends skill playback; for the local actor it also stops charge animation and may report a
	/// finished collection.
	/// </summary>
	private void StopSkillAnimEffect()
	{
		if (IsMyActor)
		{
            PLAYER.PlayingChargeAnim = false;
			CheckSendCollectDone();
		}
		
		isSkillStand = false;
		m_is_playingskill = 0;
	}

	/// <summary>
	/// Active controls count down. A control turns inactive on the frame after its duration reaches
	/// 0 or below: 0.05 s at 0.02 s per frame goes 0.03, 0.01, -0.01, then off.
	/// </summary>
	private void UpdateControlStatus(float deltaTime)
	{
		foreach (Share.Actor_Info.ControlInfo ci in Info.ControlAction.Values)
		{
			if (!ci.Active)
			{
				continue;
			}


			if (ci.Duration > 0)
			{
                ci.Duration -= deltaTime;
			}
			else
			{
				ci.Active = false;
			}
		}
	}

	/// <summary>
	/// Only for a live, active object. fun runs once per frame for lifeTime seconds, and its return
	/// value is ignored.
	/// </summary>
	public void StartInterruptEffect(float lifeTime, System.Func<bool> fun)
	{
        if (this && gameObject.activeSelf)
		StartCoroutine(DoInterruptEffect(lifeTime, fun));
	}

	private IEnumerator DoInterruptEffect(float lifeTime, System.Func<bool> fun)
	{
		float startTime = Time.time;

		while (Time.time - startTime <= lifeTime)
		{
			fun();
			yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator DropFloatingDelay(List<CardInfo> list, float delay)
	{
		yield return new WaitForSeconds(delay);

		PLAYER.CheckFastList(PLAYER.QuickEquipMode.NewItem, list);
	}


    /// <summary>
    /// 传送后开始下一个任务
    /// </summary>
	public void CheckNextAfterWrap()
	{
		if (IsMyActor && PLAYER.curQuestInfo != null)
		{
			PLAYER.DontWrap = true;

			PKS_ZC_QUEST pks = new PKS_ZC_QUEST();
			pks.complete_count = PLAYER.curQuestInfo.CurCount;
			pks.is_complete = PLAYER.curQuestInfo.IsComplete;

			Singleton<GameManager>.inst.StartCoroutine(
				QuestManager.CheckAutoContinueQuest(
				PLAYER.curQuestInfo,  
                pks, 
                true)); 

			ChangeState(CharacterState.IDLE, true);
		}
		else
		{
			ChangeState(CharacterState.IDLE, true);
		}
	}
	
	/// <summary>
	/// Waits for any skill and treasure completion to finish, then flags the quest so the local
	/// Update presses it.
	/// </summary>
	public IEnumerator DelayPressQuest(Quest quest)
	{
		while (m_is_playingskill > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		
		while (QuestManager.isTreasureComplete)
		{
			yield return new WaitForEndOfFrame();
		}
		
		PLAYER.curQuestInfo = quest;
		PLAYER.curQuestInfo.Pressed = true;
	}
	
	/// <summary>
	/// Both branches mark the actor for buff refresh; the HUD buff list refreshes at once only for
	/// the local actor or its current target.
	/// </summary>
	public IEnumerator DelayAddBuff(float time, Actor actor)
	{
		yield return new WaitForSeconds(time);

        if (PLAYER.CurrentActor != null)
        {
            if (actor.Info.id == PLAYER.current_character_Id || PLAYER.CurrentActor.TargetInfo == actor.Info)
            {
				UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Buff();
                actor.isInvalidateBuff = true;
            }
            else
            {
                actor.isInvalidateBuff = true;
            }
        }
	}

    /// <summary>
    /// Falls back to finding the indicator by its UI path when the static reference is empty.
    /// </summary>
    public static void DestroyAutoHunt()
    {
		if (!Eff_AutoHunt)
		{
            Eff_AutoHunt = GameObject.Find("UI Root/UI_effect_autoacctck(Clone)");
		}
        DestroyImmediate(Eff_AutoHunt);
    }

	#region saved buff

	/// <summary>
	/// Replays saved buff effects of types 2, 4 and 5 with their remaining time; other types are
	/// skipped, and the saved list is emptied.
	/// </summary>
	public void RecoverBuff()
	{
        if (Info.SavedBuff.Count == 0)
            return;

		foreach (Share.Actor_Info.BuffInfo buff in Info.SavedBuff)
		{
			foreach (Share.Actor_Info.EffInfo eff in buff.effList)
			{
				switch (eff.effType)
				{
				case 2:
					mSkillEffect = EFF.Effect2(this, eff.effData.Name, eff.restTime, false, false);	
					break;
				case 4:
					EFF.Effect4(this, eff.effData.Name, eff.restTime);
					break;
				case 5:
					EFF.Effect5(this, eff.effData.Name, eff.restTime);
					break;
				}
			}
		}

		Info.SavedBuff.Clear();
	}
	#endregion
	
	
	
	#region Effect

	private List<Effect> m_effects = new List<Effect>();
	private Share.MarkType m_markType;
	private GameObject m_markObject;
	public float CheckRange = 10.0f;
	private float mPreEulerAngle;
	private bool mChangeParent;
	private GameObject mSpecialEff;
	private float m_lefttime_revive;
	
	/// <summary>
	/// Advances each effect and removes those no longer alive. A null entry is removed and ends the
	/// pass for this tick.
	/// </summary>
	private void ProcessCheckEffects(float deltaTime)
	{
		for (int i = 0; i < m_effects.Count; )
		{
			Effect ef = m_effects[i];
			if (ef == null)
			{
				m_effects.Remove(ef);
				break;
			}

			ef.Process(deltaTime);
			
			if (!ef.IsAlived)
			{
				m_effects.Remove(ef);
				ef.Destroy();
			}
			else
			{
				++i;
			}
		}
	}

	private void DestroyEffects()
	{
		foreach (Effect ef in m_effects)
		{
			ef.Destroy();
		}

		m_effects.Clear();
	}

	/// <summary>
	/// Effects are children of the actor, scaled on top of their prefab scale, and moved to the
	/// Character layer; lifeTime 0 is passed through as-is.
	/// </summary>
	public void AddEffect(string path, float lifeTime = 0.0f, float scale = 1.0f)
	{
		Effect ef = EFF.CreateEffectObject(path, gameObject.transform);

		ef.transform.localScale *= (scale);
		
		if (ef != null)
		{
			ef.Play();
			ef.SetLifeTime(lifeTime);
			m_effects.Add(ef);
		}

		ZooUtil.ChangeLayersRecursively(ef.transform, LayerMask.NameToLayer("Character"));
	}

	public void AddEffect(string path, Vector3 position, float lifeTime = 0.0f, float scale = 1.0f)
	{
		Effect ef = EFF.CreateEffectObject(path, position);

		ef.transform.localScale *= scale;

		if (ef != null)
		{
			ef.Play();
			ef.SetLifeTime(lifeTime);
			m_effects.Add(ef);
		}

		ZooUtil.ChangeLayersRecursively(ef.transform, LayerMask.NameToLayer("Character"));
	}

	/// <summary>
	/// Only records the object; CheckEffectParent and SetEffectParent detach and reattach it as the
	/// actor turns.
	/// </summary>
	public void AddEffect(GameObject effect)
	{
		if (effect != null)
		{
			mSpecialEff = effect;
		}
	}
	
	public void OnLevelUp()
	{
		AddEffect("System/Eff_LevelUp", 3.0f, 1.0f);
	}

	public void OnJobChange()
	{
		AddEffect("System/Eff_JobChange", 3.0f, 1.0f);
	}

	/// <summary>
	/// Plays the revive start effect at the Bip001 bone for 3 s.
	/// </summary>
	public void OnBeginRevive()
	{
		m_lefttime_revive = 3.0f;
		
		AddEffect("System/Eff_Revival_Begin", GetDummyByName("Bip001").position, 3.0f, 1.0f);
	}

	/// <summary>
	/// Re-enables the collider, forces IDLE and resets the gauge's revive display.
	/// </summary>
	void OnRevive()
	{
		GetComponent<BoxCollider>().enabled = true;

		ChangeState(CharacterState.IDLE, true);
		if (m_gaugeBar != null)
		{
			m_gaugeBar.OnRevive();
		}
	}
	#endregion
	
	#region Emoticon
	
	/// <summary>
	/// One emoticon at a time, placed 0.4 above the label height and following view_position each
	/// tick.
	/// </summary>
	public void PlayEmoticon(int emoticon_id)
	{
		DestroyEmoticon();
		
		Data d = DataListManager.inst.GetData("Emoticon",emoticon_id);

		if (d != null)
		{
			string path = d.GetString ("Path");

			GameObject prefab = OBJ.CreateObject (path, UI.GetGroupComment (),true);

			if (prefab != null)
			{
				float height = data.GetFloat ("labelOffsetY")+0.4f;

				m_emoticon = prefab.GetComponent<Emoticon> ();

				m_emoticon.Bind (d, height);
				
				m_emoticon.SetWorldPosition(view_position);
			}

        }
	}
    //for honor
    public void PlayEmoticon(int emoticon_id,ZooGameCamera.CameraMode mode)
    {
        DestroyEmoticon();

        Data d = DataListManager.inst.GetData("Emoticon", emoticon_id);

        if (d != null)
        {
            string path = d.GetString("Path");

            GameObject prefab = OBJ.CreateObject(path, UI.GetGroupComment(), true);

            if (prefab != null)
            {
                float height = 1.5f;

                m_emoticon = prefab.GetComponent<Emoticon>();

                m_emoticon.Bind(d, height);

				m_emoticon.SetWorldPosition(view_position + new Vector3(0.0f, 0.0f, 0.0f));
            }

        }
    }
	#endregion
	
	#region Pose
	/// <summary>
	/// Dead actors and pose 0 are ignored; otherwise the pose ID is stored and POSE is requested by
	/// force.
	/// </summary>
	public void PlayPose(int pose_id)
	{
		if (IsDead)
		{
			return;
		}
		
		if (pose_id != 0)
		{
			Info.pose_id = pose_id;
			ChangeState(CharacterState.POSE, true);
		}
	}
	
	#endregion
	
	public void DestroyEmoticon()
	{
		if (m_emoticon != null)
		{
			m_emoticon.Destroy();
			m_emoticon = null;
		}
	}

	private void ProcessCheckEmoticon(float deltaTime)
	{
		if (m_emoticon != null)
		{
			m_emoticon.SetWorldPosition(view_position);
			m_emoticon.Process(deltaTime);
			
			if (!m_emoticon.IsAlived)
			{
				DestroyEmoticon();
			}
		}
	}

	GameObject mCampBattleFlag;
	public void AddCampBattleFlagTip(GameObject obj)
	{
		mCampBattleFlag = obj;
	}

	public GameObject GetCampBattleFlag()
	{
		return mCampBattleFlag;
	}

    #region Comment

    /// <summary>
    /// Replaces any comment bubble; it sits at the label height and follows view_position until its
    /// duration runs out.
    /// </summary>
    public void PlayComment(string actor_name,string comment,float duration)
    {
        DestroyComment();
                
                float height = data.GetFloat("labelOffsetY");
                string path = "UI/Comment/Comment_UI";

                GameObject prefab = OBJ.CreateObject(path, UI.GetGroupComment(), true);

                m_comment = prefab.AddComponent<Comment>();
                m_comment.Bind(actor_name,comment,height,duration);
                m_comment.SetWorldPosition(view_position);
    }

    public void DestroyComment()
    {
        if (m_comment != null)
        {
            m_comment.Destroy();
            m_comment = null;
        }
    }

    private void ProcessCheckComment(float deltaTime)
    {
        if (m_comment != null)
        {
            m_comment.SetWorldPosition(view_position);
            m_comment.Process(deltaTime);

            if (!m_comment.IsAlived)
            {
                DestroyComment();
            }
        }
    } 
    #endregion
	

	
	/// <summary>
	/// Buff visuals are shown only while the actor is visible and alive.
	/// </summary>
	void ProcessCheckBuffEffects(float deltaTime)
	{
		int buffCnt = Info.GetBuffCount();
		for (int i = 0; i < buffCnt; ++i)
		{
			Buff buff = Info.GetBuffByIndex(i);
			buff.SetVisible(this, m_isVisible && !IsDead);
		}
	}
	
	/// <summary>
	/// Returns the last effect with a matching object name, or null.
	/// </summary>
	Effect GetEffectByName(string name)
	{
		Effect effect = null;
		foreach (Effect ef in m_effects)
		{
			if (ef.gameObject.name == name)
			{
				effect = ef;
			}
		}
		
		return effect;
	}

	/// <summary>
	/// Detaches the special effect when the yaw changes by more than CheckRange degrees (10 by
	/// default) in one tick. The difference is taken without wrap-around, so going from 359 to 0
	/// counts as 359.
	/// </summary>
	void CheckEffectParent(float angle)
	{
		float diff = angle - mPreEulerAngle;
		
		mPreEulerAngle = angle;
		if (mSpecialEff != null && Mathf.Abs(diff) > CheckRange)
		{              
			mSpecialEff.transform.parent = null;
			mChangeParent = true;
		}	 
	}

	/// <summary>
	/// On the next tick after a detach, the special effect is re-parented through GetDummyByName
	/// and re-centred.
	/// </summary>
	void SetEffectParent()
	{
		if(mChangeParent == true && mSpecialEff != null)
		{
			string dummyName = string.Empty;
			if(Info.mountId != 0 && dummyName != "Dummy_Hit" && dummyName != string.Empty)
			{
				dummyName = "Qc_" + dummyName;
			}
			mSpecialEff.transform.parent = GetDummyByName(dummyName);
			mSpecialEff.transform.localPosition = Vector3.zero;
			mChangeParent = false;
		}
	}
	
	#region FSM
	/// <summary>
	/// The running state, or IDLE before the FSM exists.
	/// </summary>
	public CharacterState State
	{
		get
		{
			if (m_fsm != null)
			{
				return m_fsm.state;
			}
			else
			{
				return CharacterState.IDLE;
			}
		}
	}

	public CharacterState State_Reserved
	{
		get
		{
			return m_currentState;
		}
	}

    public CharacterState CurState
    {
        get
        {
            return m_currentState;
        }
    }

	/// <summary>
	/// m_fsm is the running state, m_currentState the requested one, and m_states the registry
	/// filled by InitFSM.
	/// </summary>
	protected IFsm m_fsm;
	protected CharacterState m_currentState;
	protected Dictionary<CharacterState, IFsm> m_states = new Dictionary<CharacterState, IFsm>();

	/// <summary>
	/// Registering a state again replaces the earlier handler; the handler is bound to this actor
	/// and its state.
	/// </summary>
	protected void AddState(CharacterState state, IFsm fsm)
	{
		if (m_states.ContainsKey(state))
		{
			m_states.Remove(state);
		}

		fsm.actor = this;
		fsm.state = state;
		m_states.Add(state, fsm);
	}
	
	/// <summary>
	/// Nine common states are registered. REVIVE is added only for monsters, PCs and derives, which
	/// can then start in WRAP (a PC mid quest-wrap, unmounting first when mounted and not masking
	/// all), in REVIVE (just born) or in IDLE.
	/// </summary>
	private void InitFSM()
	{
		AddState(CharacterState.IDLE, new State_Idle());
		AddState(CharacterState.RUN, new State_Run());
		AddState(CharacterState.CHASE, new State_Chase());
		AddState(CharacterState.ATTACK, new State_Attack());
		AddState(CharacterState.DEAD, new State_Dead());
		AddState(CharacterState.SKILL, new State_Skill());
		AddState(CharacterState.WRAP, new State_Wrap());
		AddState(CharacterState.CHARGE, new State_Charge());
		AddState(CharacterState.KNOCKFLY, new State_KnockFly());

		if ( Info.IsMonster || Info.isPc || Info.isDerive)
		{
			AddState(CharacterState.REVIVE, new State_Revive());

			if (Info.isPc && Info.WrapInfo == Share.Actor_Info.QuestWrapStatus.Process)
			{
                Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.Process;

                if (Info.mountId != 0 && !PLAYER.IsMaskAll)
                {
                    Singleton<CharacterManager>.inst.StartCoroutine(
                        Singleton<CharacterManager>.inst.PlayUnmountWrap(Info, Info.WrapInfo));
                }
                else
                {
                    ChangeState(CharacterState.WRAP, true);
                }
			}
            else if (Info.IsBorn)
            {
                ChangeState(CharacterState.REVIVE, true);
            }
			else
			{
				ChangeState(CharacterState.IDLE, false);
			}
		}
		else
		{
			ChangeState(CharacterState.IDLE, false);
		}
	}

	
	private void UpdateFSM(float deltaTime)
	{
		CheckChangeState();
		
		if (m_fsm != null)
		{
			m_fsm.OnUpdate(deltaTime);
		}
	}
	private bool m_isForced_ChangeState = false;
	
	/// <summary>
	/// Unregistered states are ignored. A pending forced request blocks non-forced ones until
	/// CheckChangeState applies it. A request for the running state is dropped unless forced.
	/// </summary>
	public void ChangeState(CharacterState newState, bool isForced = false)
	{
		if(!m_states.ContainsKey(newState))
		{
			return;
		}

		if (m_isForced_ChangeState && !isForced)
		{
			return;
		}

		if (m_fsm == null || m_fsm.state != newState || isForced )
		{
			m_isForced_ChangeState = isForced;
			m_currentState = newState;
		}
	}
	
	/// <summary>
	/// Applies the pending request. OnEnd receives the new state and OnStart the previous one; a
	/// forced request restarts even the same state.
	/// </summary>
	private void CheckChangeState()
	{
		if (m_fsm == null || m_fsm.state != m_currentState || m_isForced_ChangeState)
		{
			CharacterState lastState = CharacterState.IDLE;

			if (m_fsm != null)
			{
				lastState = m_fsm.state;
			    m_fsm.OnEnd(m_currentState);
			}

		    m_fsm = m_states[m_currentState];

			if (m_fsm != null)
		    {
                m_fsm.OnStart(lastState);
		    }

			m_isForced_ChangeState = false;
		}
	}
	#endregion
	
	#region Operation
	
	/// <summary>
	/// Multiplies deltaTime in Move, so 2 doubles movement speed.
	/// </summary>
	private float m_speed_scale = 1.0f;
	public void SetSpeedScale(float speed_scale)
	{
		m_speed_scale = speed_scale;
	}
	
	private float m_duration = 1.0f;
	public void SetDuration(float duration)
	{
		m_duration = duration;
	}

	/// <summary>
	/// "knockfly" freezes facing in SetForward(Vec2, Vec2).
	/// </summary>
	public string movetype;
	private Vector3 setForwardTemp = new Vector3();
	public float lookAngle;
	public bool NPCFlag;
	public float SkillInputPosX;
	public float SkillInputPosY;
	
	/// <summary>
	/// Inits the path.
	/// </summary>
	/// <param name="_from">_from.</param>
	/// <param name="_to">_to.</param>
	public void InitPath(Vec2 _from, Vec2 _to)
	{
		if (IsMyActor)
        {
            if (PLAYER.IsFindPathInClient || PLAYER.IsFindPathByJoystick)
            {
                m_path = Singleton<MapManager>.inst.GetPath(_from, _to);
				Vec2[] tempqueue = m_path.ToArray();
				for(int i=0;i<tempqueue.Length;i++)
				{
					StorePath.Enqueue(tempqueue[i]);
				}
                if (m_path.Count >= 2)
                {
                    m_move_from = m_path.Dequeue();
                    m_move_corner = m_path.Dequeue();
                }
                else if (m_path.Count == 1)
                {
                    m_move_from = m_path.Dequeue();
                    m_move_corner = m_move_from;
                }
            }
            else
            {
                m_path = NAVMESHUTIL.GetPath(_from, _to);
                m_move_from = _from;
                m_move_corner = m_path.Dequeue();
            }
		}
		else
		{
		    m_path = NAVMESHUTIL.GetPath(_from, _to);
		    m_move_from = _from;
		    m_move_corner = m_path.Dequeue();
		}
	}
	


	/// <summary>
	/// m_move_factor is progress 0..1 along the current segment, and m_move_factorSpeed its rate
	/// per second.
	/// </summary>
	private float m_move_factorSpeed = 0.0f;
	private float m_move_factor = 0.0f;
	private Vec2 m_move_from;
	private Vec2 m_move_corner;

	Queue<Vec2> m_path = new Queue<Vec2>();
	/// <summary>
	/// Queued by InitPath for client pathfinding and never cleared here, so it accumulates across
	/// paths.
	/// </summary>
	public Queue<Vec2> StorePath = new Queue<Vec2>();
	/// <summary>
	/// For the local actor the segment duration is speed × 0.001 × distance: default speed 320 over
	/// 10 units gives 3.2 s. Others use the duration from SetDuration. A duration of 0 or less
	/// jumps straight to the corner.
	/// </summary>
	private void InitMoveValue()
	{
		m_move_factor = 0.0f;

		if (IsMyActor)
        {
            int speed = 320;

			if(Info.nature.ContainKey(NatureType.speed))
			{
				speed = Info.nature[NatureType.speed];
			}

            float temp = speed * 0.001f * ZooUtil.GetDistance(m_move_corner, m_move_from);
            m_duration = temp;
        }

		if (m_duration > 0.0f)
		{
			m_move_factorSpeed = 1.0f / m_duration;
		}
		else
		{
			m_move_factor = 1.0f;
		}
	}
	
	/// <summary>
	/// Linear interpolation between from and corner. The factor is clamped, so the position lands
	/// exactly on the corner, which CheckMoveEnd tests by equality: halfway from (0,0) to (10,0)
	/// gives (5,0).
	/// </summary>
	public void Move(float deltaTime)
	{
		deltaTime *= m_speed_scale;

		m_move_factor += m_move_factorSpeed * deltaTime;
		float factor = Mathf.Clamp01(m_move_factor);

		m_position = m_move_from * (1.0f - factor) + m_move_corner * factor;
	}
	
	/// <summary>
	/// Arrival only checks that there is no target; distance is not considered.
	/// </summary>
	public bool CheckArriveRange()
	{
		bool isArrive = false;
		// target이 없다면, 더 갈 필요가 없다.
		if (TargetActor == null)
		{
			isArrive = true;
		}
		
		return isArrive;
	}
	
	/// <summary>
	/// Paths toward Info.dPos. With client pathfinding the local actor records its first corner in
	/// GAME_REQ.LastMovePoint; facing and run animation follow.
	/// </summary>
	public void OnMoveStart()
	{
		InitPath(m_position, Info.dPos);

		if (IsMyActor)
		{
			if (PLAYER.IsFindPathInClient || PLAYER.IsFindPathByJoystick)
			{
				Vector3 m_move_corner2 = new Vector3(m_move_corner.x, 0, m_move_corner.y);
				GAME_REQ.LastMovePoint = m_move_corner2;
			}
		}

		InitMoveValue();
		SetForward(m_move_from, m_move_corner);
		PlayRunAnim();
		
	}
	/// <summary>
	/// In town, non-transformed non-pets use "run_std". Elsewhere, skill state 3 only switches the
	/// mount to "run", once through the Mount_isMove latch, and otherwise the rider plays "run".
	/// </summary>
	public void PlayRunAnim()
	{
		if (Singleton<MapManager>.inst.IsTown() && ! isTransformer && !Info.isPet)
		{
			PlayAnim("run_std");
		}
		else
		{
			if (m_is_playingskill == 3)
			{
					if (mountAnimator != null )
					{
						if (Mount_isMove == false)
						{
							mountAnimator.CrossFade("run", 0.03f);
							Mount_isMove = true;
							Mount_isStd = false;
							
						}
				}
			}
			else
			{
				Mount_isMove = false;
				this.PlayAnim("run");
			}
		}
	}

	/// <summary>
	/// Faces the target when there is one, otherwise the first corner.
	/// </summary>
	public void OnSkillMoveStart()
	{
		InitPath(m_position, Info.dPos);
		InitMoveValue();
		if (TargetActor != null)
		{
			SetForward(m_move_from, TargetActor.m_position);
		}
		else
		{
			SetForward(m_move_from, m_move_corner);
		}
	}

	public void OnMove(float deltaTime)
	{
		Move(deltaTime);
	}

	/// <summary>
	/// 追逐狀態開始之處理
	/// </summary>
	public void OnChaseStart()
	{
		CheckChase();
		
		SetForward(m_move_from, m_move_corner);
		
		if ((Singleton<MapManager>.inst.IsTown() && ! isTransformer && !Info.isPet))
		{
			PlayAnim("run_std");
		}
		else
		{
			if (m_is_playingskill == 3)
			{
				if (mountAnimator != null )
				{
					if (Mount_isMove == false)
					{
						mountAnimator.CrossFade("run", 0.03f);
						
						Mount_isMove = true;
						Mount_isStd = false;
					}
				}
			}
			else
			{
				Mount_isMove = false;
				this.PlayAnim("run");
			}
		}
	}
	
	/// <summary>
	/// Checks the chase.
	/// </summary>
	public void CheckChase()
	{
		InitPath(m_position, TargetActor.Pos);
		InitMoveValue();
	}
	
	/// <summary>
	/// Checks the move end.
	/// </summary>
	/// <returns><c>true</c>, if move end was checked, <c>false</c> otherwise.</returns>
	public bool CheckMoveEnd()
	{
		bool isMoveEnd = false;
		
		if (m_position == m_move_corner)
		{
			if (m_path.Count != 0)
			{
				m_move_from = m_move_corner;
				m_move_corner = m_path.Dequeue();
				InitMoveValue();
				
				if (m_move_from != m_move_corner)
				{
					if (PLAYER.CurrentActor == this)
                    {
						Vector3 m_move_corner2 = new Vector3(m_move_corner.x, 0, m_move_corner.y);
						GAME_REQ.LastMovePoint = m_move_corner2;
                    }

					SetForward(m_move_from, m_move_corner);
				}
			}
			else
			{
				isMoveEnd = true;
			}
		}
		
		return isMoveEnd;
	}
	
	/// <summary>
	/// For the local actor an NPC within 3 units gets isSTD_1. Triggers face a local player within
	/// 1.3 units or return to initAngle. Auto-pathfinding ends within a 2×2 square of the
	/// destination, and treasure hunting within 10×10 starts collecting with the configured skill.
	/// </summary>
	public void OnMoveEnd()
	{
		
		if(IsMyActor)
		{
			Actor actor =Singleton<CharacterManager>.inst.GetNearestNPCInRange(Pos, 3f);
			if( actor != null && !actor.isSTD_1)
			{
				actor.isSTD_1 = true;
			}
		}

		if (Info.type == ActorType.TRIGGER)
		{
		    if (IsInRange(PLAYER.CurrentActor, 1.3f))
		    {
		        SetForward(Pos, PLAYER.CurrentActor.Pos);
		    }
		    else
		    {
		        lookAngle = Info.initAngle;
		    }
		}

		if (this == PLAYER.CurrentActor && PLAYER.isAutoPathfinding == 1 && PLAYER.autoPFType != 1
		    && Pos.IsInSquareRange(PLAYER.autoDestination, 2f, 2f))
		{
            PLAYER.isAutoPathfinding = 0;

            //寻路完成自动挂机
            if(PLAYER.curQuestInfo.IsKillType)
                UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(true);
		}

        if (IsMyActor && !PLAYER.IsInDungeon && !Singleton<JJCManager>.inst.isJJC && QuestManager.FindTreasureState && Pos.IsInSquareRange(PLAYER.autoDestination, 10, 10))
        {
            QuestManager.FindTreasureState = false;
            QuestManager.IsTreasuring = true;
            DataProperty.Data _data = DataProperty.DataListManager.inst.GetData("ActivityConfig", 1);
            INTERACTION.OnNPCCollect(null, _data.GetInt("SkillID"));
        }
	}
	
	/// <summary>
	/// Edge-to-edge test: distance 5 with target radius 1 and own radius 0.5 passes for range 3.5,
	/// since 4 ≤ 4. A null target is never in range.
	/// </summary>
	public bool IsInRange(Actor target, float range)
	{
		if (target != null)
		{
		    float dis = ZooUtil.GetDistance(target.Pos, Pos);

		    return (dis) - target.radius <= range + radius;
		}
		
		return false;
	}
	
	/// <summary>
	/// Ons the chase.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public bool OnChase(float deltaTime)
	{
		bool isArrive = false;
		
		Move(deltaTime);
		
		isArrive = CheckArriveRange();

		if ( !isArrive )
		{
			isArrive = CheckMoveEnd();
		}
		
		return isArrive;
	}

    /// <summary>
    /// Yaw in degrees, clockwise from world +Z, in the 0–360 range. A zero-length direction and
    /// "knockfly" keep the previous angle.
    /// </summary>
    public void SetForward(Vec2 start, Vec2 end)
	{
		if (movetype == "knockfly")
		{
			return;
		}
		
		Vector3 viewForward = Vector3.forward;
		
		Vec2 newForward_v2 = end - start;

		Vector3 newForward = NAVMESHUTIL.Vec2ToVector3(newForward_v2);
		
		
		if (newForward == Vector3.zero)
		{
			return;
		}

		Vector3 cross = Vector3.Cross(viewForward, newForward);
		
		float dir = Vector3.Dot(cross, Vector3.up);
		
		float angle = Vector3.Angle(viewForward, newForward);
		
		if (dir <= 0.0f)
		{
			angle = 360.0f - angle;
		}

		lookAngle = angle;
	}

    /// <summary>
    /// Returns the pivot shifted by range on both axes, (3,4) with 2 giving (5,6); lookAngle is not
    /// used.
    /// </summary>
    public Vec2 SetForward(Vec2 poivt, float range, float lookAngle)
	{
		Vec2 result = new Vec2();

		result.x = poivt.x + range;
	
		result.y = poivt.y + range;

		return result;
	}

	/// <summary>
	/// Map y becomes world z. Facing +X gives 90. Facing -X gives 360 - 90 = 270. Straight ahead
	/// gives a zero cross product and so 360, the same heading as 0.
	/// </summary>
	public void SetForward(Actor target)
	{
		Vector3 viewForward = Vector3.forward;
       
        Vec2 newdir = target.Pos - Pos;

        setForwardTemp.x = newdir.x;
        setForwardTemp.z = newdir.y;

        Vector3 newForward = setForwardTemp;

		if (newForward == Vector3.zero)
		{
			return;
		}

		Vector3 cross = Vector3.Cross(viewForward, newForward);

		float dir = Vector3.Dot(cross, Vector3.up);

		float angle = Vector3.Angle(viewForward, newForward);

		if (dir <= 0.0f)
		{
			angle = 360.0f - angle;
		}

		lookAngle = angle;
	}

	public void StopCheckDungeonPoint()
	{

	}

	#endregion
	
	
	/// <summary>
	/// Per-tick order: position, derive lifetime, target check, buffs, effects, emoticon, comment
	/// and dungeon victory. The FSM runs only while visible or observing. Rotation smoothing, hits
	/// and gauge updates run only while visible.
	/// </summary>
	public void Process(float deltaTime)
	{
        CheckUpdate();
		BindPosition();
		
		UpdateLife(deltaTime);
		
		ProcessCheckTarget();
		ProcessCheckBuffEffects(deltaTime);
		ProcessCheckEffects(deltaTime);
		ProcessCheckEmoticon(deltaTime);
        ProcessCheckComment(deltaTime);
		CheckDungeonFinish();
		
		//画面内的
		if (m_isVisible || Info.IsObserver)
		{
		    UpdateFSM(deltaTime);
		}

        if (m_isVisible)
        {
			// The turn rate is 20 × deltaTime: at 60 fps about a third of the remaining turn per
			// frame, taking the shorter way round.
			forward.y = Mathf.LerpAngle(forward.y, lookAngle, Time.deltaTime * 20);
			transform.eulerAngles = forward;

			if (!IsDead)
			{
				CheckEffectParent(forward.y);
				SetEffectParent();
				m_lefttime_revive = 0.0f;
			}


            // Hidden actors keep their hits queued until they are visible again.
            ProcessHit(deltaTime);


            if (Info.nature.ContainKey(NatureType.PRO_MAX_HP))
            {

                if (m_gaugeBar != null)
                {
                    m_gaugeBar.SetState(Info.hp, Info.nature[NatureType.PRO_MAX_HP],true);

					if (Info.Camp != CampType.NONE && Info.hp == Info.nature[NatureType.PRO_MAX_HP])
					{
						m_gaugeBar.SetCampVisible(true);
					}
					else
					{
						m_gaugeBar.SetCampVisible( false);
					}
                }
                else if (Info.hp < Info.nature[NatureType.PRO_MAX_HP] && Info.IsMonster && !Info.isBoss)
                {
                    SetVisibleTitle(true);
                }
            }

			FamilyBattleManager fbm = FamilyBattleManager.inst;
			
			// Reads the local player's actor directly, so it needs one to exist.
			if (Info.id == PLAYER.CurrentActor.Info.id && fbm.isInFamilyWar)
			{
				if (fbm.myState == FamilyBattleManager.State.FinalProcess ||
				    fbm.myState == FamilyBattleManager.State.SemiProcess)
				{
					FamilyBattleManager.inst.CheckScoreRange();
				}
				
			}
		}
	}
	
	/// <summary>
	/// Derives age by deltaTime. When their life runs out, a visible one moves to DEAD once and a
	/// hidden one is removed outright.
	/// </summary>
	public void UpdateLife(double deltaTime)
	{

		if (Info.isDerive)
		{
			if (Info.elapsed_life < Info.life)
			{
			    Info.elapsed_life += deltaTime;
			}
			else
			{
			    if (IsVisible)
			    {
			        if (m_currentState == CharacterState.DEAD)
			        {
			            return;
			        }
			        else
			        {
			            ChangeState(CharacterState.DEAD, true);
			        }
			    }
			    else
			    {
			        Singleton<CharacterManager>.inst.RemoveActor(Info.id);
			    }
			}
		}
	}
	
	private bool m_isNeedUpdate_Appearence = true;

	public void InvalidateAppearence()
	{
		m_isNeedUpdate_Appearence = true;
	}

	private void CheckUpdate()
	{

		// Only clears the flag that InvalidateAppearence sets.
		if (m_isNeedUpdate_Appearence)
		{
			m_isNeedUpdate_Appearence = false;
		}
	}
	
	private Dictionary<string, Transform> dummy;
	
	/// <summary>
	/// Caches each lookup by name, including a null result, so a dummy added later is found only
	/// after BuildActor recreates the cache.
	/// </summary>
	public Transform GetDummyByName(string dummyName)
	{
		if (dummy == null)
		{
			dummy = new Dictionary<string, Transform>();
		}

		if (!dummy.ContainsKey(dummyName))
		{
			dummy.Add(dummyName, IMCUtil.GetChild(dummyName,transform));
		}
		
		return dummy[dummyName];
	}
	
	public Transform GetDummyHit()
	{
		return GetDummyByName("Dummy_Hit");
	}

	private void CheckDungeonFinish()
	{
        if (IsMyActor && PLAYER.IsInDungeonMode())
        {
			PLAYER.CheckVictoryCondition();
		}
	}

    /// <summary>
    /// &amp;&amp; binds first: the check passes for the local actor or for bosses, given skill
    /// data. All three shake phases are queued, while the boss variants below queue phases 1–2 or
    /// phase 3.
    /// </summary>
    public void CheckCameraShake(Data skillData)
    {
        

        if (!IsMyActor && !Info.isBoss || skillData == null)
            return;
        
        EnableCameraShake(skillData, 1);
        EnableCameraShake(skillData, 2);
        EnableCameraShake(skillData, 3);
    }
    
    public void CheckCameraShake_BossStart(Data skillData)
    {
        if (!IsMyActor && !Info.isBoss || skillData == null)
            return;
       
        EnableCameraShake(skillData, 1);
        EnableCameraShake(skillData, 2);
    }
    
    public void CheckCameraShake_BossAtk( Data skillData)
    {
        if (!IsMyActor && !Info.isBoss || skillData == null)
            return;

        EnableCameraShake(skillData, 3);
    }

    /// <summary>
    /// Reads the "SkillShake" row named by ShakeNum, with columns suffixed by the phase ("mode2",
    /// "delay2"...). Mode -1 disables the phase; modes 0–3 pick distance, horizontal, vertical or
    /// angle offsets, and other values keep DIS with offset 0. Nothing runs while JJC is playing.
    /// </summary>
    private void EnableCameraShake(Data skillData, int index)
    {
        Data _data = DataListManager.inst.GetData("SkillShake", skillData.GetInt("ShakeNum"));

        if (_data == null)
            return;

        int mode = _data.GetInt("mode" + index);

        if (mode == -1)
            return;

        float offset = 0;
        int shakeCnt = _data.GetInt("shakeCnt" + index);
        float delay = _data.GetFloat("delay" + index);
        float delta=_data.GetFloat("delta" + index);
        ShakeCamera.Mode sMode=ShakeCamera.Mode.DIS;
        
        if(mode==0)
        {
            offset=_data.GetFloat("disOffset"+index);
            sMode=ShakeCamera.Mode.DIS;
        }else if(mode==1)
        {
            offset=_data.GetFloat("horOffset"+index);
            sMode=ShakeCamera.Mode.HOR;
        }
        else if (mode == 2)
        {
            offset=_data.GetFloat("verOffset"+index);
            sMode = ShakeCamera.Mode.VER;
        }
        else if (mode == 3)
        {
            offset=_data.GetFloat("angleOffset"+index);
            sMode = ShakeCamera.Mode.ANGLE;
    }

        if (!Singleton<JJCManager>.inst.isPlaying)
        {
            StartCoroutine(StartCameraShake(delay, sMode, delta, shakeCnt, offset));
        }
    }

    /// <summary>
    /// After the delay the camera's shake component is configured and enabled, and its camera state
    /// is saved.
    /// </summary>
    IEnumerator StartCameraShake(float delayTime,ShakeCamera.Mode mode,float delta,int shakeCnt,float offset)
    {
        yield return new WaitForSeconds(delayTime);

        ShakeCamera shake = Singleton<ZooGameCamera>.inst.transform.transform.GetComponent<ShakeCamera>();

        shake.ShakeMode = mode;
        shake.ShakeRange = offset;
        shake.ShakeCnt = shakeCnt;
        shake.ShakeDelta = delta;
        shake.Enable = true;
        shake.SaveCameraInfo();
    }

}
