/*
 * Keeps each legend section's general settings (visibility, scale range, query and legend text) in
 * parallel lists indexed by section. The constructor creates the lists, and readAll steps
 * oParent.SectionIndex across the sections while SectionRead appends one entry per list. The
 * getters, setters and public properties work on the entry at the parent's current SectionIndex.
 * SectionRead, SectionDelete, SectionMove and Write each call their levels method at the same
 * step, so that data follows the sections too. Write copies every entry back into the live
 * sections.
 */
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_ControlLegendFormMVC_Section : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Entry i in each of these lists belongs to section i, so any change to the section count
        /// or order must be applied to all of them.
        /// </summary>
        internal LorlaRel.RTL.TList<bool> FVisible ;
        internal LorlaRel.RTL.TList<double> FMinScale ;
        internal LorlaRel.RTL.TList<double> FMaxScale ;
        /// <summary>
        /// Gets entries only when oParent.IsVector is true, so for other layers it stays empty
        /// while the other lists hold one entry per section.
        /// </summary>
        internal LorlaRel.RTL.TList<string> FQuery ;
        internal LorlaRel.RTL.TList<string> FLegend ;

        /// <summary>
        /// As with every getter and setter here, the entry depends on oParent.SectionIndex at call
        /// time; with SectionIndex 1 this reads FVisible[1].
        /// </summary>
        internal bool getVisible (
        )
        {
            bool _result = FVisible[oParent.SectionIndex];
            return _result;
        }

        /// <summary>
        /// Stores only into the list; the live section keeps its value until Write.
        /// </summary>
        internal void setVisible (
            bool  _value
        )
        {
            FVisible[oParent.SectionIndex] = _value;
        }

        internal double getMinScale (
        )
        {
            double _result = FMinScale[oParent.SectionIndex];
            return _result;
        }

        internal void setMinScale (
            double  _value
        )
        {
            FMinScale[oParent.SectionIndex] = _value;
        }

        internal double getMaxScale (
        )
        {
            double _result = FMaxScale[oParent.SectionIndex];
            return _result;
        }

        internal void setMaxScale (
            double  _value
        )
        {
            FMaxScale[oParent.SectionIndex] = _value;
        }

        internal string getQuery (
        )
        {
            string _result = FQuery[oParent.SectionIndex];
            return _result;
        }

        internal void setQuery (
            string  _value
        )
        {
            FQuery[oParent.SectionIndex] = _value;
        }

        internal string getLegend (
        )
        {
            string _result = FLegend[oParent.SectionIndex];
            return _result;
        }

        internal void setLegend (
            string  _value
        )
        {
            FLegend[oParent.SectionIndex] = _value;
        }

        /// <summary>
        /// The public properties forward to the internal get/set pairs above and add no checks.
        /// </summary>
        public bool Visible { get {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                return obj.getVisible (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                obj.setVisible (
                      value
                  );
  }}

        public double MinScale { get {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                return obj.getMinScale (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                obj.setMinScale (
                      value
                  );
  }}

        public double MaxScale { get {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                return obj.getMaxScale (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                obj.setMaxScale (
                      value
                  );
  }}

        public string Query { get {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                return obj.getQuery (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                obj.setQuery (
                      value
                  );
  }}

        public string Legend { get {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                return obj.getLegend (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_Section obj = this ;
                obj.setLegend (
                      value   
                  );
  }}

        public DRAROVEL_ControlLegendFormMVC_Section(
            DRAROVEL_ControlLegendFormMVC _parent
        ) : base( _parent )
        {
            global::Internal.cc6.VTki() ;

            FHasPreview          = false ;

            //define controller data
            FVisible       = new LorlaRel.RTL.TList<bool>(  ) ;
            FMinScale     = new LorlaRel.RTL.TList<double>(  ) ;
            FMaxScale     = new LorlaRel.RTL.TList<double>(  ) ;
            FQuery        = new LorlaRel.RTL.TList<string>(  ) ;
            FLegend        = new LorlaRel.RTL.TList<string>(  ) ;

            // The lists start empty and i rises from 0 in readAll, so each appended value lands at
            // its own section's index.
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

            DRAROVEL_ParamsSection ps ;
            // A blank read, no current section, or restoringSection set all take values from layer.Params
            // instead of the live section.
            if( _blank )
                ps = oParent.layer.Params ;
            else if( ( oParent.currentSection != null ) && !oParent.restoringSection )
                ps = oParent.currentSection ;
            else
                ps = oParent.layer.Params ;

            // Each value is appended at the end, whatever SectionIndex is.
            FVisible.Add( ps.Visible ) ;
            FMinScale.Add( ps.MinScale ) ;
            FMaxScale.Add( ps.MaxScale );
            // levelsRead receives the same ps, so its values come from the same source as the
            // other lists.
            levelsRead( ps ) ;
            if( oParent.IsVector ) {
                // The cast applies only under the IsVector test, matching the other places that
                // touch FQuery.
                FQuery.Add( ( ps as DRAROVEL_ParamsSectionVector ).Query );
            }
            FLegend.Add( ps.Legend ) ;
        }

        public override void SectionDelete(
        )
        {
            base.SectionDelete();

            // The same index is removed from each list, and it is read after base.SectionDelete
            // has run.
            FVisible.RemoveAt( oParent.SectionIndex ) ;
            FMinScale.RemoveAt( oParent.SectionIndex );
            FMaxScale.RemoveAt( oParent.SectionIndex );
            levelsDelete( ) ;
            if( oParent.IsVector ) {
                FQuery.RemoveAt( oParent.SectionIndex );
            }
            FLegend.RemoveAt( oParent.SectionIndex );
        }

        public override void SectionMove(
            bool  _up
        )
        {
            base.SectionMove(_up);

            int ix ;
            if( _up ) ix = oParent.SectionIndex - 1 ;
            else      ix = oParent.SectionIndex + 1 ;
            // src is the lower index and dst the higher, so removing and reinserting swaps the
            // pair. Moving section 1 down with [a,b,c] gives src 1 and dst 2: removing b leaves
            // [a,c], and inserting at 2 gives [a,c,b].
            int src    = _up ? ix : oParent.SectionIndex ;
            int dst    = _up ? oParent.SectionIndex : ix ;

            bool   b ;
            double d ;
            string s ;

            b        = FVisible[src];
            FVisible.RemoveAt( src );
            FVisible.Insert( dst, b );
            d        = FMinScale[src];
            FMinScale.RemoveAt( src );
            FMinScale.Insert( dst, d );
            d        = FMaxScale[src];
            FMaxScale.RemoveAt( src );
            FMaxScale.Insert( dst, d );
            // levelsMove gets the same src and dst, so its data moves with the other lists.
            levelsMove( src, dst ) ;
            if( oParent.IsVector ) {
                s        = FQuery[src];
                FQuery.RemoveAt( src );
                FQuery.Insert( dst, s );
            }
            s        = FLegend[src];
            FLegend.RemoveAt( src );
            FLegend.Insert( dst, s );
        }
				
        public override void Write()
        {
            base.Write() ;

            for( int i = 0 ; i < oParent.SectionCount ; i++ ){
                // Setting SectionIndex makes currentSection point at section i before its properties are
                // assigned.
                oParent.SectionIndex        = i ;
                // Each value is taken from entry i, the index just selected.
                oParent.currentSection.Visible        = FVisible[i];
                oParent.currentSection.MinScale       = FMinScale[i];
                oParent.currentSection.MaxScale       = FMaxScale[i];
                // levelsWrite receives the same index i as the other lists.
                levelsWrite( i ) ;
                // Only vector sections carry a Query, so it is written only under the same
                // IsVector test that filled FQuery.
                if( oParent.IsVector )
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).Query = FQuery[i] ;
                oParent.currentSection.Legend         = FLegend[i];
            }
        }

        public void DoVisibleClick() {
           // react on Visible/Invisible click
           raiseCallback( 0 );
        }

        /// <summary>
        /// The scale, query and legend handlers send the codes 1 to 8, and DoVisibleClick sends 0.
        /// </summary>
        public void DoMinScaleClick() {
            raiseCallback( 1 );
        }

        public void DoMinScaleClear() {
            raiseCallback( 2 );
        }

        public void DoMinScaleChange() {
            raiseCallback( 3 );
        }

        public void DoMaxScaleClick() {
            raiseCallback( 4 );
        }

        public void DoMaxScaleClear() {
            raiseCallback( 5 );
        }

        public void DoMaxScaleChange() {
            raiseCallback( 6 );
        }

        public void DoQueryChange() {
            raiseCallback( 7 );
        }

        public void DoLegendChange( ) {
            raiseCallback( 8 );
        }
    }
}
#pragma warning restore 1591
