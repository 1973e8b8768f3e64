using DALRINOR.Roadsoft.Shared.PCL;
namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Unspecified is the default, value zero.
    /// </summary>
    public enum RestartMode
    {
        Unspecified,
        Restart,
        RestartWithLogin
    }
}
