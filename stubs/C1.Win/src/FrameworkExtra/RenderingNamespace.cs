// Stand-in for ComponentOne's C1.Framework.Rendering namespace: the road project map settings import it; none of its members is called yet.
namespace C1.Framework.Rendering
{
    /// <summary>
    /// The namespace of the rendering classes that the road project map settings import; none of its members is called yet.
    /// </summary>
    public static class RenderingNamespace
    {
    }
}
