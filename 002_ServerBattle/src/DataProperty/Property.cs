/*
 * Holds one keyed value whose kind is set by the last Set call, which records the kind in Type.
 * Each getter switches on Type and converts from the field that Set wrote. The other two fields
 * keep whatever they held before, and the getters ignore them, so only the field that Type names
 * is ever read.
 */
using System.Globalization;

namespace DataProperty
{
    /// <summary>
    /// One typed value of a DataObject. Reading it as another type converts it: a float read as
    /// int is cut to its whole part, a text reads as the number it holds or 0.
    /// </summary>
    public class Property
    {
        private int intValue;
        private float floatValue;
        private string stringValue;

        public string Key { get; private set; }
        public ValueType Type { get; private set; }

        public Property(string key, int value)
        {
            Key = key;
            Set(value);
        }

        public Property(string key, float value)
        {
            Key = key;
            Set(value);
        }

        public Property(string key, string value)
        {
            Key = key;
            Set(value);
        }

        public void Set(int value)
        {
            Type = ValueType.INT;
            intValue = value;
        }

        public void Set(float value)
        {
            Type = ValueType.FLOAT;
            floatValue = value;
        }

        public void Set(string value)
        {
            Type = ValueType.STRING;
            stringValue = value;
        }

        public int GetInt()
        {
            switch (Type)
            {
                case ValueType.INT:
                    return intValue;
                case ValueType.FLOAT:
                    // The cast cuts toward zero, so 2.7f reads as 2 and -2.7f reads as -2.
                    return (int)floatValue;
                default:
                    return Data.ToInt(stringValue);
            }
        }

        public float GetFloat()
        {
            switch (Type)
            {
                case ValueType.INT:
                    // Widening to float loses precision above 2^24, so 16777217 reads back as
                    // 16777216.
                    return intValue;
                case ValueType.FLOAT:
                    return floatValue;
                default:
                    return Data.ToFloat(stringValue);
            }
        }

        public string GetString()
        {
            switch (Type)
            {
                case ValueType.INT:
                    return intValue.ToString();
                case ValueType.FLOAT:
                    // The invariant culture writes 1.5f as "1.5" whatever the machine's locale is.
                    return floatValue.ToString(CultureInfo.InvariantCulture);
                default:
                    return stringValue;
            }
        }
    }
}
