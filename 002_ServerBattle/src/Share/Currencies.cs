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
