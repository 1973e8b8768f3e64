// Routines the WinForms controls call on the kernel's __Global and that no file holds.
//
// The start-up hooks of the combo boxes and the rotation box (ActivateExtensions, INVARIANT,
// EnforceVersionCheck) are lost and their callers do not tell their work; they raise the kernel's
// own error naming the lost routine.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Start-up hook of the runtime parts that the size, font, shield combo boxes call; lost.
    /// </summary>
    internal static void ActivateExtensions()
    {
      throw new EGIS_Exception( "ActivateExtensions is lost from this build", "__Global", 0 ) ;
    }

    /// <summary>
    /// Check that the pattern and pen style combo boxes run before they set up; lost.
    /// </summary>
    internal static void EnforceVersionCheck()
    {
      throw new EGIS_Exception( "EnforceVersionCheck is lost from this build", "__Global", 0 ) ;
    }

    /// <summary>
    /// Start-up hook of the rotation combo box; lost.
    /// </summary>
    internal static void INVARIANT()
    {
      throw new EGIS_Exception( "INVARIANT is lost from this build", "__Global", 0 ) ;
    }
  }
}
