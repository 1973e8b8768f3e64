using System.Windows.Forms;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

/// <summary>
/// Declared outside any namespace, so callers reach it without a LorlaRel prefix.
/// </summary>
internal class ILLicenseModule
{
}
