/*
 * Declares a public delegate for handlers that receive only an integer signal ID.
 */
namespace VELVATEC.Roadsoft.TrafficSignal
{
    public delegate void PrintTrafficSignalRequestedEventHandler(int signalID);
}
