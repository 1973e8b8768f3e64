/*
 * Holds a shared System.Text.Encoding reference, which stays null until assigned; the static
 * constructor calls cc6.VTki() first.
 */
namespace Internal
{
    using System.Text;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class DefaultEncoding
	{
        public static System.Text.Encoding Value;

        static DefaultEncoding()
        {
			cc6.VTki();
        }
	}
}
