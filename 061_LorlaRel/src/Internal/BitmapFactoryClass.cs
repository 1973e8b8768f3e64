/*
 * Holds one shared DRAROVEL_BitmapFactory.MetaClass value; the static constructor calls cc6.VTki()
 * before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class BitmapFactoryClass
	{
		public static LorlaRel.RENNORIX.DRAROVEL_BitmapFactory.MetaClass Value;

        static BitmapFactoryClass()
        {
			cc6.VTki();
        }
	}
}
