namespace VELVATEC.Roadsoft.Road.OM.RS
{
    /// <summary>
    /// The namespace that the strategy report engine imports; none of its members is called yet.
    /// </summary>
    public static class RSNamespace
    {
    }
}

namespace System.Ext
{
    /// <summary>
    /// The namespace of the extensions that the strategy report engine imports; none of its members is called yet.
    /// </summary>
    public static class ExtNamespace
    {
    }
}
