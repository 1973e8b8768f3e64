/*
 * A callback that receives the arguments of a map layer event.
 */
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public delegate void RSMapLayerEventHandler( RSMapLayerEventArgs e );
}
