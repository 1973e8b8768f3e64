namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// The framework licence of the open distribution; the view manager sets it when a
        /// distribution opens.
        /// </summary>
        public static FWVersionInfo CurrentFWVersionInfo { get; set; }
    }
}
