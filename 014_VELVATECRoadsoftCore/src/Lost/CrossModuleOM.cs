namespace VELVATEC.Roadsoft.Core.CrossModule.OM
{
    /// <summary>
    /// The namespace of the object models shared across modules that the guardrail post DAL imports; none of its members is called yet.
    /// </summary>
    public static class CrossModuleOM
    {
    }
}
