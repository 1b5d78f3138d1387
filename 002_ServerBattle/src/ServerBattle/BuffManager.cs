/*
 * Creates ServerBuff instances from rows of the "Buff" data list and keeps a registry of some of
 * them. The keyed overload gives each buff a fresh uid from a running counter and registers it
 * under that uid. The uid-supplied overload and CreatCardeBuff return buffs that are never
 * registered. DeleteBuff is the only way to remove a registered buff.
 */
namespace ServerBattle
{
    using DataProperty;
    using Logger;
    using System.Collections.Generic;

    public static class BuffManager
    {
        /// <summary>
        /// Starts at 1 and is advanced only after a buff is registered, so the first keyed buff
        /// gets uid 1 and the second gets uid 2.
        /// </summary>
        private static uint m_buff_uid = 1;
        /// <summary>
        /// Holds only buffs made by the keyed CreateBuff overload.
        /// </summary>
        private static Dictionary<uint, ServerBuff> m_buff_list = new Dictionary<uint, ServerBuff>();

        /// <summary>
        /// On a hit, the buff is initialised with the current counter value, registered, and the
        /// counter is advanced. On a missing key it logs an error and returns null.
        /// </summary>
        public static ServerBuff CreateBuff(string key, int base_level, int level)
        {
            ServerBuff buff = null;
            Data data = DataListManager.inst.GetData("Buff", key);
            if (data != null)
            {
                buff = new ServerBuff();
                buff.Init(m_buff_uid, key, base_level, level, data);
                m_buff_list.Add(m_buff_uid, buff);
                m_buff_uid++;
                return buff;
            }
            if (data == null)
            {
                Log.ErrorLine("[ Error ] Buff '{0}' doesn't exist.", new object[] { key });
            }
            return buff;
        }

        /// <summary>
        /// Uses the caller's uid and fixed levels of 1 and 1. It neither registers the buff nor
        /// advances the counter, so its uid can equal that of a registered buff.
        /// </summary>
        public static ServerBuff CreateBuff(string key, uint uid)
        {
            ServerBuff buff = null;
            Data data = DataListManager.inst.GetData("Buff", key);
            if (data != null)
            {
                buff = new ServerBuff();
                buff.Init(uid, key, 1, 1, data);
                return buff;
            }
            if (data == null)
            {
                Log.ErrorLine("[ Error ] Buff '{0}' doesn't exist.", new object[] { key });
            }
            return buff;
        }

        /// <summary>
        /// Looks the row up by numeric id. ServerBuff.Init(data, ...) then takes the row ID as the
        /// uid, and the buff is not registered.
        /// </summary>
        public static ServerBuff CreatCardeBuff(int id, int levelFirst, int levelLast)
        {
            ServerBuff buff = null;
            Data data = DataListManager.inst.GetData("Buff", id);
            if (data != null)
            {
                buff = new ServerBuff();
                buff.Init(data, levelFirst, levelLast);
                return buff;
            }
            if (data == null)
            {
                Log.ErrorLine("[ Error ] Card Buff '{0}' doesn't exist.", new object[] { id });
            }
            return buff;
        }

        /// <summary>
        /// Removing a uid that is not registered leaves the dictionary unchanged and does not
        /// throw.
        /// </summary>
        public static void DeleteBuff(uint uid)
        {
            m_buff_list.Remove(uid);
        }
    }
}
