using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace DataProperty
{
    /// <summary>
    /// Holds every parsed table by name. A table is one XML text: the root element names the
    /// table, each child element is a row and its attributes are the columns. A table that was
    /// never parsed is loaded on first use from the resource "XML/&lt;name&gt;"; when there is no
    /// such file the table and its rows read as null.
    /// </summary>
    public class DataListManager
    {
        private static DataListManager mInstance;
        private static readonly object mLock = new object();

        private Dictionary<string, DataList> tables = new Dictionary<string, DataList>();

        public static DataListManager inst
        {
            get
            {
                lock (mLock)
                {
                    if (mInstance == null)
                    {
                        mInstance = new DataListManager();
                    }
                    return mInstance;
                }
            }
        }

        /// <summary>
        /// Parses one table and stores it under its root element's name, replacing an earlier
        /// table of that name. The key only names the source; it returns false when the text is
        /// not well-formed XML or has no root element.
        /// </summary>
        public bool Parse(string key, string text)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(text);
            }
            catch (XmlException ex)
            {
                Debug.LogError("Parse " + key + ": " + ex.Message);
                return false;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return false;
            }
            DataList list = new DataList();
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                Data data = new Data();
                foreach (XmlAttribute att in node.Attributes)
                {
                    data.Add(att.Name, att.Value);
                }
                list.Add(data);
            }
            lock (mLock)
            {
                tables[root.Name] = list;
            }
            return true;
        }

        public DataList GetDataList(string name)
        {
            lock (mLock)
            {
                DataList list;
                if (tables.TryGetValue(name, out list))
                {
                    return list;
                }
            }
            TextAsset text = Resources.Load("XML/" + name) as TextAsset;
            if (text == null || !Parse("XML/" + name, text.text))
            {
                Debug.LogWarning("Table " + name + " is missing");
            }
            lock (mLock)
            {
                DataList list;
                if (!tables.TryGetValue(name, out list))
                {
                    // Remembered as missing so that the file is looked up only once.
                    tables[name] = null;
                }
                return list;
            }
        }

        public Data GetData(string name, int id)
        {
            DataList list = GetDataList(name);
            return list == null ? null : list.Get(id);
        }

        public Data GetData(string name, string key)
        {
            DataList list = GetDataList(name);
            return list == null ? null : list.Get(key);
        }

        /// <summary>
        /// The shown name of a reward: a card's ItemName, a pet's PetName or a currency's describe;
        /// string.Empty when the row is missing.
        /// </summary>
        public string QueryName(ItemType type, int id)
        {
            Data data;
            string column;
            switch (type)
            {
                case ItemType.CARD:
                    data = GetData("Card", id);
                    column = "ItemName";
                    break;
                case ItemType.PET:
                    data = GetData("Pet", id);
                    column = "PetName";
                    break;
                default:
                    data = GetData("Currencies", id);
                    column = "describe";
                    break;
            }
            return data == null ? string.Empty : data.GetString(column);
        }

        /// <summary>
        /// The shown (NameCN) name of the NatureORM property with this id; string.Empty when missing.
        /// </summary>
        public string QureyPropCNNameById(int id)
        {
            Data data = GetData("NatureORM", id);
            return data == null ? string.Empty : data.GetString("NameCN");
        }
    }
}
