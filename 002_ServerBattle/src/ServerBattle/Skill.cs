/*
 * Holds one skill's settings, read from a DataProperty.Data row, and answers the battle questions
 * asked about it: which objects it may affect, where a moving skill ends up, and whether its
 * cooldown has passed. The constructor copies table columns into fields once, then calls BindJob
 * and SkillControl.Init. GetTargetList picks a helper by splash shape. Each helper chooses an
 * enemy or ally map query from targetType, and passes either the target id or the caster's id. The
 * static CanHit and CanHelp rules are shared by CanDeal and the no-splash path. Cast timing uses
 * two separate clocks: lastCastTime for CheckCoolTime and mLastCD for CheckCD.
 */
using System;
using System.Collections.Generic;
using Util;
using Message.Server.Game.Protocol.ZC;

using MasterServerLib;

namespace ServerBattle
{
    /// <summary>
    /// Each instance carries its own level, cast times and SkillControl, so SkillManager builds a
    /// new Skill from the same SkillData rather than sharing the library instance.
    /// </summary>
    public class Skill : ISkill
    {

        #region 스킬 타입 Enum Type
        /// <summary>
        /// 스킬 생성 타겟 타입 Enum형
        /// </summary>
        public enum StartType
        {
            /// <summary>
            /// Chosen only when the Start column reads exactly "Target"; in the shape helpers this
            /// is the only start type that passes the given target id instead of the caster's own
            /// instance id.
            /// </summary>
            Target,
            /// <summary>
            /// Read from "This"; combined with a Circle or Cross splash it clears isRequiredTarget.
            /// </summary>
            This,
            /// <summary>
            /// Any other Start text, including a misspelled or differently cased one, falls back to
            /// Position.
            /// </summary>
            Position
        }

        /// <summary>
        /// 스킬의 스플레쉬 타입(형태)
        /// </summary>
        public enum SplashType
        {
            /// <summary>
            /// With None, GetTargetList runs no area query; it affects at most one looked-up object
            /// or the caster itself.
            /// </summary>
            None = 0,
            Circle,
            Square,
            Pan,
            Cross,
            /// <summary>
            /// Map has no branch in GetTargetList, so a skill with this shape gets an empty target
            /// list there.
            /// </summary>
            Map
        }

        /// <summary>
        /// 스킬의 타겟 대상 (적, 나)
        /// </summary>
        public enum TargetType
        {
            /// <summary>
            /// Only the exact text "Enemy" in the Target column gives this value; CanDeal and the
            /// shape helpers then use the hit rules and the enemy queries.
            /// </summary>
            Enemy = 0,
            /// <summary>
            /// Every other Target text maps to Ally, which switches to CanHelp and the ally
            /// queries.
            /// </summary>
            Ally,
        }

        #endregion
        /// <summary>
        /// Parsed with Enum.Parse, so the SplashType column must hold a member name or number or
        /// the constructor throws.
        /// </summary>
        private SplashType splashType;
        public SplashType SplashType1
        {
            get { return splashType; }
        }
        private TargetType targetType;

        /// <summary>
        /// Together with splashType this decides isRequiredTarget, and in each shape helper it
        /// decides whose id is passed to the map query.
        /// </summary>
        private StartType startType;
        public StartType StartType1
        {
            get { return startType; }
        }

        /// <summary>
        /// SplashRange column, passed as the range argument of every area query and used as the
        /// step length in GetSkillDestination; -7 in the table is stored as 0.
        /// </summary>
        private float range;
        public float Range
        {
            get { return range; }
        }

        /// <summary>
        /// Width column, passed only to the square and cross queries; -7 becomes 0.
        /// </summary>
        private float width;
        public float Width
        {
            get { return width; }
        }

        /// <summary>
        /// Pan column, passed only to the pan queries; -7 becomes 0.
        /// </summary>
        private int pan;
        public int Pan
        {
            get { return pan; }
        }

        /// <summary>
        /// 방향키 
        /// </summary>
        private bool isWhim;
        public bool IsWhim { get { return isWhim; } }

        /// <summary>
        /// Read and written only by CheckCD; it starts at default(DateTime), so the first CheckCD
        /// on a skill with a cooldown passes and records the time.
        /// </summary>
        private DateTime mLastCD;

