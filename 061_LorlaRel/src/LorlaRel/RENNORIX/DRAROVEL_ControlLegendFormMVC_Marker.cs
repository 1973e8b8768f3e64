/*
 * Gives the legend dialog a marker page that edits a private copy of each vector section's Marker
 * parameters. The constructor creates the owned list, and readAll walks every section with
 * SectionRead, which appends a new DRAROVEL_ParamsMarker and fills it from ps.Marker by Assign.
 * ParamsMarker returns the copy at oParent.SectionIndex. SectionDelete and SectionMove keep the
 * list in step with the sections, and Write steps SectionIndex so that SectionWrite assigns each
 * copy back. PreparePreview shows a single sample point.
 */
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Holds one owned DRAROVEL_ParamsMarker copy per section; FHasPreview is true, so PreparePreview
    /// builds a sample for the view.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Marker : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Owns one entry per section, created with new in SectionRead and released through Delete.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsMarker> FParamsMarker;

        internal DRAROVEL_ParamsMarker getParamsMarker (
        )
        {
            DRAROVEL_ParamsMarker _result = FParamsMarker[oParent.SectionIndex];
            return _result;
        }

        public DRAROVEL_ParamsMarker ParamsMarker { get {
                DRAROVEL_ControlLegendFormMVC_Marker obj = this ;
                return obj.getParamsMarker (
                          );
  }}

        public DRAROVEL_ControlLegendFormMVC_Marker(
            DRAROVEL_ControlLegendFormMVC _parent
        ) : base( _parent )
        {
            global::Internal.cc6.VTki() ;

            FHasPreview          = true ;

            FParamsMarker     = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsMarker>(  ) ;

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

            // A blank read, a missing current section, or restoringSection being set all take
            // layer.Params; otherwise the live section is used, cast to the vector type.
            if( _blank )
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else if( ( oParent.currentSection != null ) && !oParent.restoringSection )
                ps = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            // Assign copies into the new object, so edits here leave ps.Marker alone until Write.
            // It fills the entry at SectionIndex, which during readAll is the one just appended.
            FParamsMarker.Add(new DRAROVEL_ParamsMarker());
            FParamsMarker[oParent.SectionIndex].Assign(ps.Marker);
        }

        public override void SectionDelete(
        )
        {
            base.SectionDelete();

            FParamsMarker.Delete(oParent.SectionIndex);
        }

        public override void SectionMove(
            bool  _up
        )
        {
            base.SectionMove(_up);

            int ix ;
            if( _up ) ix = oParent.SectionIndex - 1 ;
            else      ix = oParent.SectionIndex + 1 ;

            // Exchange swaps the selected entry with the one above or below; moving index 1 up
            // swaps entries 0 and 1.
            FParamsMarker.Exchange(oParent.SectionIndex, ix);
        }

        public override void SectionWrite( DRAROVEL_ParamsSection _section )
        {
            DRAROVEL_ParamsSectionVector ps = _section as DRAROVEL_ParamsSectionVector ;

            // The copy is chosen by SectionIndex, so it must point at the section passed in, as
            // Write ensures.
            ps.Marker.Assign(FParamsMarker[oParent.SectionIndex]) ;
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
            // The viewer is cleared before a fresh vector layer is added for the sample.
            _viewer.Close(  ) ;
            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector();
            _viewer.Add(lv);
            DRAROVEL_Shape shp ;
            // A single sample point at the origin, added between Lock(Extent) and Unlock.
            shp = lv.CreateShape( DRAROVEL_ShapeType.Point );
            shp.Lock( DRAROVEL_Lock.Extent );
            shp.AddPart();
            shp.AddPoint( __Global.GisPoint( 0.0, 0.0 ) );
            shp.Unlock() ;

            // A hidden closed square from -3 to 3 on both axes, with the first point repeated,
            // around the sample point.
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
           // react on Marker change
           raiseCallback( 0 );
        }
    }
}
#pragma warning restore 1591
