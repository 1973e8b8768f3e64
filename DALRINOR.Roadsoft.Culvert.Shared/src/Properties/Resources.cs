using System.Drawing;

namespace DALRINOR.Roadsoft.Culvert.Shared.Properties
{
    /// <summary>
    ///   The images of the stream crossing survey tabs. The assembly's resources are not in the tree: each image here
    ///   is a blank placeholder of the usual 16 x 16 size.
    /// </summary>
    public class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Bitmap general_tab => Blank();
        public static Bitmap crossing_tab => Blank();
        public static Bitmap spans_tab => Blank();
        public static Bitmap stream_tab => Blank();
        public static Bitmap road_tab => Blank();
        public static Bitmap erosion_tab => Blank();
        public static Bitmap summary_tab => Blank();
        public static Bitmap passability_tab => Blank();
        public static Bitmap photos_tab => Blank();
    }
}