        /// <summary>
        /// Starting at MinValue makes CheckCoolTime pass until SetLastCastTime is called, because
        /// the elapsed seconds are then very large.
        /// </summary>
        private DateTime lastCastTime = DateTime.MinValue;
        public System.DateTime LastCastTime
        {
            get { return lastCastTime; }
        }

        /// <summary>
        /// Starts at 1 and changes only through SetSkillLevel; the constructor reads no level
        /// column.
        /// </summary>
        private int level = 1;
        public int Level
        {
            get { return level; }
        }

        /// <summary>
        /// Defaults to "All" and is overwritten by BindJob only when the id's first two digits
        /// match a listed code.
        /// </summary>
        private string job = "All";
        public string Job
        {
            get { return job; }
        }

        #region 캐스팅 시전 스킬 변수
        /// <summary>
        /// Set from the IsCasting column only when it equals 1; any other value, including -7,
        /// reads as false.
        /// </summary>
        private bool isCasting;
        public bool IsCasting
        {
            get { return isCasting; }
        }
        #endregion 캐스팅 시전 스킬 변수


        public int EnergyPoint
        {
            get { return energyPoint; }
        }

        //------------    스킬 데이터 파싱 변수     --------------// 

        private int energyPoint;
        /// <summary>
        /// Seconds; CheckCD and CheckCoolTime skip their checks entirely when this is zero or less.
        /// </summary>
        private float coolTime;

        private int id;
        private float castRange;

        private float powerTime;
        private float holdTime;
        private bool isLasting;
        private bool isPowerful;
        private float castingTime;
        private float lastingTime;

        private double buffTime;

        private int split_Count;
        private bool isSplit;
        private float split_Tick;

        /// <summary>
        /// Stays true for the parameterless constructor; the data constructor recomputes it from
        /// start and splash type.
        /// </summary>
        private bool isRequiredTarget = true;

        private bool isNeedTarget;
        /// <summary>
        /// When this is 0, the area helpers hand the map query a specific id instead of -1, and the
        /// None shape returns no targets at all.
        /// </summary>
        private int containTarget;
        private string name;

        private string movetype;
        private int notSkillBreakType;
        private int knockFlyBreakType;

        private float atkParam;			//몬스터:스킬레벨계산
        private float pureAtkParam;		//기본 데미지에 대한 %계수
        private float damageParam;		//주스탯~데미지에 대한 %계수

        private float skillParam1;
        private float skillParam2;
        private int damageLimitCnt;

        private float animBreakTime;

        public int Id
        {
            get
            {
                return id;
            }
        }

        public float CoolTime
        {
            get
            {
                return coolTime;
            }
        }

        public float CastRange
        {
            get
            {
                return castRange;
            }
        }

        public float PowerTime
        {
            get
            {
                return powerTime;
            }
        }

        public float HoldTime
        {
            get
            {
                return holdTime;
            }
        }

        public bool IsLasting
        {
            get
            {
                return isLasting;
            }
        }

        public bool IsPowerful
        {
            get
            {
                return isPowerful;
            }
        }

        public float CastingTime
        {
            get
            {
                return castingTime;
            }
        }

        public float LastingTime
        {
            get
            {
                return lastingTime;
            }
        }

        //버프 아이콘 표시 시간을 나타냄.
        public double BuffTime
        {
            get
            {
                return buffTime;
            }
        }

        public int Split_Count
        {
            get
            {
                return split_Count;
            }
        }

        public bool IsSplit
        {
            get
            {
                return isSplit;
            }
        }

        public float Split_Tick
        {
            get
            {
                return split_Tick;
            }
        }

        public bool IsNeedTarget
        {
            get
            {
                return isNeedTarget;
            }
        }

        public int ContainTarget
        {
            get
            {
                return containTarget;
            }
        }



        public string Name
        {
            get
            {
                return name;
            }
        }

        #region 이동세팅
        public string MoveType
        {
            get
            {
                return movetype;
            }
        }
        #endregion

        public int NotSkillBreakType
        {
            get { return notSkillBreakType; }
        }

        public int KnockFlyBreakType
        {
            get { return knockFlyBreakType; }
        }

        public float AtkParam
        {
            get { return atkParam; }
        }

        public float PureAtkParam
        {
            get { return pureAtkParam; }
        }

        public float DamageParam
        {
            get { return damageParam; }
        }

