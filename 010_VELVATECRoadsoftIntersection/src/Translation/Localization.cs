/*
 * Looks up localized strings from an embedded resource set, using the culture that was current
 * when the class was first used.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace VELVATEC.Roadsoft.Intersection.Translation
{
    /// <summary>
    /// Wrapper class for ResourceManager to access resources for Localization
    /// </summary>
    internal static class Localization
    {
        private static ResourceManager _ResMan;
        private static CultureInfo _CurrentCultureInfo;

        static Localization()
        {
            // The first thread to touch this class gets its UI culture set to match its formatting
            // culture.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;

            // The culture is captured only once, so later culture changes do not affect lookups.
            _CurrentCultureInfo = CultureInfo.CurrentCulture;
            _ResMan = new ResourceManager("VELVATEC.Roadsoft.Intersection.Translation.LocalizedStrings", Assembly.GetExecutingAssembly());

        }

        internal static string IntersectionReporting
        {
            get { return _ResMan.GetString("IntersectionReporting", _CurrentCultureInfo); }
        }
    }
}
