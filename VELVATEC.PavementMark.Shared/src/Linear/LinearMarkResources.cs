using System.Resources;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The embedded images of the linear marking module.</summary>
    public static class LinearMarkResources
    {
        private static ResourceManager _ResourceManager;

        private static ResourceManager ResourceManager
        {
            get { return _ResourceManager ?? (_ResourceManager = new ResourceManager("VELVATEC.PavementMark.Shared.Linear.LinearMarkResources", typeof(LinearMarkResources).Assembly)); }
        }

        /// <summary>
        /// The image a mark type without a stored image is drawn with (a new copy on each read, as
        /// the mark type keeps and stores it). The resource is a blank placeholder: the original
        /// image is not part of the tree.
        /// </summary>
        public static System.Drawing.Image DefaultLinearMarkTypeImage
        {
            get { return (System.Drawing.Image)ResourceManager.GetObject("DefaultLinearMarkType"); }
        }
    }
}
