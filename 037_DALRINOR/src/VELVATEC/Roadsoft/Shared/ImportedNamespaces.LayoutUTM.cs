namespace VELVATEC.Roadsoft.Shared.layout
{
    /// <summary>
    /// The namespace of the shared layout helpers that the road history map form imports (as the alias "layout"); none of its members is called yet.
    /// </summary>
    public static class LayoutNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.UTM
{
    /// <summary>
    /// The namespace of the shared UTM coordinate helpers that the surface condition trend filter form imports; none of its members is called yet.
    /// </summary>
    public static class UTMNamespace
    {
    }
}
