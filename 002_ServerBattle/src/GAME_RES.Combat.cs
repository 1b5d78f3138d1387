/*
 * Applies parsed server messages about combat, pets, ability books, currency and level-ups to
 * client state and presentation. Each bool On… handler parses its packet type from the stream
 * through m_protocol, passes the packet to a helper and returns true. Helpers look actors up by id
 * in CharacterManager and mostly skip their work when the actor is not loaded. Skill packets
 * branch by result type into an attack path, a charged or animated skill path, or a damage-only
 * path, and damage from those paths is shown after a delay taken from the Skill table's HoldTime.
 * When dungeon mode is on, the damage paths also update the player's hit, crit and dodge counters,
 * and HP, EP and level-up packets write into actor info and refresh the player HUD panels.
 */
using System;
using Util;
using System.Collections.Generic;

public static partial class NET
{
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Initializes every ability book listed in the packet through InitBook, each one at its
        /// own positionid in PetTree.AbilityBooks; an empty list leaves all books untouched.
        /// </summary>
        private static bool OnEnterWordAbilityBooksInfo(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_EnterWordAbilityBooksInfo pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_EnterWordAbilityBooksInfo>(stream);

            foreach (var item in pks.books)
            {
                InitBook(item);
            }

            return true;
        }

        private static void InitBook(Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityBook item)
        {
            PetTree.AbilityBooks[item.positionid].Init(item);
        }


        /// <summary>
        /// Every currency packet goes to Coin.SetCoinInfo first and then PLAYER.BindExp runs, so
        /// the experience binding is refreshed each time currencies arrive.
        /// </summary>
        public static bool OnCurrencies(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_Currencies pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_Currencies>(stream);
            Coin.SetCoinInfo(pks, true);
            PLAYER.BindExp();
            return true;
        }

        private static bool OnAbiltyAttribute(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_AbiltyAttribute pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_AbiltyAttribute>(stream);

            NoRes(pks);

            return true;
        }
        private static bool OnPetResource(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource>(stream);

            GetPetResource(pks);

            return true;
        }

        /// <summary>
        /// Marked Obsolete but still called by OnPetResource; it forwards the packet to NoRes, as
        /// OnAbiltyAttribute does directly.
        /// </summary>
        [Obsolete]
        private static void GetPetResource(Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource pks)
        {
            NoRes(pks);
        }

        public static bool OnPetResourcesList(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_PetResourcesList pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_PetResourcesList>(stream);
            // The daily pet resource list is passed whole to PetTree.ResGetSomethingEveryDay.
            PetTree.ResGetSomethingEveryDay(pks);
            return true;
        }

        /// <summary>
        /// The three slot-opening handlers differ only in packet type and in which
        /// ResOpenAbilityAttribute method they call. Unlike InitBook and OnAbilityBook, they index
        /// PLAYER.AbilityBooks by the packet's positionid rather than PetTree.AbilityBooks.
        /// </summary>
        private static bool OnAbilityOpenSlot2(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2 pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2>(stream);

            PLAYER.AbilityBooks[pks.positionid].ResOpenAbilityAttribute2(pks);


            return true;
        }

        private static bool OnAbilityOpenSlot3(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot3 pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot3>(stream);
            PLAYER.AbilityBooks[pks.positionid].ResOpenAbilityAttribute3(pks);
            return true;
        }

        private static bool OnAbilityOpenSlot2And3(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2And3 pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2And3>(stream);
            PLAYER.AbilityBooks[pks.positionid].ResOpenAbilityAttribute2And3(pks);
            return true;
        }

