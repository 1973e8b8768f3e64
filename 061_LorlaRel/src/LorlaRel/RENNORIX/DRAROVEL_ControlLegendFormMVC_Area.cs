/*
 * Keeps a working copy of each legend section's area settings while the legend editor is open, one
 * DRAROVEL_ParamsArea per section in oParamsArea, in the same order as the parent's sections. The
 * constructor fills the list by passing each section through readAll and SectionRead.
 * SectionDelete and SectionMove keep the list in step with the parent's sections after their base
 * calls, and Write copies every entry back into its section. The parent's SectionIndex is shared
 * state that the section members read or set, so it must point at the wanted section before
 * ParamsArea is used. PreparePreview builds a fixed sample polygon, and the Do methods raise
 * numeric callbacks.
 */
using System.ComponentModel;
using System.Windows.Forms;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Legend Editor Controler: panel which manips Area.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Area : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Position i holds the edited copy for section i, so list order must always match the
        /// parent's section order.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsArea> oParamsArea ;
        internal DRAROVEL_ParamsArea fget_ParamsArea (
        )
        {
            DRAROVEL_ParamsArea
                result ;

            // Indexes by the parent's current SectionIndex, which must lie within the list. That
            // holds once readAll has read every section.
            result = oParamsArea[ oParent.SectionIndex];
            return result ;
        }

        #region Public

        /// <summary>
        /// Component constructor. For general description refer to Delphi documentation.
        /// </summary>
        /// <param name="_parent">
        /// parent panel
        /// </param>
        public DRAROVEL_ControlLegendFormMVC_Area( DRAROVEL_ControlLegendFormMVC _parent )
            : base( _parent )
        {
            this.FHasPreview = true;

            // The list must exist before readAll runs, because each SectionRead appends to it.
            oParamsArea = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsArea>() ;

            readAll() ;
        }

        #endregion Public

        #region Protected and/or Internal

        internal protected void readAll (
            )
        {
            int i ;

            // Reads sections 0 to SectionCount-1 in order and leaves SectionIndex on the last one.
            // With zero sections nothing is read and the list stays empty. At step i the list
            // holds i entries, so the entry SectionRead appends lands exactly at index i.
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

            // Blank sections take the layer's own Params; otherwise currentSection is used unless it is null
            // or restoringSection is set.
            if ( _blank )
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else
            if ( oParent.currentSection != null && oParent.restoringSection == false)
                section = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            // Add appends at the end while the next line addresses SectionIndex, so this relies on
            // SectionIndex being the new last position, for example 3 when the list held 3
            // entries. If the chosen Params is not a DRAROVEL_ParamsSectionVector, the as-cast
            // gives null and section.Area throws NullReferenceException.
            oParamsArea.Add( new DRAROVEL_ParamsArea() );
            oParamsArea[ oParent.SectionIndex].Assign( section.Area );
        }

        /// <inheritdoc/>
        public override void SectionDelete(
        )
        {
            base.SectionDelete() ;

            // Uses SectionIndex as it stands after base.SectionDelete. Later entries shift down
            // one place, matching the removed section.
            oParamsArea.Delete( oParent.SectionIndex ) ;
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

            // Example: with SectionIndex 2, moving up swaps entries 2 and 1, and moving down swaps
            // entries 2 and 3. The index is read after base.SectionMove, so the swap uses whatever
            // value the base left.
            oParamsArea.Exchange( oParent.SectionIndex, new_idx  );
        }

        /// <inheritdoc/>
        public override void SectionWrite(
            DRAROVEL_ParamsSection _section
        )

        {
            DRAROVEL_ParamsSectionVector
                section ;

            section = _section as DRAROVEL_ParamsSectionVector ;
            // Copies the working entry for SectionIndex into the given section's Area. If _section
            // is not a DRAROVEL_ParamsSectionVector, the as-cast yields null and the Assign call
            // throws NullReferenceException.
            section.Area.Assign( oParamsArea[ oParent.SectionIndex] );
        }

        /// <inheritdoc/>
        public override void Write(
        )
        {
            int i ;

            base.Write() ;

            // Each pass sets SectionIndex so that currentSection and the list entry refer to the same
            // section on every write.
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
                layer  ;
            DRAROVEL_Shape
                shape  ;

            // Clears the viewer and builds a throwaway layer with two shapes. The first is a
            // diamond with corners 2 units out on each axis, closed by repeating its first point.
            // The second is a 6 by 6 square centred on the origin.
            _viewer.Close() ;

            layer = new DRAROVEL_LayerVector() ;
            _viewer.Add( layer ) ;

            shape = layer.CreateShape( DRAROVEL_ShapeType.Polygon ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( __Global.GisPoint( -2.0, 0.0 ) );
            shape.AddPoint( __Global.GisPoint( 0.0 , 2.0 ) );
            shape.AddPoint( __Global.GisPoint( 2.0 , 0.0 ) );
            shape.AddPoint( __Global.GisPoint( 0.0 , -2.0 ) );
            shape.AddPoint( __Global.GisPoint( -2.0, 0.0 ) );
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

            // Only the square is hidden, because shape now refers to the second polygon. Its
            // corners at plus or minus 3 lie beyond the diamond's reach of 2.
            shape.IsHidden = true ;

            _viewer.FullExtent() ;
        }
        #endregion Public


        #region Properties

            /// <summary>
            /// Parameters.
            /// </summary>
            public DRAROVEL_ParamsArea ParamsArea
            {
                get
                {
                    return fget_ParamsArea()  ;
                }
            }
        #endregion Properties

        #region Public event triggers

            /// <summary>
            /// Smart size change notification.
            /// </summary>
            public void DoSmartSizeFieldChange()
            {
                // Listeners tell changes apart only by this number: 60 for smart size, 100 for
                // pattern, 130 for outline pattern and 0 for a general control change.
                raiseCallback( 60 ) ;
            }

            /// <summary>
            /// Pattern change notification.
            /// </summary>
            public void DoPatternChange(
            )
            {
                raiseCallback( 100 ) ;
            }

            /// <summary>
            /// Outline pattern change notification.
            /// </summary>
            public void DoOPatternChange()
            {
                raiseCallback( 130 ) ;
            }

            /// <summary>
            /// UI - do change notification.
            /// </summary>
            public void DoControlChange()
            {
                raiseCallback( 0 ) ;
            }
            #endregion Public event triggers
    }
}
