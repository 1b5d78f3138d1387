/*
 * Declares an empty class whose public constructor does nothing.
 */
using System.Runtime.CompilerServices;

namespace DataProperty
{
    public class RapidXmlRegister
    {
        public RapidXmlRegister()
        {
        }
    }
}
