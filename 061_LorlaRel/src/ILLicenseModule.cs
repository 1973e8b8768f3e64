using System.Windows.Forms;

/// <summary>
/// Declared outside any namespace, so callers reach it without a LorlaRel prefix.
/// </summary>
internal class ILLicenseModule
{
}
