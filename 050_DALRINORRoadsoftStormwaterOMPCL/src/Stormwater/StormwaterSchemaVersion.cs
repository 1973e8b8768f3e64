namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater
{
    /// <summary>
    /// Provides constant values for use in serialization.
    /// </summary>
    public static class StormwaterSchemaVersion
    {
        /// <summary>
        /// Passed to Table attributes to choose the schema. Changing it renames the schema that
        /// every Stormwater01 model maps to.
        /// </summary>
        public const string ONE = "Stormwater01";
        public const string TWO = "Stormwater02";
    }
}
