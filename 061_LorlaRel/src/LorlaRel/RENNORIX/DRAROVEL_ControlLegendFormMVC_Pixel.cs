/*
 * Keeps a working copy of each legend section's pixel settings for the legend editor, one
 * DRAROVEL_ParamsPixel per section in oParamsPixel. The constructor reads every section through
 * readAll and SectionRead. SectionDelete and SectionMove keep the list aligned, and Write copies
 * each entry back into its section's Pixel. MinHeight and MaxHeight expose the layer's height
 * range when the parent layer is a pixel layer. PreparePreview briefly applies the edited page,
 * band and antialias settings to the parent's layer and imports a rendered copy into a preview
 * layer, writing the saved values back afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Legend Editor Controler: panel which manips Pixel.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Pixel : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Entry i is the edited copy for section i, in the parent's section order.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsPixel> oParamsPixel ;
        internal DRAROVEL_ParamsPixel fget_ParamsPixel (
        )
        {
            DRAROVEL_ParamsPixel
                result ;

            // Requires SectionIndex within the list's range, which holds after readAll.
            result = oParamsPixel[ oParent.SectionIndex];
            return result ;
        }

        internal float fget_MinHeight (
        )
        {
            float
                result ;

            // For a non-pixel layer this returns -3.4e+38, close to the lowest float value,
            // leaving the range practically unbounded below. fget_MaxHeight mirrors this with
            // +3.4e+38.
            if ( oParent.layer is DRAROVEL_LayerPixel)
                result = ( oParent.layer as DRAROVEL_LayerPixel).MinHeight;
            else
                result = -3.4e+38f;
            return result ;
        }

        internal float fget_MaxHeight (
        )
        {
            float
                result ;

            if ( oParent.layer is DRAROVEL_LayerPixel)
                result = ( oParent.layer as DRAROVEL_LayerPixel).MaxHeight;
            else
                result = 3.4e+38f;
            return result ;
        }

        #region Public
        /// <summary>
        /// Component constructor. For general description refer to Delphi documentation.
        /// </summary>
        /// <param name="_parent">
        /// parent panel
        /// </param>
        public DRAROVEL_ControlLegendFormMVC_Pixel( DRAROVEL_ControlLegendFormMVC _parent )
            : base( _parent )
        {
            this.FHasPreview = true;

            // Created before readAll, because each SectionRead appends an entry.
            oParamsPixel = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsPixel>() ;

            readAll() ;
        }
        #endregion Public

        #region Protected and/or Internal
        internal protected void readAll (
            )
        {
            int i ;

            // Reads sections 0 to SectionCount-1 and leaves SectionIndex on the last one. Step i
            // sees i entries, so the appended entry lands at index i.
            for ( i = 0 ; i <= ( oParent.SectionCount - 1 ) ; i ++  )
            {
                oParent.SectionIndex = i ;
                SectionRead( false );
            }
        }
        #endregion Protected and/or Internal

        #region Public

        /// <inheritdoc/>
        public override void SectionRead(
            bool _blank
        )

        {
            DRAROVEL_ParamsSectionPixel
                section ;

            base.SectionRead( _blank ) ;

            // Blank reads take the layer's own Params. Otherwise currentSection is used unless it
            // is null or restoringSection is set. Whichever source is chosen must be a
            // DRAROVEL_ParamsSectionPixel, or section is null and section.Pixel throws
            // NullReferenceException.
            if ( _blank )
                section = oParent.layer.Params as DRAROVEL_ParamsSectionPixel ;
            else
            if ( oParent.currentSection != null && oParent.restoringSection == false)
                section = oParent.currentSection as DRAROVEL_ParamsSectionPixel ;
            else
                section = oParent.layer.Params as DRAROVEL_ParamsSectionPixel ;

            // The entry is appended but then addressed by SectionIndex, so SectionIndex must equal
            // the old Count.
            oParamsPixel.Add( new DRAROVEL_ParamsPixel() );
            oParamsPixel[ oParent.SectionIndex].Assign( section.Pixel );
        }

        /// <inheritdoc/>
        public override void SectionDelete(
        )
        {
            base.SectionDelete() ;

            // Uses SectionIndex as left by base.SectionDelete, and later entries shift down by
            // one.
            oParamsPixel.Delete( oParent.SectionIndex ) ;
        }

        /// <inheritdoc/>
        public override void SectionMove(
            bool _up
        )
        {
            int
                new_idx ;

            base.SectionMove( _up ) ;

            // calculate new index
            if ( _up )
                new_idx = oParent.SectionIndex - 1 ;
            else
                new_idx = oParent.SectionIndex + 1 ;

            // Example: SectionIndex 3 moving up swaps entries 3 and 2.
            oParamsPixel.Exchange( oParent.SectionIndex, new_idx  );
        }

        /// <inheritdoc/>
        public override void SectionWrite(
            DRAROVEL_ParamsSection _section
        )

        {
            DRAROVEL_ParamsSectionPixel
                section ;

            section = _section as DRAROVEL_ParamsSectionPixel ;
            // _section must be a DRAROVEL_ParamsSectionPixel, or the as-cast gives null and this
            // throws NullReferenceException.
            section.Pixel.Assign( oParamsPixel[ oParent.SectionIndex] );
        }

        /// <inheritdoc/>
        public override void Write(
        )
        {
            int i ;

            base.Write() ;

            // Each pass sets SectionIndex so currentSection and the list entry match.
            for ( i = 0 ; i <= ( oParent.SectionCount - 1 ) ; i ++  )
            {
                oParent.SectionIndex = i ;
                SectionWrite( oParent.currentSection );
            }
        }

        /// <inheritdoc />
        public override void PreparePreview(
            IGIS_Viewer _viewer
        )

        {
            int
                pgValue  ;

            int
                alValue  ;
            int
                rdValue  ;
            int
                grValue  ;
            int
                blValue  ;
            int
                trValue  ;
            bool
                anValue  ;

            DRAROVEL_LayerPixel
                layer    ;

            DRAROVEL_LayerPixel
                player   ;

            _viewer.Close() ;

            // The parent's layer must be a DRAROVEL_LayerPixel. Otherwise player is null and the
            // first access to player.Params throws NullReferenceException.
            player
                = oParent.layer as DRAROVEL_LayerPixel ;
            layer
                = new DRAROVEL_LayerPixel() ;

            // The page and five band numbers are saved before the edited values from the current
            // section replace them on the parent's layer.
            pgValue
                = player.Params.Pixel.Page ;
            player.Params.Pixel.Page
                = ParamsPixel.Page ;

            alValue
                = player.Params.Pixel.AlphaBand ;
            rdValue
                = player.Params.Pixel.RedBand ;
            grValue
                = player.Params.Pixel.GreenBand ;
            blValue
                = player.Params.Pixel.BlueBand ;
            trValue
                = player.Params.Pixel.GridBand ;
            player.Params.Pixel.AlphaBand
                = ParamsPixel.AlphaBand ;
            player.Params.Pixel.RedBand
                = ParamsPixel.RedBand ;
            player.Params.Pixel.GreenBand
                = ParamsPixel.GreenBand ;
            player.Params.Pixel.BlueBand
                = ParamsPixel.BlueBand ;
            player.Params.Pixel.GridBand
                = ParamsPixel.GridBand ;

            // Saves the current antialias state. The edited setting is applied only to grid images
            // or tiled layers, but the saved value is reapplied later in every case.
            anValue
                = player.Antialias ;
            if (player.IsGridImage || player.IsTiled)
                player.ApplyAntialiasSettings(ParamsPixel.Antialias);

            // Imports only the part shared by the parent viewer's visible extent and the layer's
            // projected extent, in the layer's coordinate system, sized to the preview canvas
            // width in pixels. The edited settings are in force on player during this call.
            layer.ImportLayer
            (
                player   ,
                __Global.GisCommonExtent(
                    player.Viewer.Ref.VisibleExtent, player.ProjectedExtent),
                player.CS,
                ( UInt32 )_viewer.ViewerParent.ControlCanvasWidth (),
                0
            )    ;

            // Bands are restored right after the import. Page and antialias are restored later,
            // inside the viewer lock, after the preview layer has been added and zoomed.
            player.Params.Pixel.AlphaBand
                = alValue ;
            player.Params.Pixel.RedBand
                = rdValue ;
            player.Params.Pixel.GreenBand
                = grValue ;
            player.Params.Pixel.BlueBand
                = blValue ;
            player.Params.Pixel.GridBand
                = trValue ;

            _viewer.Lock() ;
            // The finally block releases the viewer lock even if any step inside throws.
            try
            {
                _viewer.Add( layer ) ;
                _viewer.FullExtent() ;

                player.Params.Pixel.Page
                    = pgValue ;
                player.ApplyAntialiasSettings(anValue);

                // After FullExtent, the view is narrowed to the overlap of the preview layer's
                // visible extent and its projected extent.
                _viewer.VisibleExtent = __Global.GisCommonExtent(
                    layer.Viewer.Ref.VisibleExtent, layer.ProjectedExtent);
            }
            finally
            {
                _viewer.Unlock() ;
            }

        }
        #endregion Public


        #region Properties


            /// <summary>
            /// Parameters.
            /// </summary>
            public DRAROVEL_ParamsPixel ParamsPixel
            {
                get
                {
                    return fget_ParamsPixel()  ;
                }
            }


            /// <summary>
            /// Minimal height of the layer.
            /// </summary>
            public float MinHeight
            {
                get
                {
                    return fget_MinHeight()  ;
                }
            }


            /// <summary>
            /// Maximal height of the layer.
            /// </summary>
            public float MaxHeight
            {
                get
                {
                    return fget_MaxHeight()  ;
                }
            }
        #endregion Properties

        #region Public event triggers
            /// <summary>
            /// Reset change notification.
            /// </summary>
            public void DoReset()
            {
                // Codes raised by this panel: reset 1, transparent zones 2 and general control
                // change 0.
                raiseCallback( 1 ) ;
            }

            /// <summary>
            /// UI - do change notification.
            /// </summary>
            public void DoControlChange()
            {
                raiseCallback( 0 ) ;
            }

            /// <summary>
            /// Transparent zones change notification.
            /// </summary>
            public void DoTransparentZonesChange()
            {
                raiseCallback( 2 ) ;
            }
        #endregion Public event triggers
    }
}
