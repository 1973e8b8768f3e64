namespace VELVATEC.Roadsoft.DBManager.Properties {
    using System.Drawing;

    /// <summary>
    ///   The images of the main form's buttons. The part's Resources.resx and its images are not in the tree:
    ///   each image here is a blank placeholder of the usual 16 x 16 size.
    /// </summary>
    internal class Resources {

        private static Bitmap Blank() {
            return new Bitmap(16, 16);
        }

        internal static Bitmap database_delete {
            get { return Blank(); }
        }

        internal static Bitmap database_gear {
            get { return Blank(); }
        }

        internal static Bitmap database_lightning {
            get { return Blank(); }
        }

        internal static Bitmap database_refresh {
            get { return Blank(); }
        }

        internal static Bitmap database_save {
            get { return Blank(); }
        }
    }
}
