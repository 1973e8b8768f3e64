namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreUtils
    {
        /// <summary>
        /// The resource handler that the traffic-count Utils names by an alias (Rsc); none of its members is called yet.
        /// </summary>
        public static class GlobalResourceHandler
        {
        }
    }
}
