/*
 * Gives the legend dialog a line-style page that edits a private copy of each vector section's
 * Line parameters. The constructor creates the owned list, and readAll fills it one section at a
 * time through SectionRead, which appends a new DRAROVEL_ParamsLine and copies ps.Line into it
 * with Assign. ParamsLine returns the copy at oParent.SectionIndex. SectionDelete and SectionMove
 * keep the list aligned with the sections, and Write sets each section index in turn so that
 * SectionWrite assigns the copy back. PreparePreview fills a viewer with a sample arc.
 */
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Holds one owned DRAROVEL_ParamsLine copy per section; FHasPreview is true, so PreparePreview
    /// builds a sample line.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Line : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Entries are created here with new and removed through Delete, one per section in section
        /// order.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsLine> FParamsLine ;

        internal DRAROVEL_ParamsLine getParamsLine (
        )
        {
            DRAROVEL_ParamsLine _result = FParamsLine[oParent.SectionIndex];
            return _result;
        }

        public DRAROVEL_ParamsLine ParamsLine { get {
                DRAROVEL_ControlLegendFormMVC_Line obj = this ;
                return obj.getParamsLine (
                          );
  }}

        public DRAROVEL_ControlLegendFormMVC_Line(
            DRAROVEL_ControlLegendFormMVC _parent
        ) : base( _parent )
        {
            global::Internal.cc6.VTki() ;

            FHasPreview          = true ;

            FParamsLine     = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsLine>(  ) ;

            // The list starts empty and i rises from 0, so after this call entry i belongs to
            // section i.
            readAll() ;
        }

        protected internal void readAll()
        {
            for( int i = 0 ; i < oParent.SectionCount ; i++ ) {
                oParent.SectionIndex = i ;
                SectionRead( false ) ;
            }
        }

        public override void SectionRead( bool _blank )
        {
            base.SectionRead( _blank ) ;

            DRAROVEL_ParamsSectionVector ps ;

            // The source is layer.Params for a blank read, when there is no current section, or
            // while restoringSection is set; otherwise it is the live section, cast to the vector
            // type.
            if( _blank )
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else if( ( oParent.currentSection != null ) && !oParent.restoringSection )
                ps = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            // A new object is appended and then filled by Assign, so later edits change this copy
            // and not ps.Line. Assign targets the entry at SectionIndex, which during readAll is
            // the one just appended.
            FParamsLine.Add(new DRAROVEL_ParamsLine());
            FParamsLine[oParent.SectionIndex].Assign(ps.Line);
        }

        public override void SectionDelete(
        )
        {
            base.SectionDelete();

            FParamsLine.Delete(oParent.SectionIndex);
        }

        public override void SectionMove(
            bool  _up
        )
        {
            base.SectionMove(_up);

            int ix ;
            if( _up ) ix = oParent.SectionIndex - 1 ;
            else      ix = oParent.SectionIndex + 1 ;

            // Swaps the selected entry with its neighbour; moving index 3 down swaps entries 3 and
            // 4.
            FParamsLine.Exchange(oParent.SectionIndex, ix);
        }

        public override void SectionWrite( DRAROVEL_ParamsSection _section )
        {
            DRAROVEL_ParamsSectionVector ps = _section as DRAROVEL_ParamsSectionVector ;

            // Picks the copy by SectionIndex, not by the section passed in, so callers set
            // SectionIndex to match first, as Write does.
            ps.Line.Assign(FParamsLine[oParent.SectionIndex]) ;
        }

        public override void Write()
        {
            base.Write() ;

            for( int i = 0 ; i < oParent.SectionCount ; i++ ){
                oParent.SectionIndex        = i ;
                SectionWrite( oParent.currentSection ) ;
            }
        }

        public override void PreparePreview( IGIS_Viewer _viewer )
        {
            // The viewer is cleared before a new vector layer is added to hold the sample.
            _viewer.Close(  ) ;
            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector();
            _viewer.Add(lv);
            DRAROVEL_Shape shp;

            // The sample arc runs diagonally from (-2,-2) to (2,2), with its points added between
            // Lock(Extent) and Unlock.
            shp = lv.CreateShape( DRAROVEL_ShapeType.Arc );
            shp.Lock( DRAROVEL_Lock.Extent );
            shp.AddPart();
            shp.AddPoint( __Global.GisPoint( -2.0,-2.0 ) );
            shp.AddPoint( __Global.GisPoint(  2.0, 2.0 ) );
            shp.Unlock() ;

            // A closed square spanning -3 to 3 on both axes, with the first point repeated to
            // close it. It is hidden so it is not drawn, and it reaches 1 unit past the arc on
            // every side.
            shp = lv.CreateShape( DRAROVEL_ShapeType.Polygon );
            shp.Lock( DRAROVEL_Lock.Extent );
            shp.AddPart();
            shp.AddPoint( __Global.GisPoint( -3.0,-3.0) );
            shp.AddPoint( __Global.GisPoint( -3.0, 3.0) );
            shp.AddPoint( __Global.GisPoint(  3.0, 3.0) );
            shp.AddPoint( __Global.GisPoint(  3.0,-3.0) );
            shp.AddPoint( __Global.GisPoint( -3.0,-3.0) );
            shp.Unlock() ;
            shp.IsHidden            = true ;

            _viewer.FullExtent(  );
        }

        /// <summary>
        /// The four change handlers forward the codes 60, 100, 130 and 0 through raiseCallback.
        /// </summary>
        public void DoSmartSizeFieldChange( ) {
            raiseCallback( 60 ) ;
        }

        public void DoPatternChange( ) {
            raiseCallback( 100 ) ;
        }

        public void DoOPatternChange( ) {
            raiseCallback( 130 ) ;
        }

        public void DoControlChange() {
           // react on Line change
           raiseCallback( 0 );
        }
    }
}
#pragma warning restore 1591
