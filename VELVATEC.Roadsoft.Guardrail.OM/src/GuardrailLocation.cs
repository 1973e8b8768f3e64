namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Where a guardrail stands; the guardrail's inventory (Guardrail) builds on it.
    /// </summary>
    public class GuardrailLocation
    {
        public int ID { get; set; }
    }
}
