/*
 * Declares a void handler type that receives only an integer station ID.
 */
namespace VELVATEC.Roadsoft.TrafficCount
{
	public delegate void PrintStationRequestedEventHandler(int stationID);
}
