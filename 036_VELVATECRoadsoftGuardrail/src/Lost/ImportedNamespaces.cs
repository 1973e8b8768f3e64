namespace VELVATEC.Roadsoft.Guardrail.Reports
{
    /// <summary>
    /// The namespace of the Reports helpers that the guardrail module (036) imports; none of its members is called yet.
    /// </summary>
    public static class ReportsNamespace
    {
    }
}
