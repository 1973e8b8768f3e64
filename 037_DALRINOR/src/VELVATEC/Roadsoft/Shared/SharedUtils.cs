using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Helpers the Roadsoft modules share.
    /// </summary>
    public static partial class SharedUtils
    {
        /// <summary>
        /// Writes the IDs as one XML list for a procedure parameter: a root element holding one element per ID,
        /// in the order given (&lt;Segments&gt;&lt;SegmentID&gt;5&lt;/SegmentID&gt;...&lt;/Segments&gt;).
        /// </summary>
        public static string CreateXmlIDString<T>(this IEnumerable<T> ids, string rootName, string elementName)
        {
            return new XElement(rootName, ids.Select(id => new XElement(elementName, id))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// True when the date fits a SQL Server smalldatetime column (1900-01-01 through 2079-06-06 23:59).
        /// </summary>
        public static bool IsValidSmallDateTime(System.DateTime value)
        {
            return value >= new System.DateTime(1900, 1, 1) && value <= new System.DateTime(2079, 6, 6, 23, 59, 0);
        }
    }
}
