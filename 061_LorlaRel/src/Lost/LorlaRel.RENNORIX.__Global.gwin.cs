// Routines the WinForms controls call on the kernel's __Global and that no file holds.
//
// The start-up hooks of the combo boxes and the rotation box (ActivateExtensions, INVARIANT) are
// lost; like the kernel's other start-up hooks (Internal.Initializer) they do nothing here. The
// version check (EnforceVersionCheck) is lost too and can't be verified: it refuses, raising the
// kernel's own error.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Start-up hook of the runtime parts that the size, font, shield combo boxes call; lost, does nothing here.
    /// </summary>
    internal static void ActivateExtensions()
    {
    }

    /// <summary>
    /// Check that the pattern and pen style combo boxes run before they set up; lost.
    /// </summary>
    internal static void EnforceVersionCheck()
    {
      throw new EGIS_Exception( "EnforceVersionCheck is lost from this build", "__Global", 0 ) ;
    }

    /// <summary>
    /// Start-up hook of the rotation combo box; lost, does nothing here.
    /// </summary>
    internal static void INVARIANT()
    {
    }
  }
}
