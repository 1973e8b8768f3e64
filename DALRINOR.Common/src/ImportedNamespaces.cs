namespace DALRINOR.Common.Interfaces
{
    /// <summary>
    /// The namespace of the common interfaces that the traffic count ADT form imports; none of its members is called yet.
    /// </summary>
    public static class CommonInterfaceTypes
    {
    }
}

namespace DALRINOR.Common.Extensions.PCL.Winforms
{
    /// <summary>
    /// The namespace of the WinForms extension methods that the traffic count summary import imports; none of its members is called yet.
    /// </summary>
    public static class WinformsExtensions
    {
    }
}

namespace DALRINOR.Common.DB.ThrowAway
{
    /// <summary>
    /// The namespace of the throw-away database helpers that the traffic count segment map imports; none of its members is called yet.
    /// </summary>
    public static class ThrowAwayNamespace
    {
    }
}

namespace DALRINOR.Common.Extensions.CTDF
{
    /// <summary>
    /// The namespace of the extension methods that the traffic count segment map imports as CTDF; none of its members is called yet.
    /// </summary>
    public static class CTDFNamespace
    {
    }
}

namespace DALRINOR.Common.DB.PCL.Enums
{
    /// <summary>
    /// The namespace of the database enums that the traffic count segment map imports; none of its members is called yet.
    /// </summary>
    public static class DBEnumsNamespace
    {
    }
}
