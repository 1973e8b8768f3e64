namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// The four user-named generic fields of a guardrail (zlkGRAIL_Generic1 to 4).
    /// </summary>
    public class GenericFields
    {
        public Generic1LookupValue Generic1 { get; set; }
        public Generic2LookupValue Generic2 { get; set; }
        public Generic3LookupValue Generic3 { get; set; }
        public Generic4LookupValue Generic4 { get; set; }
    }
}
