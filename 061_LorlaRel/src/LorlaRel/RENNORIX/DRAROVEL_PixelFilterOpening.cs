/*
 * Produces an opening as two chained filters over a temporary layer. A DRAROVEL_PixelFilterErosion
 * reads the source and writes ltemp, then a DRAROVEL_PixelFilterDilation reads ltemp and writes
 * the destination. Both stages get this filter's band, color space, structuring element type,
 * custom mask under Custom, and busy handler. Filters and the temporary layer are freed in nested
 * finally blocks. The constructor sets bCompound, procCompound does the processing, and procBlock
 * returns 0.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    /// <summary>
    /// Pixel filter that generate opened version of the image based on the structuring element specified.
    /// </summary>
    public class DRAROVEL_PixelFilterOpening : DRAROVEL_PixelFilterMorphological
    {
        /// <summary>
        /// Builds ltemp with the source's grid flag, CS, extent, BitWidth and BitHeight, so the
        /// eroded image keeps the source's layout. SourceLayer has to be set first.
        /// </summary>
        void createTemp(ref DRAROVEL_LayerPixel ltemp)
        {
            ltemp.Build(SourceLayer.IsGrid(), SourceLayer.CS, SourceLayer.Extent, SourceLayer.BitWidth,
                                  SourceLayer.BitHeight);
            ltemp.Name = __Global.HVJ()
           .uBM(8);
        }

        #region Protected  implementation
        protected internal override void procCompound()
        {
            var self = this;

            // Made before the outer try so the outer finally can free it on any exit, including a
            // throw from createTemp.
            DRAROVEL_LayerPixel ltemp = new DRAROVEL_LayerPixel();

            DRAROVEL_PixelFilterMorphological fil = default(DRAROVEL_PixelFilterMorphological);

            try
            {
                createTemp(ref ltemp);

                // Stage one erodes the source into ltemp.
                fil = new DRAROVEL_PixelFilterErosion();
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
                    // Copies the mask text only under Custom, after the type has been set, because
                    // only that case reads the custom mask.
                    if (this.StructuringElementType == DRAROVEL_PixelFilterStructuringElementType.Custom)
                        fil.CustomStructuringElement = this.CustomStructuringElement;

                    fil.Execute();
                }

                finally
                {
                    // The erosion filter is released before the same variable takes the dilation
                    // filter.
                    object _obj = fil; LorlaRel.RTL.__Global.FreeObject(ref _obj); fil = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMorphological)_obj; }
                // Stage two dilates ltemp into the destination. Running the stages the other way
                // round gives a closing.
                fil = new DRAROVEL_PixelFilterDilation();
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
                // The temporary layer is freed after both stages end or when either of them
                // throws.
                object _obj = ltemp; LorlaRel.RTL.__Global.FreeObject(ref _obj); ltemp = (LorlaRel.RENNORIX.DRAROVEL_LayerPixel)_obj; }
        }

        /// <summary>
        /// Returns 0 regardless of aBlock; the destination is written by the dilation stage in
        /// procCompound.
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
        public DRAROVEL_PixelFilterOpening()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // Flags the filter as compound so that procCompound runs the two stages.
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
