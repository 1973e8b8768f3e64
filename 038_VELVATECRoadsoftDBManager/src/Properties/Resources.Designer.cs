namespace VELVATEC.Roadsoft.DBManager.Properties {
    using System.Drawing;

    /// <summary>
    ///   The images of the main form's buttons and its icon. The part's Resources.resx and its images are not in
    ///   the tree: each image here is a blank placeholder of the usual 16 x 16 size.
    /// </summary>
    internal class Resources {

        private static Bitmap Blank() {
            return new Bitmap(16, 16);
        }

        /// <summary>A 16 x 16 32-bit icon, all pixels transparent, as an .ico file in memory.</summary>
        private static Icon BlankIcon() {
            const int pixels = 16 * 16 * 4, mask = 16 * 4, image = 40 + pixels + mask;
            var stream = new System.IO.MemoryStream();
            var writer = new System.IO.BinaryWriter(stream);
            writer.Write((short)0); writer.Write((short)1); writer.Write((short)1);
            writer.Write((byte)16); writer.Write((byte)16); writer.Write((byte)0); writer.Write((byte)0);
            writer.Write((short)1); writer.Write((short)32); writer.Write(image); writer.Write(22);
            writer.Write(40); writer.Write(16); writer.Write(32); writer.Write((short)1); writer.Write((short)32);
            writer.Write(0); writer.Write(pixels + mask); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0);
            writer.Write(new byte[pixels]);
            for (int i = 0; i < mask; i++)
                writer.Write((byte)0xFF);
            stream.Position = 0;
            return new Icon(stream);
        }

        internal static Bitmap database_delete {
            get { return Blank(); }
        }

        internal static Bitmap database_gear {
            get { return Blank(); }
        }

        internal static Icon database_gear_icon {
            get { return BlankIcon(); }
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