        /// <summary>
        /// Unlike most settings, these four have setters, so changes made after loading stay on
        /// this instance only.
        /// </summary>
        public float SkillParam1
        {
            get { return skillParam1; }
            set { skillParam1 = value; }
        }

        public float SkillParam2
        {
            get { return skillParam2; }
            set { skillParam2 = value; }
        }

        public int DamageLimitCnt
        {
            get { return damageLimitCnt; }
            set { damageLimitCnt = value; }
        }

        public float AnimBreakTime
        {
            get { return animBreakTime; }
            set { animBreakTime = value; }
        }

        /// <summary>
        /// True unless the AnimationName column is exactly "None".
        /// </summary>
        private bool useFsm = false;
        public bool UseFsm
        {
            get { return useFsm; }
        }
        #region 최초 사용 여부
        private List<PKS_ZC_DAMAGE> damages = new List<PKS_ZC_DAMAGE>();
        #endregion
        public bool IsRequiredTarget
        {
            get { return isRequiredTarget; }
        }

        /// <summary>
        /// The row this skill was built from; SkillManager passes it to new Skill(...) to make
        /// copies, and GetInt, GetFloat and GetString read further columns from it.
        /// </summary>
        private DataProperty.Data data;
        /// <summary>
        /// 읽은 스킬 데이터 자료구조
        /// </summary>  
        public DataProperty.Data SkillData
        {
            get { return data; }
        }
        #region 스킬 동작 여부
        /// <summary>
        /// 스킬 객체 기본
        /// </summary>
        public Skill()
        {

        }

        /// <summary>
        /// Skill 객체에 각종 정보 입력 함수 
        /// </summary>
        /// <param name="data"></param>
        /// 
        public Skill(DataProperty.Data data)
        {
            // Stored first so that SkillData is available for copies; every later step reads from
            // this same row.
            this.data = data;
            this.splashType = (SplashType)Enum.Parse(typeof(SplashType), data.GetString("SplashType"));
            this.useFsm = (data.GetString("AnimationName") != "None") ? true : false;
            this.targetType = (data.GetString("Target") == "Enemy") ? TargetType.Enemy : TargetType.Ally;
            string tmp = data.GetString("Start");

            // Matching is exact and case-sensitive, so "target" or "this" fall into the default
            // Position branch.
            switch (tmp)
            {
                case "Target":
                    this.startType = Skill.StartType.Target;
                    break;
                case "This":
                    this.startType = Skill.StartType.This;
                    break;
                default:
                    this.startType = Skill.StartType.Position;
                    break;
            }

            // Only a This start combined with a Circle or Cross splash clears the flag; This with
            // Square, or Target with Circle, still requires a target.
            this.isRequiredTarget = !(this.startType == Skill.StartType.This && splashType == SplashType.Circle) && !(this.startType == Skill.StartType.This && splashType == SplashType.Cross);
            // The id must be set before BindJob, which reads its digits.
            this.id = data.ID;
            this.name = data.Name;

            BindJob();

            this.coolTime = data.GetFloat("CoolTime");
            this.castingTime = data.GetFloat("CastingTime");
            this.holdTime = data.GetFloat("HoldTime");
            // Unlike the 1-only flags below, any nonzero value counts here, so -7 makes
            // IsNeedTarget true.
            this.isNeedTarget = (data.GetInt("IsNeedTarget") != 0) ? true : false;
            // -7 in ContainTarget is read as 1, so such a skill avoids the containTarget == 0
            // paths; any other value, including 0, is kept as read.
            this.containTarget = ((data.GetInt("ContainTarget") != -7) ? data.GetInt("ContainTarget") : 1);
            castRange = data.GetFloat("CastRange");
            // -7 is replaced by 0 here and for SplashRange, Width and Pan; the times, counts and
            // params below are stored as read, so a -7 there stays -7.
            castRange = (castRange != -7f) ? castRange : 0f;
            range = data.GetFloat("SplashRange");
            range = (range != -7f) ? range : 0f;
            width = data.GetFloat("Width");
            width = (width != -7f) ? width : 0f;
            pan = data.GetInt("Pan");
            pan = (pan != -7) ? pan : 0;
            movetype = data.GetString("MoveType");
            // These flags are true only for exactly 1; 0, -7 or 2 all read as false.
            isWhim = (data.GetInt("IsWhim") == 1) ? true : false;
            isPowerful = (data.GetInt("IsPowerful") == 1) ? true : false;
            isSplit = (data.GetInt("IsSplit") == 1) ? true : false;
            isLasting = (data.GetInt("IsLasting") == 1) ? true : false;
            isCasting = (data.GetInt("IsCasting") == 1) ? true : false;

            lastingTime = data.GetFloat("LastingTime");

            powerTime = data.GetFloat("PowerTime");

            split_Count = data.GetInt("Split_Count");
            split_Tick = data.GetFloat("Split_Tick");

            energyPoint = data.GetInt("EnergyPoint");

            notSkillBreakType = data.GetInt("NotSkillBreakType");
            knockFlyBreakType = data.GetInt("KnockFlyBreakType");

            atkParam = data.GetFloat("AtkParam");
            pureAtkParam = data.GetFloat("PureAtkParam");
            damageParam = data.GetFloat("DamageParam");

            skillParam1 = data.GetFloat("SkillParam1");
            skillParam2 = data.GetFloat("SkillParam2");
            damageLimitCnt = data.GetInt("DamageLimitCnt");

            // The BreakAnimTime column feeds the AnimBreakTime property; the two names differ.
            animBreakTime = data.GetFloat("BreakAnimTime");
            // The control field initializer runs before this constructor body, so Init is called
            // on a fresh SkillControl with the final id.
            Control.Init(id);
        }
        #endregion
        #region (NEW) BOSS_SKILL_CONTROLLER
        /// <summary>
        /// Each Skill starts with its own SkillControl; if the setter swaps in another one, the
        /// constructor's Init call is not repeated for it.
        /// </summary>
        private SkillControl control = new SkillControl();
        public SkillControl Control
        {
            get { return control; }
            set { this.control = value; }
        }
        #endregion

