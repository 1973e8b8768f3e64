/*
 * Enumerates two segment kinds: station-network segments and user-selected segments.
 */
namespace VELVATEC.Roadsoft.TrafficCount
{
    internal enum SegType
    {
        StationNetwork,
        UserSelection
    }
}
