namespace VELVATEC.Roadsoft.Core.LegacySync
{
    /// <summary>
    /// The namespace of the legacy sync helpers that the road module's surface condition trend filter form imports; none of its members is called yet.
    /// </summary>
    public static class LegacySyncNamespace
    {
    }
}
