/*
 * Gives the legend dialog a rendering page, with no preview, that edits a private copy of each
 * vector section's Render parameters. The constructor creates the owned list, and readAll walks
 * every section with SectionRead, which appends a new DRAROVEL_ParamsRender filled from ps.Render
 * by Assign. ParamsRender returns the copy at oParent.SectionIndex. SectionDelete and SectionMove
 * keep the list aligned with the sections, and Write sets each index in turn so that SectionWrite
 * assigns the copies back.
 */
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Holds one owned DRAROVEL_ParamsRender copy per section, so edits in the dialog stay apart from
    /// the layer until Write.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Renderer : DRAROVEL_ControlLegendFormMVC_Panel
    {
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsRender> FParamsRender ;

        internal DRAROVEL_ParamsRender getParamsRender (
        )
        {
            DRAROVEL_ParamsRender _result = FParamsRender[oParent.SectionIndex];
            return _result;
        }

        public DRAROVEL_ParamsRender ParamsRender { get {
                DRAROVEL_ControlLegendFormMVC_Renderer obj = this ;
                return obj.getParamsRender (
                          );
  }}

        public DRAROVEL_ControlLegendFormMVC_Renderer(
            DRAROVEL_ControlLegendFormMVC _parent
        ) : base( _parent )
        {
            global::Internal.cc6.VTki() ;

            FHasPreview          = false ;

            FParamsRender     = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsRender>(  ) ;

            // The list starts empty and i rises from 0, so each section's copy lands at its own
            // index.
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

            // layer.Params is the source for a blank read, when there is no current section, or
            // while restoringSection is set; otherwise the live section is used.
            if( _blank )
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else if( ( oParent.currentSection != null ) && !oParent.restoringSection )
                ps = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                ps = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            FParamsRender.Add(new DRAROVEL_ParamsRender());
            // Fills the entry at SectionIndex, which during readAll is the one just appended.
            FParamsRender[oParent.SectionIndex].Assign(ps.Render);
        }

        public override void SectionDelete(
        )
        {
            base.SectionDelete();

            FParamsRender.Delete(oParent.SectionIndex);
        }

        public override void SectionMove(
            bool  _up
        )
        {
            base.SectionMove(_up);

            int ix ;
            if( _up ) ix = oParent.SectionIndex - 1 ;
            else      ix = oParent.SectionIndex + 1 ;

            // Swaps the selected entry with its neighbour; moving index 2 down swaps entries 2 and
            // 3.
            FParamsRender.Exchange(oParent.SectionIndex, ix);
        }

        public override void SectionWrite( DRAROVEL_ParamsSection _section )
        {
            DRAROVEL_ParamsSectionVector ps = _section as DRAROVEL_ParamsSectionVector ;

            // Uses SectionIndex rather than the argument to pick the copy, so the two must refer
            // to the same section.
            ps.Render.Assign(FParamsRender[oParent.SectionIndex]) ;
        }

        public override void Write()
        {
            base.Write() ;

            for( int i = 0 ; i < oParent.SectionCount ; i++ ){
                oParent.SectionIndex        = i ;
                SectionWrite( oParent.currentSection ) ;
            }
        }

        /// <summary>
        /// The expression and zone handlers send 1, 2 and 3; DoControlChange sends 0.
        /// </summary>
        public void DoExpressionChange( ) {
            raiseCallback(  1 ) ;
        }

        public void DoZonesChange(  ) {
            raiseCallback(  2 ) ;
        }

        public void DoZonesExChange(  ) {
            raiseCallback(  3 ) ;
        }

        public void DoControlChange() {
           // react on Renderer change
           raiseCallback( 0 );
        }
    }
}
#pragma warning restore 1591
