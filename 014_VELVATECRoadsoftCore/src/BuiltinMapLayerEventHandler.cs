/*
 * A callback that is handed the BuiltinMapLayer an event concerns.
 */
namespace VELVATEC.Roadsoft.Core
{
    public delegate void BuiltinMapLayerEventHandler( BuiltinMapLayer mapLayer );
}
