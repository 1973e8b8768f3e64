namespace DALRINOR.Common.Messaging
{
    /// <summary>
    /// The namespace of the messaging helpers that the traffic signal module manager (034) imports; none of its members is called yet.
    /// </summary>
    public static class MessagingNamespace
    {
    }
}
