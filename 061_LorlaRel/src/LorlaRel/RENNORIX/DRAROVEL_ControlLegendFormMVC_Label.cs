/*
 * Keeps a working copy of each legend section's label settings for the legend editor, one
 * DRAROVEL_ParamsLabel per section in oParamsLabel, in the parent's section order. The constructor
 * reads every section through readAll and SectionRead. SectionDelete and SectionMove adjust the
 * list after their base calls, and Write copies every entry back into the section's Labels. The
 * parent's SectionIndex is the shared cursor for these members and for ParamsLabel, so it must
 * point at a valid section first. PreparePreview shows a sample point, and the Do methods raise
 * numeric callbacks.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Legend Editor Controler: panel which manips Label.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Label : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Entry i belongs to section i, so inserts, deletes and moves must keep the list aligned
        /// with the parent's sections.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsLabel> oParamsLabel ;
        internal DRAROVEL_ParamsLabel
            fget_ParamsLabel (
            )
        {
            DRAROVEL_ParamsLabel
                result ;

            // Needs SectionIndex within 0 to Count-1 of the list. That holds once readAll has read
            // every section.
            result = oParamsLabel[ oParent.SectionIndex];
            return result ;
        }

        #region Public
        /// <summary>
        /// Component constructor. For general description refer to Delphi documentation.
        /// </summary>
        /// <param name="_parent">
        /// parent panel
        /// </param>
        public DRAROVEL_ControlLegendFormMVC_Label( DRAROVEL_ControlLegendFormMVC _parent )
            : base( _parent )
        {
            this.FHasPreview = true;

            // Must exist before readAll, because SectionRead appends to it.
            oParamsLabel = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsLabel>() ;

            readAll() ;
        }
        #endregion Public

        #region Protected and/or Internal
        internal protected void readAll (
            )
        {
            int i ;

            // Reads sections 0 to SectionCount-1 and leaves SectionIndex on the last one. With
            // zero sections nothing is added.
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
            DRAROVEL_ParamsSectionVector
                section ;

            base.SectionRead( _blank ) ;

            // Blank reads take the layer's Params; otherwise currentSection is used unless it is null or
            // restoringSection is set.
            if ( _blank )
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else
            if ( oParent.currentSection != null && oParent.restoringSection == false)
                section = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            // The new entry is appended at the end but addressed by SectionIndex, so SectionIndex
            // must equal the previous Count; in readAll, step i sees i entries. A non-vector
            // Params makes section null, and section.Labels then throws NullReferenceException.
            oParamsLabel.Add( new DRAROVEL_ParamsLabel() );
            oParamsLabel[ oParent.SectionIndex].Assign( section.Labels );
        }

        /// <inheritdoc/>
        public override void SectionDelete(
        )
        {
            base.SectionDelete() ;

            // Removes the entry at SectionIndex as it stands after base.SectionDelete.
            oParamsLabel.Delete( oParent.SectionIndex ) ;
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

            // Example: SectionIndex 0 moving down swaps entries 0 and 1. The index is read after
            // base.SectionMove.
            oParamsLabel.Exchange( oParent.SectionIndex, new_idx  );
        }

        /// <inheritdoc/>
        public override void SectionWrite(
            DRAROVEL_ParamsSection _section
        )

        {
            DRAROVEL_ParamsSectionVector
                section ;

            section = _section as DRAROVEL_ParamsSectionVector ;
            // _section must be a DRAROVEL_ParamsSectionVector. Otherwise the as-cast gives null
            // and this throws NullReferenceException.
            section.Labels.Assign( oParamsLabel[ oParent.SectionIndex] );
        }

        /// <inheritdoc/>
        public override void Write(
        )
        {
            int i ;

            base.Write() ;

            // Sets SectionIndex on each pass so currentSection and the list entry match.
            for ( i = 0 ; i <= ( oParent.SectionCount - 1 ) ; i ++  )
            {
                oParent.SectionIndex = i ;
                SectionWrite( oParent.currentSection );
            }
        }

        /// <inheritdoc/>
        public override void PreparePreview(
            IGIS_Viewer _viewer
        )
        {
            DRAROVEL_LayerVector
                layer ;
            DRAROVEL_Shape
                shape ;


            // Clears the viewer and adds a new layer with a point at the origin and a 6 by 6
            // square centred on it.
            _viewer.Close() ;

            layer = new DRAROVEL_LayerVector() ;
            _viewer.Add( layer ) ;

            shape = layer.CreateShape( DRAROVEL_ShapeType.Point ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( __Global.GisPoint( 0.0, 0.0 ) );
            shape.Unlock() ;

            shape = layer.CreateShape( DRAROVEL_ShapeType.Polygon ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( __Global.GisPoint( -3.0, -3.0 ) );
            shape.AddPoint( __Global.GisPoint( -3.0,  3.0 ) );
            shape.AddPoint( __Global.GisPoint(  3.0,  3.0 ) );
            shape.AddPoint( __Global.GisPoint(  3.0, -3.0 ) );
            shape.AddPoint( __Global.GisPoint( -3.0, -3.0 ) );
            shape.Unlock() ;

            // Hides the square only, since shape now refers to the polygon created second.
            shape.IsHidden = true ;

            _viewer.FullExtent() ;
        }
        #endregion Public


        #region Properties
            /// <summary>
            /// Parameters.
            /// </summary>
            public DRAROVEL_ParamsLabel ParamsLabel
            {
                get
                {
                    return fget_ParamsLabel()  ;
                }
            }
        #endregion Properties

        #region Public event triggers

            /// <summary>
            /// Expression field change notification.
            /// </summary>
            public void DoFieldChange()
            {
                // Codes raised by this panel: field 10, smart size 70, position 80, alignment 82,
                // bitmap 100, outline bitmap 120, control 0, outline pattern 150, pattern 160,
                // shadow 170 and shield 180. Listeners tell the changes apart only by these
                // numbers.
                raiseCallback( 10 ) ;
            }

            /// <summary>
            /// SmartSize change notification.
            /// </summary>
            public void DoSmartSizeFieldChange()
            {
                raiseCallback( 70 ) ;
            }

            /// <summary>
            /// Position Ex change notification.
            /// </summary>
            public void DoPositionExNotify()
            {
                raiseCallback( 80 ) ;
            }

            /// <summary>
            /// Alignment change notification.
            /// </summary>
            public void DoAlignmentChange()
            {
                raiseCallback( 82 ) ;
            }

            /// <summary>
            /// Update bitmap notification.
            /// </summary>
            public void DoUpdateBitmap()
            {
                raiseCallback( 100 ) ;
            }

            /// <summary>
            /// Update outline bitmap notification.
            /// </summary>
            public void DoUpdateOBitmap()
            {
                raiseCallback( 120 ) ;
            }

            /// <summary>
            /// UI - do change notification.
            /// </summary>
            public void DoControlChange()
            {
                raiseCallback( 0 ) ;
            }

            /// <summary>
            /// Outline Pattern change notification.
            /// </summary>
            public void DoOPatternChange()
            {
                raiseCallback( 150 ) ;
            }

            /// <summary>
            /// Pattern change notification.
            /// </summary>
            public void DoPatternChange()
            {
                raiseCallback( 160 ) ;
            }

            /// <summary>
            /// Shadow change notification.
            /// </summary>
            public void DoShadowChange()
            {
                raiseCallback( 170 ) ;
            }

            /// <summary>
            /// Shield change notification.
            /// </summary>
            public void DoShieldChange()
            {
                raiseCallback( 180 ) ;
            }
        #endregion Public event triggers
    }
}
