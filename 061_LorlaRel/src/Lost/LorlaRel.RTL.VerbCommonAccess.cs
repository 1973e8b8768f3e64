namespace LorlaRel.RTL
{
    /// <summary>
    /// Access levels named by __VerbDynamicAttribute.
    /// </summary>
    public enum VerbCommonAccess
    {
        ProtectedInternal
    }
}
