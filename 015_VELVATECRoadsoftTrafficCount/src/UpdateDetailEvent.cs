/*
 * Declares an internal void handler type that takes UpdateDetailEventArgs.
 */
namespace VELVATEC.Roadsoft.TrafficCount
{
	internal delegate void UpdateDetailEventHandler(UpdateDetailEventArgs e);
}
