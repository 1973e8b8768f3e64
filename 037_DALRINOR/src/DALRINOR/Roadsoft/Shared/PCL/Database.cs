namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// The schemas of the Roadsoft database that tables are placed in by name.
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// The schema of the lookup tables all modules share.
        /// </summary>
        public const string zShared = "zShared";
    }
}
