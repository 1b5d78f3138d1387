using System.Collections.Generic;
using System.Globalization;

namespace DataProperty
{
    /// <summary>
    /// One row of a table: its columns by name as text. ID and Name come from the "id" and "name"
    /// columns; a missing column reads as null from Get, string.Empty from GetString and 0 from
    /// GetInt and GetFloat.
    /// </summary>
    public class Data
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public int ID { get; private set; }
        public string Name { get; private set; }

        internal Dictionary<string, string> Values
        {
            get { return values; }
        }

        internal void Add(string key, string value)
        {
            values[key] = value;
            if (key == "id")
            {
                ID = ToInt(value);
            }
            else if (key == "name")
            {
                Name = value;
            }
        }

        public string Get(string key)
        {
            string value;
            values.TryGetValue(key, out value);
            return value;
        }

        public string GetString(string key)
        {
            string value = Get(key);
            return value == null ? string.Empty : value;
        }

        public int GetInt(string key)
        {
            return ToInt(Get(key));
        }

        public float GetFloat(string key)
        {
            return ToFloat(Get(key));
        }

        /// <summary>
        /// "true"/"false" in any case, else a number other than 0 reads as true.
        /// </summary>
        public bool GetBoolean(string key)
        {
            string value = Get(key);
            bool result;
            if (bool.TryParse(value, out result))
            {
                return result;
            }
            return ToInt(value) != 0;
        }

        /// <summary>
        /// A new DataObject holding this row's columns as typed properties.
        /// </summary>
        public DataObject CreateObject()
        {
            DataObject obj = new DataObject();
            obj.Init(this);
            return obj;
        }

        /// <summary>
        /// A whole number reads as it is, a decimal is cut to its whole part, anything else is 0.
        /// </summary>
        internal static int ToInt(string value)
        {
            int result;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return (int)ToFloat(value);
        }

        internal static float ToFloat(string value)
        {
            float result;
            if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0;
        }
    }
}
