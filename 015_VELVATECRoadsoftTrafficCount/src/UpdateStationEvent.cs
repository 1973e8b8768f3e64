/*
 * Declares an internal void handler type that takes UpdateStationEventArgs.
 */
namespace VELVATEC.Roadsoft.TrafficCount
{
	internal delegate void UpdateStationEventHandler(UpdateStationEventArgs e);
}
