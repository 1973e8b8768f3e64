/*
 * Kinds of change an audit records, with fixed values 0 to 4 and a display text for each.
 */
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Core
{
    public enum AuditAction
    {
        [Description("Unknown/Unspecified")]
        Unknown = 0,
        [Description("Added")]
        Added = 1,
        [Description("Deleted")]
        Deleted = 2,
        [Description("Updated")]
        Updated = 3,
        [Description("Merged")]
        Merged = 4,
    }
}
