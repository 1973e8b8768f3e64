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

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The access control of a segment (the codes of zlkROAD_AccessControl). No file names the codes, so
    /// the type holds none by name; a value is the stored code.
    /// </summary>
    public enum AccessControl
    {
    }

    /// <summary>
    /// The travel direction of a divided segment (the codes of zlkROAD_DividedDirection). No file names
    /// the codes, so the type holds none by name; a value is the stored code.
    /// </summary>
    public enum DividedDirection
    {
    }

    /// <summary>
    /// The median type of a segment (the codes of zlkROAD_MedianType). No file names the codes, so the
    /// type holds none by name; a value is the stored code.
    /// </summary>
    public enum MedianType
    {
    }

    /// <summary>
    /// The facility type of a segment (the codes of zlkROAD_FacilityType). No file names the codes, so
    /// the type holds none by name; a value is the stored code.
    /// </summary>
    public enum FacilityType
    {
    }
}
