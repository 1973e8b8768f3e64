/*
 * Produces a closing as two chained filters over a temporary layer. A DRAROVEL_PixelFilterDilation
 * reads the source and writes ltemp, then a DRAROVEL_PixelFilterErosion reads ltemp and writes the
 * destination. Each stage receives this filter's band, color space, structuring element type,
 * custom mask under Custom, and busy handler. Both filters and the temporary layer are released in
 * nested finally blocks. bCompound is set in the constructor, and procBlock returns 0, since
 * procCompound does the work.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    /// <summary>
    /// Pixel filter that generate closed version of the image based on the structuring element specified.
    /// </summary>
    public class DRAROVEL_PixelFilterClosing : DRAROVEL_PixelFilterMorphological
    {
        /// <summary>
        /// Sizes ltemp from the source's grid flag, CS, extent and bit dimensions, so the dilated
        /// image has the same layout as the source. SourceLayer must be assigned first.
        /// </summary>
        void createTemp(ref DRAROVEL_LayerPixel ltemp)
        {
            ltemp.Build(SourceLayer.IsGrid(), SourceLayer.CS, SourceLayer.Extent, SourceLayer.BitWidth,
                                  SourceLayer.BitHeight);
            ltemp.Name = __Global.HVJ()
           .uBM(9);
        }

        #region Protected  implementation
        protected internal override void procCompound()
        {
            var self = this;

            // Allocated before the outer try so the outer finally can release it on any exit path.
            DRAROVEL_LayerPixel ltemp = new DRAROVEL_LayerPixel();

            DRAROVEL_PixelFilterMorphological fil = default(DRAROVEL_PixelFilterMorphological);

            try
            {
                createTemp(ref ltemp);

                // Stage one dilates the source into ltemp.
                fil = new DRAROVEL_PixelFilterDilation();
                try
                {
                    //mirror
                    if (this.FOnBusy != null)
                        fil.FOnBusy = this.FOnBusy;

                    fil.SourceLayer = this.SourceLayer;
                    fil.DestinationLayer = ltemp;
                    fil.Band = this.Band;
                    fil.ColorSpace = this.ColorSpace;
                    fil.StructuringElementType = this.StructuringElementType;
                    // The mask text is copied only when the type is Custom, after the type itself,
                    // because only that case reads the custom mask.
                    if (this.StructuringElementType == DRAROVEL_PixelFilterStructuringElementType.Custom)
                        fil.CustomStructuringElement = this.CustomStructuringElement;

                    fil.Execute();
                }

                finally
                {
                    // The dilation filter is freed before the variable is reused for the erosion
                    // filter.
                    object _obj = fil; LorlaRel.RTL.__Global.FreeObject(ref _obj); fil = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMorphological)_obj; }
                // Stage two erodes ltemp into the destination. Reversing the order of the two
                // stages would give an opening instead.
                fil = new DRAROVEL_PixelFilterErosion();
                try
                {
                    //mirror
                    if (this.FOnBusy != null)
                        fil.FOnBusy = this.FOnBusy;

                    fil.SourceLayer = ltemp;
                    fil.DestinationLayer = this.DestinationLayer;
                    fil.Band = this.Band;
                    fil.ColorSpace = this.ColorSpace;
                    fil.StructuringElementType = this.StructuringElementType;
                    if (this.StructuringElementType == DRAROVEL_PixelFilterStructuringElementType.Custom)
                        fil.CustomStructuringElement = this.CustomStructuringElement;

                    fil.Execute();
                }

                finally
                {
                    object _obj = fil; LorlaRel.RTL.__Global.FreeObject(ref _obj); fil = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMorphological)_obj; }
            }
            finally
            {
                // Frees the intermediate layer once both stages have finished, or after either of
                // them throws.
                object _obj = ltemp; LorlaRel.RTL.__Global.FreeObject(ref _obj); ltemp = (LorlaRel.RENNORIX.DRAROVEL_LayerPixel)_obj; }
        }

        /// <summary>
        /// Returns 0 on each call, ignoring aBlock; the destination is filled by the erosion stage
        /// in procCompound.
        /// </summary>
        protected internal override float procBlock()
        {
            var self = this;
            return 0; //stub needed
        }
        #endregion Protected  implementation

        #region Constructors
        /// <summary>
        /// Create an object.
        /// </summary>
        public DRAROVEL_PixelFilterClosing()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // Flags the filter as compound so that procCompound carries the two stages.
            bCompound = true;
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
