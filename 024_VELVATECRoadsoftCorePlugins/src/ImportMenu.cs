namespace VELVATEC.Roadsoft.Core.Plugins.ImportMenu
{
    /// <summary>
    /// The namespace of the import menu that the core menus' settings import; none of its members is called yet.
    /// </summary>
    public static class ImportMenuNamespace
    {
    }
}
