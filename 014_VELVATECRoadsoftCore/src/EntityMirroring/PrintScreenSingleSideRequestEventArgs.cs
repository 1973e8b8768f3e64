/*
 * A callback that carries the id of the sidewalk to print.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public delegate void PrintScreenSingleSideRequestedEventHandler( int sidewalkID );
}
