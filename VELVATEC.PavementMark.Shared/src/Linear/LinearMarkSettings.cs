namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>
    /// The linear marking module's remembered reference mile point (and whether it is in feet),
    /// which the split and adjust tools start from. Where the values were stored is in no file:
    /// they last the session.
    /// </summary>
    public static class LinearMarkSettings
    {
        public static double ReferenceMilepoint { get; set; }

        public static bool ReferenceIsFeet { get; set; }

        /// <summary>Keeps the values (for the session; see the class).</summary>
        public static void Save()
        {
        }
    }
}
