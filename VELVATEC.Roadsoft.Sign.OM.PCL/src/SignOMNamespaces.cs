namespace VELVATEC.Roadsoft.Sign.PCL.AssetSubTypes
{
    /// <summary>
    /// The namespace of the sign asset subtypes that the global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class AssetSubTypesNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Sign.PCL.OM.GPS
{
    /// <summary>
    /// The namespace of the sign GPS objects that the global defaults form imports; none of its members is called yet.
    /// </summary>
    public static class SignGPSNamespace
    {
    }
}
