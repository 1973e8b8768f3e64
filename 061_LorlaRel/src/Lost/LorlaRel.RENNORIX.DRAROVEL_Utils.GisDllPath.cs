namespace LorlaRel.RENNORIX
{
    using System;

    public partial class DRAROVEL_Utils
    {
        /// <summary>
        ///   Folder of the kernel's own library, where its native parts are looked for;
        ///   ends with a directory separator.
        /// </summary>
        /// <returns>
        ///   folder of the kernel library
        /// </returns>
        public static string GisDllPath()
        {
            return ExecutingFolder();
        }
    }
}
