using System.ComponentModel;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Lets a property grid open a <see cref="SimpleAuditData"/> and show its action, date and
    /// users as sub-items.
    /// </summary>
    public class SimpleAuditDataConverter : ExpandableObjectConverter
    {
    }
}
