/*
 * Tags which of Property's three value fields holds the current value.
 */
namespace DataProperty
{
    public enum ValueType
    {
        INT,
        FLOAT,
        STRING
    }
}
