/*
 * Declares an internal delegate whose handlers receive only update event arguments, with no
 * sender.
 */
namespace VELVATEC.Roadsoft.TrafficSignal
{
    delegate void UpdateTrafficSignalEventHandler(UpdateTrafficSignalEventArgs e);
}
