/*
 * Two ways a driveway can be added: by reference or by location.
 */
namespace VELVATEC.Roadsoft.Driveway
{
    internal enum AddDriveway
    {
        ByReference,
        ByLocation
    }
}
