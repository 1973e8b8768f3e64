namespace VELVATEC.Roadsoft.Core.States
{
    /// <summary>
    /// The namespace of the core state helpers that the Sign dashboard imports; none of its members is called yet.
    /// </summary>
    public static class CoreStatesNamespace
    {
    }
}
