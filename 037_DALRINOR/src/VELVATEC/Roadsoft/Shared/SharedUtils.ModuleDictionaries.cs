namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Called once the layer and module lookups are refreshed. The layer lists and lookups of
        /// SharedUtils are read afresh from RoadsoftLayerType.Modules on every use, so none holds
        /// entries to rebuild.
        /// </summary>
        public static void RefreshModuleDictionaries()
        {
        }
    }
}
