/*
 * Wraps a string array in a value type, so copies of the struct share the same array.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Net.Security;
using System.Security.Authentication;

using LorlaRel.RENNORIX;

namespace Internal
{
    internal struct StringList
    {
        internal string [] Items ;
    }
}
