namespace DALRINOR.Roadsoft.Shared.PCL.RoadsoftUtils
{
    /// <summary>
    /// The namespace of the Roadsoft utilities that the Sign dashboard names under an alias; none of its members is called yet.
    /// </summary>
    public static class RoadsoftUtilsNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.PCL
{
    /// <summary>
    /// The namespace of the Roadsoft classes that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftPCLNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.PCL.OM
{
    /// <summary>
    /// The namespace of the Roadsoft object model that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftOMNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.PCL.OM.GPS
{
    /// <summary>
    /// The namespace of the Roadsoft GPS objects that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftOMGPSNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.Recorder
{
    /// <summary>
    /// The namespace of the recorder that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class RecorderNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.CommandBinding
{
    /// <summary>
    /// The namespace of the command bindings that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class CommandBindingNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.Util.Plugins
{
    /// <summary>
    /// The namespace of the plug-in helpers that the Sign global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class UtilPluginsNamespace
    {
    }
}
