/*
 * Holds a shared bool array, Flags, null until assigned; the static constructor calls cc6.VTki()
 * first.
 */
namespace Internal
{
    using System;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PreparedFlags
	{
        public static bool[] Flags;

        static PreparedFlags()
        {
			cc6.VTki();
        }
	}
}