        #region 클래스 코드 생성
        private void BindJob()
        {
            // The class code is the first two characters of the id, converted by
            // ZALVEROUtil.ToInt. For id 2101 the text "21" gives "LieRen", while an unlisted code
            // such as 40 leaves job unchanged. The id needs at least two characters for Substring
            // to succeed.
            int classCode = ZALVEROUtil.ToInt(this.id.ToString().Substring(0, 2));

            switch (classCode)
            {
                case 99:
                    job = "All";
                    break;
                case 10:
                    job = "JianShi";
                    break;
                case 11:
                    job = "QiShi";
                    break;
                case 12:
                    job = "ShiZiJ";
                    break;
                case 13:
                    job = "QiShi_ShiZiJ";
                    break;
                case 20:
                    job = "GongJianS";
                    break;
                case 21:
                    job = "LieRen";
                    break;
                case 22:
                    job = "ShaShou";
                    break;
                case 23:
                    job = "LieRen_ShaShou";
                    break;
                case 30:
                    job = "MoFaS";
                    break;
                case 31:
                    job = "HuoFaS";
                    break;
                case 32:
                    job = "BingFaS";
                    break;
                case 33:
                    job = "HuoFaS_BingFaS";
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 스킬 사용 가능여부 체크
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="target"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public bool CanDeal(FieldObject caster, FieldObject target, ServerFieldMap map)
        {
            // Any missing argument answers false before the target type is consulted; otherwise
            // Enemy skills use the hit rules and Ally skills use the help rules.
            if (caster == null || target == null || map == null)
            {
                return false;
            }
            if (targetType == TargetType.Enemy)
            {
                return CanHit(caster, target, map);
            }
            else
            {
                return CanHelp(caster, target, map);
            }
        }

        /// <summary>
        /// 적 탐색, 
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="targetPos"></param>
        /// <param name="target_type"> Player? or Monster?</param>
        /// <param name="targetId"></param>
        /// <param name="limitCnt"></param>
        /// <returns></returns>
        public List<FieldObject> GetTargetList(FieldObject caster, Vec2 targetPos, Util.TYPE target_type, int targetId, int limitCnt = 1)
        {
            // The map comes from the caster, so caster must not be null; a caster without a
            // current map gets null rather than an empty list.
            ServerFieldMap map = caster.CurrentMap;
            if (map == null)
            {
                return null;
            }

            List<FieldObject> ret = null;

            // The caster's facing is the direction for the square, pan and cross shapes; the
            // circle and none shapes do not use it.
            Vec2 dir = caster.ObjectAngle;

            // target_type is used only by the None shape, and targetPos only by the area shapes as
            // their center.
            switch (this.SplashType1)
            {
                case SplashType.None:
                    #region
                    {
                        ret = GetNoneTargetList(caster, target_type, targetId, map, ret, limitCnt);
                    }
                    #endregion
                    break;
                case SplashType.Circle:
                    #region
                    {
                        ret = GetCircleTargetList(caster, map, targetId, ret, targetPos, limitCnt);
                    }
                    #endregion
                    break;
                case SplashType.Square:
                    #region
                    {
                        ret = GetSquareTargetList(caster, map, targetId, ret, targetPos, dir, limitCnt);
                    }
                    #endregion
                    break;
                case SplashType.Pan:
                    #region
                    {
                        ret = GetPanTargetList(caster, map, targetId, ret, targetPos, dir, limitCnt);
                    }
                    #endregion
                    break;
                case SplashType.Cross:
                    #region
                    {
                        ret = GetCrossTargetList(caster, map, targetId, ret, targetPos, dir, limitCnt);
                    }
                    #endregion
                    break;
            }

            // Covers the Map shape and any null returned by a map query, so callers get an empty
            // list whenever the caster has a map.
            if (ret == null)
                ret = new List<FieldObject>();
            return ret;
        }

        /// <summary>
        /// The incoming ret is overwritten before use, so whatever callers pass in is ignored; the
        /// same holds for the pan, cross and circle helpers.
        /// </summary>
        private List<FieldObject> GetSquareTargetList(FieldObject caster, ServerFieldMap map, int target_id, List<FieldObject> ret, Vec2 center, Vec2 lookDir, int limit)
        {
            // The id handed to the map query is -1 unless containTarget is 0. It is then target_id
            // for a Target start, or the caster's own instance id for This and Position starts.
            // Both branches call the same query pair and differ only in that id.
            int target = -1;
            if (this.StartType1 == StartType.Target)
            {

                if (containTarget == 0)
                {
                    target = target_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInSqure(caster, center, lookDir, range, width, target, limit);
                }
                else
                {
                    ret = map.GetAllyInSqure(caster, center, lookDir, range, width, target, limit);
                }
            }
            else
            {
                if (containTarget == 0)
                {
                    target = caster.Instance_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInSqure(caster, center, lookDir, range, width, target, limit);
                }
                else
                {
                    ret = map.GetAllyInSqure(caster, center, lookDir, range, width, target, limit);
                }
            }
            return ret;
        }

        private List<FieldObject> GetPanTargetList(FieldObject caster, ServerFieldMap map, int target_id, List<FieldObject> ret, Vec2 center, Vec2 lookDir, int limit)
        {
            // Same id choice as the square helper, with pan in place of width as the shape
            // argument.
            int target = -1;
            if (this.StartType1 == StartType.Target)
            {
                if (containTarget == 0)
                {
                    target = target_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInPan(caster, center, lookDir, range, pan, target, limit);
                }
                else
                {
                    ret = map.GetAllyInPan(caster, center, lookDir, range, pan, target, limit);
                }
            }
            else
            {
                if (containTarget == 0)
                {
                    target = caster.Instance_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInPan(caster, center, lookDir, range, pan, target, limit);
                }
                else
                {
                    ret = map.GetAllyInPan(caster, center, lookDir, range, pan, target, limit);
                }
            }
            return ret;
        }

        private List<FieldObject> GetCrossTargetList(FieldObject caster, ServerFieldMap map, int target_id, List<FieldObject> ret, Vec2 center, Vec2 lookDir, int limitCnt)
        {
            // Same id choice as the square helper; range and width go to the cross queries and
            // limitCnt caps the result.
            int target = -1;
            if (this.StartType1 == StartType.Target)
            {
                if (containTarget == 0)
                {
                    target = target_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInCross(caster, center, lookDir, range, width, target, limitCnt);
                }
                else
                {
                    ret = map.GetAllyInCross(caster, center, lookDir, range, width, target, limitCnt);
                }
            }
            else
            {
                if (containTarget == 0)
                {
                    target = caster.Instance_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInCross(caster, center, lookDir, range, width, target, limitCnt);
                }
                else
                {
                    ret = map.GetAllyInCross(caster, center, lookDir, range, width, target, limitCnt);
                }
            }
            return ret;
        }

        private List<FieldObject> GetCircleTargetList(FieldObject caster, ServerFieldMap map, int target_id, List<FieldObject> ret, Vec2 center, int limit)
        {
            // Same id choice as the other shapes; the circle queries take no direction and are
            // called with a final argument of true.
            int target = -1;
            if (this.StartType1 == StartType.Target)
            {
                if (containTarget == 0)
                {
                    target = target_id;
                }

                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInRange(caster, center, range, target, limit, true);
                }
                else
                {
                    ret = map.GetAllyInRange(caster, center, range, target, limit, true);
                }
            }
            else
            {
                if (containTarget == 0)
                {
                    target = caster.Instance_id;
                }
                if (targetType == TargetType.Enemy)
                {
                    ret = map.GetEnemyInRange(caster, center, range, target, limit, true);
                }
                else
                {
                    ret = map.GetAllyInRange(caster, center, range, target, limit, true);
                }
            }
            return ret;
        }

        private List<FieldObject> GetNoneTargetList(FieldObject caster, Util.TYPE target_type, int target_id, ServerFieldMap map, List<FieldObject> ret, int limit)
        {
            // A fresh list replaces ret, so this shape never returns null; with containTarget 0 it
            // comes back empty at once.
            ret = new List<FieldObject>();
            if (containTarget == 0)
            {
                return ret;
            }
            if (this.StartType1 == StartType.Target)
            {
                // The object is looked up through the caster's GetNearbyFieldObject; if that
                // yields null, CanHit and CanHelp both return false and nothing is added.
                FieldObject fieldObject = caster.GetNearbyFieldObject((int)target_type, target_id) as FieldObject;

                // Each branch applies the same rule CanDeal would; TargetAdd then enforces the
                // limit, so with a limit of 0 or less the list stays empty even when the check
                // passes.
                switch (targetType)
                {
                    case TargetType.Enemy:
                        if (CanHit(caster, fieldObject, map))
                        {
                            TargetAdd(ret, fieldObject, limit);
                        }
                        break;
                    case TargetType.Ally:
                        if (CanHelp(caster, fieldObject, map))
                        {
                            TargetAdd(ret, fieldObject, limit);
                        }
                        break;
                }
            }
            else
            {
                // For This and Position starts the caster itself is the single target, with no hit
                // or help check.
                TargetAdd(ret, caster, limit);
            }
            return ret;
        }

        /// <summary>
        /// 캐릭터 타겟 리스트에 타겟 추가 함수
        /// </summary>
        /// <param name="list"></param>
        /// <param name="target"></param>
        /// <param name="limit"></param>
        private void TargetAdd(List<FieldObject> list, FieldObject target, int limit)
        {
            // Count >= limit blocks the add, so limit 1 allows one object and any limit below 1
            // allows none.
            if (list.Count >= limit)
            {
                return;
            }
            list.Add(target);
        }

        /// <summary>
        /// next 지점
        /// </summary>
        public Vec2 GetSkillDestination(FieldObject caster, Vec2 input = null)
        {
            Vec2 output = new Vec2();
            output.x = caster.Position.X;
            output.y = caster.Position.Y;

            // Moves range units from the caster toward input along the Math.Atan2 angle. For
            // example, a caster at (0,0), input (3,4) and range 10 give sin 0.8 and cos 0.6, so
            // output is (6,8). That point then goes to GetSkillTargetDestination with the same
            // range for the walkability check.
            Vec2 t = input - caster.Position;
            double Radian = Math.Atan2(t.y, t.x);
            double ysin = Math.Sin(Radian);
            double xcos = Math.Cos(Radian);

            output.y = output.y + (float)(range * ysin);
            output.x = output.x + (float)(range * xcos);

            return GetSkillTargetDestination(caster, output, range);
        }

        public Vec2 GetSkillTargetDestination(FieldObject caster, Vec2 to, float range)
        {
            Vec2 from = caster.Position;
            // -1 marks that no walkable point has been found yet.
            double result_x = -1;
            double result_y = -1;
            double x = 0;
            double y = 0;

            // The offset from the caster to the destination is scaled by range divided by
            // Vec2.GetRange(from, to) and added back to the caster position.
            x = range * (to.X - from.X) / Vec2.GetRange(from, to) + from.X;
            y = range * (to.Y - from.Y) / Vec2.GetRange(from, to) + from.Y;

            // The rounded point must be walkable on the caster's current map; with no map or a
            // blocked cell the caster's own position is returned, so the skill does not move it.
            if (caster.CurrentMap != null && caster.CurrentMap.IsWalkableAt((int)Math.Round(x), (int)Math.Round(y), false))
            {
                result_x = x;
                result_y = y;
            }

            if (result_x != -1 && result_y != -1)
                return new Vec2((float)result_x, (float)result_y);
            else
                return caster.Position;
        }

        /// <summary>
        /// 다음 스킬 목적지 주는 함수
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="input"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public Vec2 GetSkillTargetDestination2(FieldObject caster, Vec2 input, double range)
        {
            // Same angle calculation as GetSkillDestination, but the range comes from the caller
            // and there is no walkability check, so the point can land on a blocked cell.
            Vec2 output = new Vec2();
            output.x = caster.Position.X;
            output.y = caster.Position.Y;

            Vec2 t = input - caster.Position;
            double Radian = Math.Atan2(t.y, t.x);
            double ysin = Math.Sin(Radian);
            double xcos = Math.Cos(Radian);

            output.y = output.y + (float)(range * ysin);
            output.x = output.x + (float)(range * xcos);

            return output;
        }

        /// <summary>
        /// These read the stored row directly, which reaches columns the constructor does not copy;
        /// they need data to be set, which the parameterless constructor does not do.
        /// </summary>
        public int GetInt(string key)
        {
            return data.GetInt(key);
        }

        public float GetFloat(string key)
        {
            return data.GetFloat(key);
        }

        public string GetString(string key)
        {
            return data.GetString(key);
        }

        /// <summary>
        /// 스킬 최종 사용 시간 주기
        /// </summary>
        /// <param name="time"></param>
        public void SetLastCastTime(DateTime time = default(DateTime))
        {
            // default(DateTime) equals DateTime.MinValue, so calling with no argument, or passing
            // MinValue, stamps the current local time.
            lastCastTime = (time != DateTime.MinValue) ? time : DateTime.Now;
        }

        public void SetSkillLevel(int level)
        {
            this.level = level;
        }

        public bool CheckCD()
        {
            bool isUse = true;

            if (CoolTime > 0)
            {
                // Elapsed seconds minus CoolTime below zero means the skill is still cooling;
                // CoolTime 5 with 3 seconds since mLastCD gives -2 and false.
                if ((DateTime.Now - mLastCD).TotalSeconds - CoolTime < 0)
                {
                    isUse = false;
                }
                else
                {
                    isUse = true;
                    // A passing check also resets mLastCD to now, so two calls within CoolTime
                    // give true and then false.
                    mLastCD = DateTime.Now;
                }
            }

            return isUse;
        }

        public bool CheckCoolTime()
        {
            // Read-only counterpart of CheckCD that measures from lastCastTime, which only
            // SetLastCastTime moves, so repeated calls agree until time passes.
            if (CoolTime > 0)
            {
                if ((DateTime.Now - lastCastTime).TotalSeconds - CoolTime < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 발사체 포함 충돌판정 캐릭터 체크 함수
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="target"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public static bool CanHit(FieldObject caster, FieldObject target, ServerFieldMap map)
        {
            if (caster == null || target == null || map == null)
            {
                return false;
            }

            FieldObject casterChar = null;
            FieldObject targetChar = null;

            // Portals, missiles, landmines and mage landmines act for their owner, while players,
            // monsters and spawners act for themselves. Any other caster type, or an owner that is
            // not a FieldObject, leaves casterChar null and the hit is refused.
            switch (caster.type)
            {
                case Util.TYPE.PORTAL:
                case Util.TYPE.MISSILE:
                case Util.TYPE.LANDMINE:
                case Util.TYPE.MAGELANDMINE:
                    casterChar = caster.Owner as FieldObject;
                    break;

                case Util.TYPE.PLAYER:
                case Util.TYPE.MONSTER:
                case Util.TYPE.SPAWNER:
                    casterChar = caster;
                    break;
            }

            // Targets resolve the same way, except that only missiles and landmines stand in for
            // their owner; a portal or mage landmine as target is refused.
            switch (target.type)
            {
                case Util.TYPE.MISSILE:
                case Util.TYPE.LANDMINE:
                    targetChar = target.Owner as FieldObject;
                    break;

                case Util.TYPE.PLAYER:
                case Util.TYPE.MONSTER:
                case Util.TYPE.SPAWNER:
                    targetChar = target;
                    break;
            }

            if (casterChar == null || targetChar == null)
            {
                return false;
            }

            // The PvP rules below restrict only player-on-player hits; a player against a monster
            // passes on every map type except PK and unlisted ones.
            bool pvpFlg = (casterChar.type == TYPE.PLAYER && targetChar.type == TYPE.PLAYER);

            switch (map.PVPType)
            {
                // NoPVP forbids a player from hitting a player.
                case PVPType.NoPVP:
                    if (pvpFlg)
                        return false;
                    break;
                // Faction and Item maps forbid hits only between players of the same Camp; players
                // in different camps, or any non-player pair, can be hit.
                case PVPType.Faction:
                case PVPType.Item:
                    if (pvpFlg)
                    {
                        PlayerChar pCaster = casterChar as PlayerChar;
                        PlayerChar pTarget = targetChar as PlayerChar;
                        if (pCaster.Camp == pTarget.Camp)
                            return false;
                    }
                    break;
                // A PK map refuses every hit through this check, whatever the pair.
                case PVPType.PK:
                    return false;
                // Dual returns at once: any two different characters may hit each other, including
                // a player and a monster, but a character never hits itself, not even through its
                // own missile.
                case PVPType.Dual:
                    if (casterChar == targetChar)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                // Any other PVPType value refuses the hit.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 공격 당하는 캐릭터가 본인 동맹일 경우 뎀지 처리하면 안되기 때문에 해당 캐릭터가 준상대가 같은 진영인지 체크
        /// 값이 참이면 해당 캐릭터는 대미지 받으면 안됨.
        /// </summary>
        /// <param name="caster"></param>
        /// <param name="target"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        public static bool CanHelp(FieldObject caster, FieldObject target, ServerFieldMap map)
        {
            if (caster == null || target == null || map == null)
            {
                return false;
            }

            FieldObject casterChar = null;
            FieldObject targetChar = null;

            // Caster and target resolve to their acting characters exactly as in CanHit.
            switch (caster.type)
            {
                case Util.TYPE.PORTAL:
                case Util.TYPE.MISSILE:
                case Util.TYPE.LANDMINE:
                case Util.TYPE.MAGELANDMINE:
                    casterChar = caster.Owner as FieldObject;
                    break;

                case Util.TYPE.PLAYER:
                case Util.TYPE.MONSTER:
                case Util.TYPE.SPAWNER:
                    casterChar = caster;
                    break;
            }

            switch (target.type)
            {
                case Util.TYPE.MISSILE:
                case Util.TYPE.LANDMINE:
                    targetChar = target.Owner as FieldObject;
                    break;

                case Util.TYPE.PLAYER:
                case Util.TYPE.MONSTER:
                case Util.TYPE.SPAWNER:
                    targetChar = target;
                    break;
            }

            if (casterChar == null || targetChar == null)
            {
                return false;
            }

            bool pvpFlg = (casterChar.type == TYPE.PLAYER && targetChar.type == TYPE.PLAYER);

            // Help is granted only between two players; monsters and spawners are refused before
            // the map type is checked, so the later pvpFlg test under Faction always holds.
            if (pvpFlg == false)
            {
                return false;
            }

            switch (map.PVPType)
            {
                // NoPVP and Dual allow only helping oneself, either directly or through one's own
                // missile or landmine.
                case PVPType.NoPVP:
                    if (casterChar != targetChar)
                    {
                        return false;
                    }
                    break;
                // Faction maps allow help only within the same Camp.
                case PVPType.Faction:
                    if (pvpFlg)
                    {
                        PlayerChar pCaster = casterChar as PlayerChar;
                        PlayerChar pTarget = targetChar as PlayerChar;
                        if (pCaster.Camp != pTarget.Camp)
                        {
                            return false;
                        }
                    }
                    break;
                // Item maps allow any player to help any player.
                case PVPType.Item:
                    break;
                case PVPType.PK:
                    // PK maps refuse all help.
                    return false;
                case PVPType.Dual:
                    if (casterChar != targetChar)
                    {
                        return false;
                    }
                    break;
            }
            // Map types with no case, which CanHit refuses, fall through to true here.
            return true;
        }
    }
}
