/*
 * Holds named Property values in one dictionary. Init refills it from a Data row and gives each
 * column a type by the first parse that succeeds. The Set overloads add a new Property or change
 * the existing one in place. The typed getters return defaults for an absent key, and Foreach
 * visits every stored property.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DataProperty
{
    /// <summary>
    /// The live, typed properties of one object, first copied from a table row. A missing key
    /// reads as null from Get, 0 from GetInt and GetFloat and string.Empty from GetString.
    /// </summary>
    public class DataObject
    {
        private Dictionary<string, Property> props = new Dictionary<string, Property>();

        /// <summary>
        /// Each column but the row's id and name becomes an int property when it parses as one,
        /// else a float, else a text.
        /// </summary>
        public void Init(Data data)
        {
            // Clearing first keeps properties from an earlier row, or ones set later, from
            // surviving a re-init.
            props.Clear();
            foreach (KeyValuePair<string, string> pair in data.Values)
            {
                // Data already exposes these two columns as ID and Name, so they are not copied.
                if (pair.Key == "id" || pair.Key == "name")
                {
                    continue;
                }
                int intValue;
                float floatValue;
                // Int is tried before float, so "5" becomes an int property, "5.5" a float and
                // "abc" a text. "1e3" fails the integer parse but reads as the float 1000.
                if (int.TryParse(pair.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                {
                    Set(pair.Key, intValue);
                }
                else if (float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
                {
                    Set(pair.Key, floatValue);
                }
                else
                {
                    Set(pair.Key, pair.Value);
                }
            }
        }

        public Property Get(string key)
        {
            Property prop;
            props.TryGetValue(key, out prop);
            return prop;
        }

        public int GetInt(string key)
        {
            Property prop = Get(key);
            return prop == null ? 0 : prop.GetInt();
        }

        public float GetFloat(string key)
        {
            Property prop = Get(key);
            return prop == null ? 0 : prop.GetFloat();
        }

        public string GetString(string key)
        {
            Property prop = Get(key);
            return prop == null ? string.Empty : prop.GetString();
        }

        public void Set(Property prop)
        {
            // Replaces any property under the same key, unlike the typed overloads below, which
            // update in place.
            props[prop.Key] = prop;
        }

        public void Set(string key, int value)
        {
            // An existing property is changed through its own Set rather than replaced, so a
            // Property object already returned by Get sees the new value.
            Property prop = Get(key);
            if (prop == null)
                props[key] = new Property(key, value);
            else
                prop.Set(value);
        }

        public void Set(string key, float value)
        {
            Property prop = Get(key);
            if (prop == null)
                props[key] = new Property(key, value);
            else
                prop.Set(value);
        }

        public void Set(string key, string value)
        {
            Property prop = Get(key);
            if (prop == null)
                props[key] = new Property(key, value);
            else
                prop.Set(value);
        }

        public void Foreach(Action<Property> action)
        {
            foreach (Property prop in props.Values)
            {
                action(prop);
            }
        }
    }
}
