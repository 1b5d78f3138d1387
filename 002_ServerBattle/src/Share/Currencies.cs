using System.Collections.Generic;

namespace Share
{
    /// <summary>
    /// The amounts of a character's currencies and counters, by CurrenciesType. A type the server
    /// never sent reads as 0; ContainKey tells whether it was sent.
    /// </summary>
    public class Currencies
    {
        Dictionary<CurrenciesType, int> values = new Dictionary<CurrenciesType, int>();

        public int this[CurrenciesType type]
        {
            get
            {
                int value;
                values.TryGetValue(type, out value);
                return value;
            }
            set { values[type] = value; }
        }

        /// <summary>By the currency's table id.</summary>
        public int this[int type]
        {
            get { return this[(CurrenciesType)type]; }
            set { this[(CurrenciesType)type] = value; }
        }

        /// <summary>An amount the server never sent reads as defaultValue (0 when null).</summary>
        public int this[CurrenciesType type, int? defaultValue]
        {
            get
            {
                int value;
                return values.TryGetValue(type, out value) ? value : (defaultValue ?? 0);
            }
            set { values[type] = value; }
        }

        public bool ContainKey(CurrenciesType type)
        {
            return values.ContainsKey(type);
        }

        public int Count()
        {
            return values.Count;
        }

        public void Clear()
        {
            values.Clear();
        }
    }
}
