using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Helpers the Roadsoft modules share.
    /// </summary>
    public static class SharedUtils
    {
        /// <summary>
        /// Writes the IDs as one XML list for a procedure parameter: a root element holding one element per ID,
        /// in the order given (&lt;Segments&gt;&lt;SegmentID&gt;5&lt;/SegmentID&gt;...&lt;/Segments&gt;).
        /// </summary>
        public static string CreateXmlIDString<T>(this IEnumerable<T> ids, string rootName, string elementName)
        {
            return new XElement(rootName, ids.Select(id => new XElement(elementName, id))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
