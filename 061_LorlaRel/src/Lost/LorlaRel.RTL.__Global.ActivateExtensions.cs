// Start-up hook of the RTL that the WinForms combo boxes call and that no file holds.
namespace LorlaRel.RTL
{
    public static partial class __Global
    {
        /// <summary>
        /// Start-up hook of the RTL parts that the size, font and shield combo boxes call; lost;
        /// like the kernel's other start-up hooks it does nothing here.
        /// </summary>
        internal static void ActivateExtensions()
        {
        }
    }
}
