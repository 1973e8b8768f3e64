namespace VELVATEC.Roadsoft.Shared.Utility
{
    /// <summary>
    /// The namespace of the shared utilities that the mini-map and snapping tools import; none of its members is called yet.
    /// </summary>
    public static class SharedUtility
    {
    }
}
