/*
 * Callback signature for driveway updates, receiving only the event data.
 */
namespace VELVATEC.Roadsoft.Driveway
{
    internal delegate void UpdateDrivewayEventHandler(UpdateDrivewayEventArgs e);
}
