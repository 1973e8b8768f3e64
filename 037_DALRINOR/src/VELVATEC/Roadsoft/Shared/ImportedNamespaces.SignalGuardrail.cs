namespace VELVATEC.Roadsoft.Shared.Extensions
{
    /// <summary>
    /// The namespace of the shared extension methods that the traffic signal module window (034) imports; none of its members is called yet.
    /// </summary>
    public static class SharedExtensionsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.ExtensionMethods
{
    /// <summary>
    /// The namespace of the shared extension methods that the traffic signal module window (034) imports; none of its members is called yet.
    /// </summary>
    public static class SharedExtensionMethodsNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Data.OM.TSQL
{
    /// <summary>
    /// The namespace of the TSQL helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class TSQLNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Data.Storage.TSQL
{
    /// <summary>
    /// The namespace of the TSQL helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class TSQLNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.Forms.ExtraLarge
{
    /// <summary>
    /// The namespace of the ExtraLarge helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class ExtraLargeNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.PCL.Map
{
    /// <summary>
    /// The namespace of the Map helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class MapNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.PCL.Road
{
    /// <summary>
    /// The namespace of the Road helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class RoadNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.PCL.Road.Collections
{
    /// <summary>
    /// The namespace of the Collections helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class CollectionsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Shared.Models.ExtraLarge
{
    /// <summary>
    /// The namespace of the ExtraLarge helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class ExtraLargeNamespace
    {
    }
}

namespace DALRINOR.Roadsoft.Shared.PCL.Documentation
{
    /// <summary>
    /// The namespace of the Documentation helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class DocumentationNamespace
    {
    }
}
