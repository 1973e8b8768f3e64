/*
 * A callback that receives the arguments of a layer data update.
 */
namespace VELVATEC.Roadsoft.Core
{
    public delegate void LayerDataUpdatedDelegate( LayerDataUpdatedEventArgs e );
}
