/*
 * How a road name is matched against the search text.
 */
namespace VELVATEC.Roadsoft.Core
{
    public enum RoadNameSearchOption
    {
        Contains,
        ExactMatch,
        StartsWith
    }
}
