namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The government owner of a segment (the codes of zlkROAD_GovOwner, the segment's GovOwnerCode).
    /// No file names the codes, so the type holds none by name; a value is the stored code.
    /// </summary>
    public enum GovOwner : byte
    {
    }
}
