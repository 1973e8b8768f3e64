using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Implicit values 0..2; add new members only at the end.
    /// </summary>
    public enum RoadsoftSuiteApplicationType
    {
        Roadsoft = 0,
        LDC,
        Mobile,
        /// <summary>
        /// Available in both the desktop application and the LDC.
        /// </summary>
        Both
    }
}
