using System.Collections;
using System.Collections.Generic;

namespace DataProperty
{
    /// <summary>
    /// The rows of one table in file order, keyed by their id (a row without an id takes its
    /// position as key) and by their name.
    /// </summary>
    public class DataList : IEnumerable<KeyValuePair<uint, Data>>
    {
        private Dictionary<uint, Data> allData = new Dictionary<uint, Data>();
        private Dictionary<string, Data> byName = new Dictionary<string, Data>();
        private List<Data> rows = new List<Data>();

        public Dictionary<uint, Data> AllData
        {
            get { return allData; }
        }

        public int Count
        {
            get { return rows.Count; }
        }

        /// <summary>
        /// A later row with the same id or name replaces the earlier one in the lookups.
        /// </summary>
        internal void Add(Data data)
        {
            uint key = data.Get("id") != null ? (uint)data.ID : (uint)rows.Count;
            rows.Add(data);
            allData[key] = data;
            if (!string.IsNullOrEmpty(data.Name))
            {
                byName[data.Name] = data;
            }
        }

        public Data GetByIndex(int index)
        {
            if (index < 0 || index >= rows.Count)
            {
                return null;
            }
            return rows[index];
        }

        public Data Get(int id)
        {
            Data data;
            allData.TryGetValue((uint)id, out data);
            return data;
        }

        /// <summary>
        /// The row of this name; a key that names no row is taken as the text of a row's id, as
        /// callers pass ids as text too (a monster's type id, an effect's number).
        /// </summary>
        public Data Get(string name)
        {
            Data data;
            if (name == null)
            {
                return null;
            }
            if (byName.TryGetValue(name, out data))
            {
                return data;
            }
            uint id;
            if (uint.TryParse(name, out id) && allData.TryGetValue(id, out data) && data.Get("id") == name)
            {
                return data;
            }
            return null;
        }

        public IEnumerator<KeyValuePair<uint, Data>> GetEnumerator()
        {
            return allData.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