        private static bool OnPKS_ZC_PetBuy(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy>(stream);
            // The bought pet is found in PetTree.Pets by the type_id of its pet_info and opened
            // with the purchase packet.
            PetTree.Pets[pks.pet_info.type_id].ResOpenPet(pks);
            // isOpenNewPet is true only around the CheckCharEvent call, so code that reads the
            // flag during that check sees a purchase in progress. The flag is cleared whether or
            // not the panel check ran.
            PLAYER.isOpenNewPet = true;
            // The character event check runs only when Panel_PlayerInfoSimple exists and a local
            // actor is present.
            if (UI.GetPanelExist<Panel_PlayerInfoSimple>() && PLAYER.CurrentActor != null)
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
            }
            PLAYER.isOpenNewPet = false;
            return true;
        }
      
        private static bool OnPKS_ZC_PetHatch(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch>(stream);
            // Hatching is applied as ResIllusion on the pet that has the packet's type_id.
            PetTree.Pets[pks.pet_info.type_id].ResIllusion(pks);

            return true;
        }

        public static bool OnAbilityBook(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityBook pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityBook>(stream);
            PetTree.AbilityBooks[pks.positionid].ResOpen(pks);
            return true;
        }

        public static bool OnRecastResult(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_RecastResult pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_RecastResult>(stream);
            // The book to recast is taken from the first entry of pks.books, so the packet must
            // carry at least one book.
            PLAYER.AbilityBooks[pks.books[0].positionid].ResRecast(pks);
            return true;
        }

        private static bool OnBossWorning(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_BOSSWORNING pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_BOSSWORNING>(stream);

            // The boss is looked up in the Monster table by bossId, and when that row is missing
            // the warning shows nothing.
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Monster", pks.bossId);
            if (data != null)
            {
                // The warning runs in this order: the red UI effect, the emoticon from
                // pcEmoticonID on the local actor, BGM stop, the warning sound, and then the
                // Mine_Boss BGM. That BGM is started through a coroutine hosted on
                // PLAYER.CurrentActor, so this step needs a local actor.
                UI.AddEffect(UI.GetRoot(), "Eff_UI_Boss_ChuXian_Red", string.Empty);

                int emoticonID = data.GetInt("pcEmoticonID");
                PLAYER.CurrentActor.PlayEmoticon(emoticonID);
                SOUND.StopBGM(true);
                SOUND.PlaySound("Sound/system/boss_waring1", false, null, 1f);
                PLAYER.CurrentActor.StartCoroutine(SOUND.PlayBGMDelay("Mine_Boss", 0.9f, 1f));
            }
            return true;
        }

        /// <summary>
        /// Plays a plain attack. It chooses the hit timing, sets the local player's attack
        /// animation window, chases and faces the first target, schedules the damage display and
        /// switches the attacker to ATTACK. With an empty damage list none of this runs, but the
        /// dungeon counters are still updated.
        /// </summary>
        private static void CharacterAttack(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ATTACK msg)
        {

            Actor actorAttacker = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);

            if (actorAttacker != null)
            {
                if (msg.damage_list.Count > 0)
                {
                    float time;

                    if (actorAttacker.Info.isPc || actorAttacker.Info.isBoss)
                    {
                        // For players and bosses Random.Range(0, 10) returns 0 to 9. Values 5 to 9
                        // (half the cases), or a hitDelay2 of zero, pick the first attack;
                        // otherwise the second attack and its hitDelay2 are used, and isATK_2
                        // records the choice.
                        int i = UnityEngine.Random.Range(0, 10);
                        if (i > 4 || actorAttacker.hitDelay2 == 0)
                        {
                            // The hit time scales attack_speed by 0.001 and 0.9. For example,
                            // attack_speed 1000 with hitDelay 0.5 gives 1000 * 0.001 * 0.9 * 0.5 =
                            // 0.45 seconds before damage is shown.
                            time = msg.attack_speed * 0.001f * 0.9f * actorAttacker.hitDelay;
                            actorAttacker.isATK_2 = false;

                        }
                        else
                        {
                            time = msg.attack_speed * 0.001f * 0.9f * actorAttacker.hitDelay2;
                            actorAttacker.isATK_2 = true;
                        }
                    }
                    else
                    {
                        // Other actors always use hitDelay and leave isATK_2 as it was.
                        time = msg.attack_speed * 0.001f * 0.9f * actorAttacker.hitDelay;
                    }

                    if (actorAttacker.IsMyActor)
                    {
                        // The Action row is keyed by the local job's type. Its attackBreakTime, or
                        // attackBreakTime2 when isATK_2 is set, becomes BreakAnimTime, and
                        // DeltaAnimTime restarts at zero.
                        DataProperty.Data dataAction = DataProperty.DataListManager.inst.GetData("Action", PLAYER.CurrentActor.jobData.GetString("type"));

                        if (actorAttacker.isATK_2 == false)
                        {
                            PLAYER.CurrentActor.IsPlayingAttackAnim = true;
                            PLAYER.CurrentActor.DeltaAnimTime = 0;
                            PLAYER.CurrentActor.BreakAnimTime = dataAction.GetFloat("attackBreakTime");
                        }
                        else
                        {
                            PLAYER.CurrentActor.IsPlayingAttackAnim = true;
                            PLAYER.CurrentActor.DeltaAnimTime = 0;
                            PLAYER.CurrentActor.BreakAnimTime = dataAction.GetFloat("attackBreakTime2");
                        }
                    }
                    // Only the first damage entry drives chase and facing. The turn is skipped
                    // when that target is not loaded, but damage for every entry is still
                    // scheduled with the computed time.
                    actorAttacker.SetChaseTarget(msg.damage_list[0].target_id);

                    Actor target = Singleton<CharacterManager>.inst.GetActor(msg.damage_list[0].target_id);
                    if (target != null)
                        actorAttacker.SetForward(actorAttacker.Pos, target.Pos);
                    actorAttacker.OnCheckDamageTargets(time, msg.damage_list);
                    actorAttacker.SetAttackSpeed(msg.attack_speed);
                    actorAttacker.ChangeState(CharacterState.ATTACK, true);


                }

                // Dungeon counters run for any loaded attacker, even with an empty damage list. In
                // that case only the hit rate is recomputed.
                if (PLAYER.IsInDungeonMode())
                {
                    ProcessDungeonCondition(actorAttacker, msg.damage_list);
                }


            }
        }

        //普通攻击
        private static bool OnCharacterAttack(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ATTACK pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ATTACK>(stream);
            CharacterAttack(pks);
            return true;
        }
        //技能释放
        private static void CharacterSkill(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {
            // COOLDOWN_SKILL and NEEDCHARGE results are played: ids accepted by PLAYER.IsAttackID
            // go through the skill-packet CharacterAttack overload, and all others go through
            // NormalCharacterSkillNew. Result type 0 only shows damage, and any other result type
            // is ignored.
            if (msg.type == Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.COOLDOWN_SKILL ||
                msg.type == Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NEEDCHARGE)
            {
                if (PLAYER.IsAttackID(msg.skill_id))
                    CharacterAttack(msg);
                else
                    NormalCharacterSkillNew(msg);
            }
            else if (msg.type == 0)
                CharacterProcessDamage(msg);
        }

        private static bool OnCharacterSkill(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL>(stream);
            CharacterSkill(pks);
            return true;
        }

        /// <summary>
        /// Plays an attack that arrived as a skill packet. Nothing happens, damage included, when
        /// the attacker is not loaded.
        /// </summary>
        private static void CharacterAttack(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {

            Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);

            if (actor != null)
            {
                // For charged results the packet position goes into Info.dPos; otherwise it goes
                // into SkillInputPosX and SkillInputPosY.
                if (msg.type == Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NEEDCHARGE)
                {
                    actor.Info.dPos.x = msg.PosX;
                    actor.Info.dPos.y = msg.PosY;
                }
                else
                {

                    actor.SkillInputPosX = msg.PosX;
                    actor.SkillInputPosY = msg.PosY;
                }

                // The facing point is the actor position plus twice the angle vector. For example,
                // position (10, 4) with angle (1, 0) faces toward (12, 4).
                Util.Vec2 v = new Util.Vec2(actor.Pos.x + msg.angleX * 2, actor.Pos.y + msg.angleY * 2);
                actor.SetForward(actor.Pos, v);

                // The local actor's state is not changed here. Only remote actors get CurID, a
                // chase target and a CHARGE or ATTACK state chosen by the Skill row's MoveType.
                if (!actor.IsMyActor)
                {
                    actor.Info.AttackInfo.CurID = msg.skill_id;

                    if (msg.damage_list.Count > 0)
                    {
                        actor.SetChaseTarget(msg.damage_list[0].target_id);
                    }
                    DataProperty.Data skillData = DataProperty.DataListManager.inst.GetData("Skill", msg.skill_id);
                    if (skillData.GetString("MoveType") == "charge")
                        actor.ChangeState(CharacterState.CHARGE, true);
                    else
                        actor.ChangeState(CharacterState.ATTACK, true);
                }
                // Damage is processed for local and remote attackers alike.
                CharacterProcessDamage(msg);
            }
        }
        /// <summary>
        /// Plays a non-attack skill. Charged results take an early branch, other results go through
        /// skill-type handling and a state change, and both end in CharacterProcessDamage.
        /// </summary>
        public static void NormalCharacterSkillNew(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {

            Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);

            if (actor != null)
            {
                Util.Vec2 v = new Util.Vec2(actor.Pos.x + msg.angleX * 2, actor.Pos.y + msg.angleY * 2);
                // Only remote actors are turned here; the local actor keeps its own facing.
                if (!actor.IsMyActor)
                    actor.SetForward(actor.Pos, v);

                if ((msg.type == Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NEEDCHARGE))
                {
                    if (actor.IsMyActor)
                        PLAYER.PlayingChargeAnim = true;

                    actor.Info.dPos.x = msg.PosX;
                    actor.Info.dPos.y = msg.PosY;
                    // The charged variant's id is skill_id * 10 + 5, so 1201 becomes 12015. Its
                    // Skill row supplies CastingTime and must exist.
                    int skillId = msg.skill_id * 10 + 5;
                    float castingTime = DataProperty.DataListManager.inst.GetData("Skill", skillId).GetFloat("CastingTime");

                    actor.m_is_playingskill = 2;
                    actor.skill_id = skillId;
                    actor.ChangeState(CharacterState.IDLE, false);
                    actor.PlaySkillAnim(skillId, true);
                    actor.PlaySkill(skillId);

                    // The charge coroutine is started 0.05 s before CastingTime ends, so a 0.8 s
                    // cast gives 0.75 s. Damage is then processed at once, and the return skips
                    // the normal skill path below.
                    actor.StartCoroutine(PLAYER.StartChargeSkill(castingTime - 0.05f, actor, msg));
                    CharacterProcessDamage(msg);
                    return;

                }
                else
                {

                    actor.SkillInputPosX = msg.PosX;
                    actor.SkillInputPosY = msg.PosY;
                }
                Share.SkillInfo skillInfo = new Share.SkillInfo(msg.skill_id, 1, 0, 0);
                actor.skill_id = msg.skill_id;
                // The same Skill row feeds ProcessBySkillType and ChangeToPlaySkill, so cooldown
                // and target info are set before the actor changes state.
                DataProperty.Data data = GetSkillData(msg.skill_id);

                ProcessBySkillType(actor, data, msg);
                ChangeToPlaySkill(actor, data, msg);

                CharacterProcessDamage(msg);
            }
            else
            {
                // When the attacker is not loaded, targets still show their hits through
                // DamageNoAttacker.
                DamageNoAttacker(msg);
            }
        }

        /// <summary>
        /// Puts the skill into cooldown on Panel_Attack only for the local player's single-phase
        /// skills, where MaxPhase is 1.
        /// </summary>
        static void ProcessForOwnPlayer(Actor attacker, DataProperty.Data data, Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg, int maxPhase, int skillType, int nextPhaseID)
        {
            if (attacker == PLAYER.CurrentActor && maxPhase == 1)
            {
                UI.GetPanel<Panel_Attack>().SetEquipSlotSkillIsCooltime(msg.skill_id);
            }
        }

        static void ProcessForAllActor(Actor actorAttacker, DataProperty.Data data, Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg, int skillType)
        {
            // For SkillType 3 with at least one damage entry, the attacker is looked up again by
            // id and given the first target's Actor_Info as its target info.
            if (skillType == 3 && msg.damage_list.Count > 0)
            {
                Actor actorAttacker2 = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);

                if (actorAttacker2 != null)
                {
                    Share.Actor_Info info = Singleton<CharacterManager>.inst.GetActorInfo(msg.damage_list[0].target_id);
                    actorAttacker2.SetTargetInfo(info);
                }
            }
        }

        static void ProcessBySkillType(Actor actorAttacker, DataProperty.Data data, Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {
            int maxPhase = data.GetInt("MaxPhase");
            int nextPhaseID = data.GetInt("NextPhaseID");
            int skillType = data.GetInt("SkillType");

            ProcessForOwnPlayer(actorAttacker, data, msg, maxPhase, skillType, nextPhaseID);
            ProcessForAllActor(actorAttacker, data, msg, skillType);
        }


        /// <summary>
        /// Schedules hit display on the attacker. The delay is HoldTime, plus PreAnimTime for
        /// charge skills that have a SkillSpecial row with the same ID; for example, 0.3 + 0.2 =
        /// 0.5 s.
        /// </summary>
        public static void CharacterProcessDamage(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {
            DataProperty.Data data = GetSkillData(msg.skill_id);


            Actor actorAttacker = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);
            if (actorAttacker != null)
            {
                float delay = data.GetFloat("HoldTime");

                if (data.GetString("MoveType") == "charge")
                {
                    DataProperty.Data spData = DataProperty.DataListManager.inst.GetData("SkillSpecial", data.ID);

                    if (spData != null)
                        delay = delay + spData.GetFloat("PreAnimTime");
                }


                actorAttacker.ProcessDamageList(msg.damage_list, data.GetString("Effect_Target"), delay);

            }
            // Dungeon counters run even when the attacker lookup returned null.
            if (PLAYER.IsInDungeonMode())
            {
                ProcessDungeonCondition(actorAttacker, msg.damage_list);
            }
        }

        /// <summary>
        /// Computes the same delay as CharacterProcessDamage but applies the hits straight to the
        /// targets through the static ProcessDamageList, since there is no attacker actor.
        /// </summary>
        public static void DamageNoAttacker(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {
            DataProperty.Data data = GetSkillData(msg.skill_id);
            float delay = data.GetFloat("HoldTime");

            if (data.GetString("MoveType") == "charge")
            {
                DataProperty.Data spData = DataProperty.DataListManager.inst.GetData("SkillSpecial", data.ID);

                if (spData != null)
                    delay = delay + spData.GetFloat("PreAnimTime");
            }
            ProcessDamageList(msg.damage_list, data.GetString("Effect_Target"), delay);
        }
        private static void ProcessDamageList(List<Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE> damageList, string effect, float delay)
        {
            foreach (var t in damageList)
            {
                Actor target = Singleton<CharacterManager>.inst.GetActor(t.target_id);
                // Entries whose target is not loaded, or whose damage is zero, are skipped, so
                // zero-value results show nothing.
                if (target == null)
                    continue;

                if (t.damage == 0)
                    continue;

                // After the steps below, showValue equals damage, oldhp is always zero and newhp
                // equals hp_result. For example, damage 120 with hp_result 380 shows 120 and sets
                // HP to 380.
                int oldhp = t.damage;
                int newhp = t.hp_result + oldhp;

                bool isDead = false;
                int showValue = t.damage;

                showValue = oldhp;
                isDead = (t.type == Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE.RESULT_TYPE.DEAD);
                oldhp -= showValue;
                newhp = t.hp_result + oldhp;

                // The pair is (amount, style), with 3 for healing, 2 for a critical and 1 for a
                // normal hit. BLOCKED and DODGE keep the default pair (0, 0).
                KeyValuePair<int, int> value = new KeyValuePair<int, int>();
                if (t.type == Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP)
                {
                    value = new KeyValuePair<int, int>(showValue, 3);
                }
                else if (t.type != Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && t.type != Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
                {
                    value = new KeyValuePair<int, int>(showValue, t.is_critical ? 2 : 1);
                }

                target.OnHit(delay, null, value, newhp, isDead, effect, false);
            }
        }

        public static DataProperty.Data GetSkillData(int id)
        {
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Skill", id);
            return data;
        }
        /// <summary>
        /// When the player owns skill_id, its SkillInfo and Skill row are used. Otherwise the
        /// origin skill from Share.SkillInfo.GetOriginSkill is used, together with the Skill row of
        /// that origin's skillID.
        /// </summary>
        public static void GetSkillInfoAndData(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg, out Share.SkillInfo skillInfo, out DataProperty.Data skillData)
        {
            skillInfo = PLAYER.GetSkillInfoByID(msg.skill_id);
            if (skillInfo == null)
            {
                skillInfo = Share.SkillInfo.GetOriginSkill(msg.skill_id);

                skillData = GetSkillData(skillInfo.skillID);
            }
            else
            {
                skillData = GetSkillData(msg.skill_id);
            }
        }

        /// <summary>
        /// Hands the packet to the actor, then either enters the SKILL state or calls PlaySkill
        /// without a state change.
        /// </summary>
        public static void ChangeToPlaySkill(Actor actor, DataProperty.Data data, Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
        {
            actor.SetSkill(msg);

            string skillAnimationName = data.GetString("AnimationName");
            // AnimationName "None" always plays without a state change, and for SkillType 3 "buff"
            // does too.
            bool playSkillAnimation=(skillAnimationName!="None");
            if (data.GetInt("SkillType") == 3)
            {
                playSkillAnimation=playSkillAnimation && (skillAnimationName!="buff");
            }
            if (playSkillAnimation)
                actor.ChangeState(CharacterState.SKILL, true);
            else
                actor.PlaySkill();

        }

        //技能buff
        private static void CharacterBuffDamage(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_BUFFDAMAGE msg)
        {

            Actor actorAttacker = Singleton<CharacterManager>.inst.GetActor(msg.attacker_id);

            if (actorAttacker != null)
            {
                if (msg.damage_list.Count > 0)
                {
                    string effName = string.Empty;

                    DataProperty.Data dataBuff = DataProperty.DataListManager.inst.GetData("Buff", msg.buff_id);

                    effName = dataBuff.GetString("Eff_OnHit");


                    DataProperty.Data data = GetSkillData(msg.skill_id);
                    if (data != null)
                    {
                        if (effName == string.Empty)
                        {
                            effName = data.GetString("Effect_Target");
                        }

                        actorAttacker.OnCheckDamageTargets(0, msg.damage_list, effName, true);
                    }
                }
                if (PLAYER.IsInDungeonMode())
                {
                    ProcessDungeonCondition(actorAttacker, msg.damage_list);
                }

            }

        }

        private static bool OnCharacterBuffDamage(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_BUFFDAMAGE pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_BUFFDAMAGE>(stream);
            CharacterBuffDamage(pks);
            return true;
        }

        /// <summary>
        /// Updates the player's dungeon statistics. When the local player attacks, it counts hits,
        /// crits and the hit rate; when another actor attacks, it counts crits and dodges on the
        /// local player.
        /// </summary>
        private static void ProcessDungeonCondition(Actor attacker, List<Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE> damageList)
        {
            if (attacker == PLAYER.CurrentActor)
            {
                foreach (var t in damageList)
                {
                    // Every entry counts toward TotalHitCnt. A hit or critical counts once toward
                    // HitCnt.
                    PLAYER.TotalHitCnt++;
                    if (t.is_hit || t.is_critical)
                    {
                        PLAYER.HitCnt++;
                    }
                    if (t.is_critical)
                    {
                        PLAYER.CritCnt++;
                    }
                }

                if (PLAYER.TotalHitCnt > 0)
                {
                    // This is integer division if the counters are ints.
                    PLAYER.HitRate = PLAYER.HitCnt / PLAYER.TotalHitCnt;
                }
            }
            else
            {
                // Only the first entry aimed at the local player counts. A critical adds to
                // BeenCritCnt; otherwise a DODGE adds to DodgeCnt, and one entry never adds to
                // both.
                var cur_damage = GetCurActorDamage(damageList);
                if (cur_damage != null)
                {
                    if (cur_damage.is_critical)
                    {
                        PLAYER.BeenCritCnt++;
                    }
                    else if (cur_damage.type == Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
                    {
                        PLAYER.DodgeCnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose target_id matches the local player's id, or null when none
        /// does; later entries for the same target are ignored.
        /// </summary>
        private static Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE GetCurActorDamage(List<Message.Server.Game.Protocol.ZC.PKS_ZC_DAMAGE> damageList)
        {
            foreach (var t in damageList)
            {
                if (t.target_id == PLAYER.CurrentActorInfo.id)
                {
                    return t;
                }
            }
            return null;
        }


        private static bool OnCharacterHP(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP>(stream);

            OnCharacterHP(pks);

            return true;
        }

        /// <summary>
        /// Applies each broadcast entry exactly like a single HP packet.
        /// </summary>
        private static bool OnCharacterHPBroadcast(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP_BROADCAST pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP_BROADCAST>(stream);

            foreach (var item in pks.list)
            {
                OnCharacterHP(item);
            }

            return true;
        }

        /// <summary>
        /// Writes HP into both Info.hp and the CAL_HP nature, and ignores unknown ids. The HUD is
        /// refreshed only for the local actor or its target, and only while a local actor exists.
        /// </summary>
        private static void OnCharacterHP(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP msg)
        {
            Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
            if (actor != null)
            {
                actor.Info.hp = msg.hp;
                actor.Info.nature[NatureType.CAL_HP] = msg.hp;
                if (PLAYER.CurrentActor != null)
                {
                    if (actor.IsMyActor)
                    {
                        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_PlayerHud();
                    }
                    else if (actor.IsMyTarget)
                    {
                        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_TargetHud();
                    }
                }
            }
        }

        private static bool OnCharacterEP(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_EP pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_EP>(stream);

            OnCharacterEP(pks);

            return true;
        }

        private static void OnCharacterEP(Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_EP msg)
        {
            Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);

            // EP is stored only for the local player, and other or missing actors' EP is
            // dropped.
            if (actor != null && actor.IsMyActor == true)
            {
                // EP and MaxEP are written both to the stat dictionary and to the matching fields
                // so the two stay equal.
                actor.Info.stat["EP"] = msg.ep;
                actor.Info.ep = msg.ep;
                actor.Info.stat["MaxEP"] = msg.max_ep;
                actor.Info.max_ep = msg.max_ep;
            }
        }

        private static bool OnCharacterHPEP(System.IO.MemoryStream stream)
        {
            // All HP entries are applied before any EP entries.
            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HPEP pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HPEP>(stream);

            foreach (var item in pks.hplist)
            {
                OnCharacterHP(item);
            }

            foreach (var item in pks.eplist)
            {
                OnCharacterEP(item);
            }

            return true;
        }

        private static bool OnLevelUp(System.IO.MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_LEVELUP pks = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LEVELUP>(stream);

            Actor actor = Singleton<CharacterManager>.inst.GetActor(pks.instance_id);
            if (actor != null)
            {
                // The packet position is replaced with the actor's client position, so the info
                // bound below carries where the actor stands now rather than the packet's
                // coordinates.
                pks.info.posX = actor.Pos.x;
                pks.info.posY = actor.Pos.y;
                BindCharacterInfo(pks.info, false);
                BindCharacterStat(pks.stat);
                BindNature(pks.nature);

                // The level event, HUD, quest, menu, red-dot and SDK updates below run only for
                // the player's own character.
                if (pks.instance_id == PLAYER.current_character_Id)
                {
                    // The level event is sent for every level up to 35 and then for each multiple
                    // of 10. For example, level 36 is skipped and level 40 is sent.
                    if (pks.info.level <= 35 || pks.info.level % 10 == 0)
                    {
                        Singleton<SDKUtil>.inst.SendCustomEvent("af_level_achieved", pks.info.level.ToString());
                    }

                    PLAYER.BindExp();
                    UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_PlayerHud();
                    UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
                    UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
                    UI.GetPanel<Panel_PlayerInfoSimple>().Function_RedDot();

                    // The basic skill lock status is recomputed from the new level.
                    PLAYER.UpdateBasicSkillLockStatus(actor.Info.level, 1);

                    UI.GetPanel<Panel_PlayerInfoSimple>().action.UpdateMenuItems(true);

                    UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();

                    UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckStronger();
                    UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateLuckyDraw();
                    UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateDiamondLuckyDraw();

                    // Three red-dot event types are marked as changed for the new level.
                    Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Welfare7Day].Changed = true;
                    Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareSign].Changed = true;
                    Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Level].Changed = true;
                    StrongerManager.Inst.UpdateAllCondition(actor.Info.level);
                    StrongerManager.Inst.UpdatePetInfo();

                    GiftPackManager.UpdateGift2();
                    // Reports the player's uid, name, level, server, VIP level and the creation
                    // and current sync times, both converted to Unix seconds, to SDKUtil.
                    Singleton<SDKUtil>.inst.SubmitGameInfo("3", PLAYER.CurrentActorInfo.uid, PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.level, PLAYER.GameServerID, PLAYER.GameServerName, Singleton<RefreshTimer>.inst.GetUnixTimeStampSeconds(PLAYER.createPlayerTime), Singleton<RefreshTimer>.inst.GetUnixTimeStampSeconds(Singleton<RefreshTimer>.inst.GetSyncTime()), PLAYER.CurrentActor.VipLevel, string.Empty, 0f);
                }
            }
            // The sound plays even when the actor lookup failed. Effects and package check need
            // the actor.
            SOUND.PlaySound("Sound/system/char_levelup", false, null, 1f);
            if (actor != null)
            {
                EFF.Effect2(actor, "Level_Up", 0f, false, false);
                UI.AddEffect(UI.GetRoot(), "Eff_UI_DengJiTiSheng", "UI_Overstory");
                // The package check uses the new level that was bound above.
                PLAYER.CheckPackageFast(actor.Info.level);
            }

            return true;
        }

    }
}
