/*
 * Dilates a block by taking the largest value among the cells that are inside the structuring
 * element and differ from the source no-data value.
 */
namespace LorlaRel.RENNORIX
{
    using System.Linq;

    using LorlaRel.RTL;

    /// <summary>
    /// Pixel filter that generate dilated version of the image based on the structuring element specified.
    /// </summary>
    public class DRAROVEL_PixelFilterDilation : DRAROVEL_PixelFilterMorphological
    {
        #region Protected  implementation
        /// <summary>
        /// rval starts at -3.4e+38f, so a block whose cells are all no-data or outside the element
        /// returns that value. Block and element share row-major indexes. For example, block
        /// 4,9,2,7,nodata,1,3,5,8 with the cross 0,1,0,1,1,1,0,1,0 keeps 9, 7, 1 and 5 and returns
        /// 9.
        /// </summary>
        protected internal override float procBlock()
        {
            var self = this;

            var elm = self.getStructuringElement();
            float value;
            float rval = -3.4e+38f;

            var numx = this.iBlockSize * this.iBlockSize - 1;
            for (var i = 0; i <= numx; i++)
            {
                value = this.aBlock[i];
                if (value == this.srcNoData || elm[i] == 0) continue;

                rval = LorlaRel.RTL.__Global.Max(value, rval);
            }

            return rval;
        }

        #endregion Protected  implementation

        #region Constructors
        /// <summary>
        /// Create an object.
        /// </summary>
        public DRAROVEL_PixelFilterDilation()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
        }

        /// <summary>
        /// <inheritdoc cref ="LorlaRel.RTL.DRAROVEL_ObjectDisposable.DoDestroy"/>
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        #endregion Constructors
    }
}
