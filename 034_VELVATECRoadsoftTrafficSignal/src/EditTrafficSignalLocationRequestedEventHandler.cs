/*
 * Declares an internal delegate for handlers that receive a sender and location-edit event
 * arguments.
 */
namespace VELVATEC.Roadsoft.TrafficSignal
{
    delegate void EditTrafficSignalLocationRequestedEventHandler(object sender, TrafficSignalLocationEditEventArgs e);
}
