// The strongly typed resources of this part, with the members its files call; Resources.resx holds blank
// placeholders for them.
namespace VELVATEC.Roadsoft.Bridge.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and kept. The check takes no lock, so two threads may each
                // build one, and the later assignment wins.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("VELVATEC.Roadsoft.Bridge.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// A null culture lets ResourceManager use the current UI culture for every lookup below.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Bridge
        {
            get
            {
                // A missing resource gives null, which the cast passes through. A resource of
                // another type makes the cast throw.
                object obj = ResourceManager.GetObject("Bridge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bridge_report
        {
            get
            {
                object obj = ResourceManager.GetObject("bridge_report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon find_icon
        {
            get
            {
                object obj = ResourceManager.GetObject("find_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon inspection
        {
            get
            {
                object obj = ResourceManager.GetObject("inspection", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon maintenance
        {
            get
            {
                object obj = ResourceManager.GetObject("maintenance", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
