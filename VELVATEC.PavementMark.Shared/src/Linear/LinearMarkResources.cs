using System;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The embedded images of the linear marking module.</summary>
    public static class LinearMarkResources
    {
        /// <summary>The image a mark type without a stored image is drawn with: the resource is lost.</summary>
        public static System.Drawing.Image DefaultLinearMarkTypeImage
        {
            get { throw new NotSupportedException("LinearMarkResources.DefaultLinearMarkTypeImage: the default linear mark type image resource is lost."); }
        }
    }
}
