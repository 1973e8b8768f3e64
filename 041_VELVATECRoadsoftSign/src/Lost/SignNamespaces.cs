namespace VELVATEC.Roadsoft.Sign.DB.SQLServer
{
    /// <summary>
    /// The namespace of the module's SQL Server classes that the work order list imports; none of its members is called yet.
    /// </summary>
    internal static class SignSQLServerNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Sign.Util.UserControls
{
    /// <summary>
    /// The namespace of the module's user controls that the global defaults form imports; none of its members is called yet.
    /// </summary>
    internal static class SignUserControlsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// The class that the global defaults form imports statically (using static); none of its members is called yet.
    /// </summary>
    internal static class SignInventoryForm
    {
    }
}
