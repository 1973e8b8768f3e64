/*
 * A callback that carries the id of the work order to print.
 */
namespace VELVATEC.Roadsoft.Core
{
    public delegate void PrintWorkOrderRequestedEventHandler( int workOrderID );
}
