// Start-up hook of the RTL that the WinForms combo boxes call and that no file holds.
namespace LorlaRel.RTL
{
    public static partial class __Global
    {
        /// <summary>
        /// Start-up hook of the RTL parts that the size, font and shield combo boxes call; lost,
        /// its callers do not tell its work, so it raises the kernel's own error.
        /// </summary>
        internal static void ActivateExtensions()
        {
            throw new LorlaRel.RENNORIX.EGIS_Exception( "ActivateExtensions is lost from this build", "__Global", 0 ) ;
        }
    }
}
