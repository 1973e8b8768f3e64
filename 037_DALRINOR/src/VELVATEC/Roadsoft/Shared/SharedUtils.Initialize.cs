namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Refreshes what SharedUtils derives from the modules; the map calls it when a new connection is made and
        /// when a module manager joins.
        /// </summary>
        public static void Initialize()
        {
            RefreshModuleDictionaries();
        }

        /// <summary>
        /// The connection string of the user's online backup storage (the map sets it from its settings).
        /// </summary>
        public static string AzureConnectionString { get; set; }
    }
}
