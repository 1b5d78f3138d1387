/*
 * Wraps one server buff message together with its table row and tracks its remaining time and
 * visual effects. The constructor reads the row's effect id and type, then BindPacket copies the
 * message into a new BuffPacket. Later messages for the same buff go through UpdatePacket, which
 * refreshes that same object. SetVisible creates or removes the effects on the owner actor.
 * Process is called each frame to count LifeTime down, and it reports when the buff should end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;


public class Buff
{
    BuffPacket m_packet;
    DataProperty.Data m_data;


    /// <summary>
    /// Maps effect path to effect type; the constructor adds at most one entry, and only when both
    /// EffID and EffType are non-empty.
    /// </summary>
    Dictionary<string, string> effectDic = new Dictionary<string, string>();
    /// <summary>
    /// Effects spawned from effectDic; kept so Destroy can remove each one.
    /// </summary>
    List<Effect> effectList = new List<Effect>();

    Actor tempActor;

    public Buff(PKS_ZC_BUFF packet, DataProperty.Data data)
    {
        m_data = data;
        string effectPath = string.Empty;
        string effectID = m_data.GetString("EffID");
        if(!string.IsNullOrEmpty(effectID))
        {
            effectPath = effectID;
            if (!string.IsNullOrEmpty(m_data.GetString("EffType")))
            {
                effectDic.Add(effectPath, m_data.GetString("EffType"));
            }
        }

        BindPacket(packet);
    }

    public BuffPacket Packet { get { return m_packet; } }
    public DataProperty.Data Info { get { return m_data; } }
    /// <summary>
    /// Replaces m_packet with a fresh object; IsNotMove is true only when the row's IsNotMove
    /// equals 1, and IsNotAttack and IsNotSkill stay false.
    /// </summary>
    public void BindPacket(PKS_ZC_BUFF packet)
    {
        m_packet = new BuffPacket();
        m_packet.InstanceID = packet.buff_instanceid;
        m_packet.OwnerID = packet.owner_instance_id;
        m_packet.ID = packet.id;
        m_packet.Level = packet.level;
        m_packet.CasterID = packet.caster_instance_id;

        m_packet.LifeTime = packet.remnanttime;
        m_packet.IsNotMove = m_data.GetInt("IsNotMove") == 1 ? true : false;

        // TotalActiveTime takes the larger of the server's remaining time and the table duration,
        // e.g. remnanttime 12 against DurationTime 10 gives 12.
        float totalTime = m_data.GetFloat("DurationTime");

        if (packet.remnanttime > totalTime)
        {
            m_packet.TotalActiveTime = packet.remnanttime;
        }
        else
        {
            m_packet.TotalActiveTime = totalTime;
        }
    }

    /// <summary>
    /// Updates the existing BuffPacket in place, so IsNotMove keeps the value set by BindPacket.
    /// </summary>
    public void UpdatePacket(PKS_ZC_BUFF packet)
    {
        m_packet.InstanceID = packet.buff_instanceid;
        m_packet.OwnerID = packet.owner_instance_id;
        m_packet.ID = packet.id;
        m_packet.Level = packet.level;
        m_packet.CasterID = packet.caster_instance_id;

        m_packet.LifeTime = packet.remnanttime;

        float totalTime = m_data.GetFloat("DurationTime");
        if (packet.remnanttime > totalTime)
        {
            m_packet.TotalActiveTime = packet.remnanttime;
        }
        else
        {
            m_packet.TotalActiveTime = totalTime;
        }
    }


    public void SetVisible(Actor owner, bool isVisible)
    {

        tempActor = owner;
        if (isVisible)
        {
            // Equal counts mean the effects already exist, so nothing is spawned twice; if the
            // stored type is not "2", nothing is created and this loop runs again on the next
            // call.
            if (effectList.Count == effectDic.Count)
                return;

            foreach (KeyValuePair<string, string> item in effectDic)
            {
                switch (item.Value)
                {
                    case "2":
                        effectList.Add(EFF.Effect2(owner, item.Key, 0f, false, false));
                        break;
                }
            }
        }
        else
        {
            Destroy();
        }
    }

    public void Destroy()
    {
        effectList.ForEach(eff => EFF.DestroyEffect(eff));
        effectList.Clear();
    }

    /// <summary>
    /// Returns true once the buff should end; e.g. LifeTime 0.05 with deltaTime 0.1 drops to -0.05
    /// and returns false, then the next call returns true.
    /// </summary>
    public bool Process(float deltaTime)
    {
        bool isCanceled = false;

        if (Packet.LifeTime > 0)
        {
            // A missing or dead owner ends the buff at once, and LifeTime is left unchanged.
            if (IsInterrupt())
            {
                isCanceled = true;
            }
            else
            {
                Packet.LifeTime -= deltaTime;
            }
        }
        else
        {
            isCanceled = true;
        }
        
        return isCanceled;
    }

    #region Private

    bool IsInterrupt()
    {
        bool isInterrupt = false;
        Actor ownwer = Singleton<CharacterManager>.inst.GetActor(m_packet.OwnerID);
        if(ownwer==null || ownwer.IsDead)
        {
            isInterrupt = true;
        }
        return isInterrupt;
    }

    #endregion
}

public class BuffPacket
{
    public bool IsNotAttack;
    public bool IsNotMove;
    public bool IsNotSkill;

    public float TotalActiveTime;
    public float LifeTime;

    public int ID;  //BUFF ID
    public int OwnerID;  //INSTANCE ID
    public int CasterID;  //INSTANCE ID

    public uint InstanceID; //BUFF Instance ID

    public int Level;


    public BuffPacket()
    {
        IsNotAttack = false;
        IsNotMove = false;
        IsNotSkill = false;
        TotalActiveTime = 0;

        ID = 0;
        OwnerID = 0;
        InstanceID = 0;
        Level = 0;
        CasterID = 0;
        LifeTime = 0;

    }
}
