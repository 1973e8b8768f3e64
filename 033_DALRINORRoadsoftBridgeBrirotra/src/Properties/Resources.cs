// The strongly typed resources of this part, with the members its files call; Resources.resx holds blank
// placeholders for them.
namespace DALRINOR.Roadsoft.Bridge.Brirotra.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Made on first use and kept. The base name must match the embedded resource's
                // full name, or lookups find nothing.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DALRINOR.Roadsoft.Bridge.Brirotra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            // Null means lookups use the current UI culture.
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap database_table
        {
            get
            {
                // A missing name gives null, which casts to a null bitmap. A stored object of
                // another type throws InvalidCastException.
                object obj = ResourceManager.GetObject("database_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap page_white_magnify
        {
            get
            {
                object obj = ResourceManager.GetObject("page_white_magnify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
