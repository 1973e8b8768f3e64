using System;
using System.IO;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        /// <summary>
        /// Roadsoft's folder in the user's roaming application data, ending with a path separator (callers append
        /// a file name to it); created when missing.
        /// </summary>
        public static string RoamingAppDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELVATEC", "Roadsoft");
                Directory.CreateDirectory(path);
                return path + Path.DirectorySeparatorChar;
            }
        }
    }
}
