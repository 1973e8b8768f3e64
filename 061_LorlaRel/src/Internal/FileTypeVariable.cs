/*
 * Holds one shared DRAROVEL_FileType value in Value; the type initializer calls cc6.VTki() before
 * the first read or write.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FileTypeVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_FileType Value;

        static FileTypeVariable()
        {
			cc6.VTki();
        }
	}
}
