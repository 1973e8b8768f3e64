// Stand-in for VisualHint's Smart PropertyGrid: the namespace of its 2010 assembly.
namespace SmartPropertyGrid2010
{
    /// <summary>
    /// The namespace of the grid's 2010 assembly that the road module's URCISampleModuleManager (017) imports;
    /// none of its members is called yet.
    /// </summary>
    public static class SmartPropertyGrid2010Namespace
    {
    }
}
