/*
 * How a find result combines with the current selection.
 */
namespace VELVATEC.Roadsoft.Core
{
    public enum FindFormSelectionOption
    {
        Replace,
        Append,
        Remove,
    }
}
