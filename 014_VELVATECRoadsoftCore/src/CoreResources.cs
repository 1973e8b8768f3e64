/*
 * Exposes four images from the assembly's embedded resources as static properties. The static
 * constructor runs once, before first use. It sets the calling thread's UI culture to its current
 * culture, stores that culture and creates the ResourceManager. Every getter then looks up its key
 * under that stored culture.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace VELVATEC.Roadsoft.Core
{
    public static class CoreResources
    {
        #region FIELDS
        private static ResourceManager _ResMan;
        private static CultureInfo _CurrentCultureInfo;
        #endregion

        #region Constructors
        static CoreResources()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            _CurrentCultureInfo = CultureInfo.CurrentCulture;
            _ResMan = new ResourceManager("VELVATEC.Roadsoft.Core.Properties.Resources", Assembly.GetExecutingAssembly());
   }
        #endregion

        /// <summary>
        /// Each access calls GetObject again. A key with no matching resource returns null, and the
        /// cast passes that null through.
        /// </summary>
        public static System.Drawing.Image DataInterfaceImage => (System.Drawing.Image)_ResMan.GetObject("datainterface", _CurrentCultureInfo);

        public static System.Drawing.Image DashboardImage => (System.Drawing.Image)_ResMan.GetObject("dashboard", _CurrentCultureInfo);

        public static System.Drawing.Image WorkOrderImage => (System.Drawing.Image)_ResMan.GetObject("WorkOrder", _CurrentCultureInfo);


        public static System.Drawing.Image DocumentsImage => (System.Drawing.Image)_ResMan.GetObject("photos", _CurrentCultureInfo);
    }
}
