/*
 * Categories for toggleable features, numbered 0 to 4 in declaration order.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public enum ToggleableFeatureCategory
    {
        Navigate,
        Select,
        Add,
        Edit,
        Delete,
    }
}
