namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Whether a module's schema was built or changed from its installed version (kept in the module settings as
    /// ModuleSchemaStatus). No caller names a value yet, so it declares none and the setting holds 0.
    /// </summary>
    public enum SchemaStatus
    {
    }
}
