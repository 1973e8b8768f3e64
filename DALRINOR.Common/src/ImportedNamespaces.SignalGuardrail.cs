namespace DALRINOR.Common.Messaging
{
    /// <summary>
    /// The namespace of the messaging helpers that the traffic signal module manager (034) imports; none of its members is called yet.
    /// </summary>
    public static class MessagingNamespace
    {
    }
}

namespace DALRINOR.Common.PCL.PropertyControl
{
    /// <summary>
    /// The namespace of the PropertyControl helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class PropertyControlNamespace
    {
    }
}

namespace DALRINOR.Common.PCL.CustomFields
{
    /// <summary>
    /// The namespace of the CustomFields helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class CustomFieldsNamespace
    {
    }
}

namespace DALRINOR.Common.Search.Providers
{
    /// <summary>
    /// The namespace of the Providers helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class ProvidersNamespace
    {
    }
}
