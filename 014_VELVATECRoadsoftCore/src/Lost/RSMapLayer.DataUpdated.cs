namespace VELVATEC.Roadsoft.Core
{
    public abstract partial class RSMapLayer
    {
        /// <summary>
        /// Tells the layer's listeners that the data of one shape changed (the built-in layers raise
        /// LayerDataUpdated; other layers hold no such event).
        /// </summary>
        public void DataUpdated(LayerDataUpdatedEventArgs.UpdateType updateType, int shapeUid)
        {
            BuiltinMapLayer builtinLayer = this as BuiltinMapLayer;
            if (builtinLayer != null)
            {
                builtinLayer.DataUpdated(updateType, shapeUid, null, false);
            }
        }
    }
}
