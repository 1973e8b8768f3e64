/*
 * Keeps the 3D settings of a legend dialog in parallel lists with one entry per section, so edits
 * stay apart from the layer until Write. The constructor creates the lists, and readAll fills them
 * by stepping oParent.SectionIndex over the sections and calling SectionRead, which appends one
 * value to each list. The internal getters and setters, and the public properties built on them,
 * read and write the entry at the parent's current SectionIndex. SectionDelete and SectionMove
 * keep all lists aligned when sections are removed or reordered. Write copies every entry, plus
 * the single layer-wide FTreatLayerAs, back into the live sections and the layer.
 */
using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Panel for the 3D page with no preview; its three click handlers only forward the codes 1, 2
    /// and 3 through raiseCallback.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_3D : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// One value for the whole layer, not per section: readAll loads it from
        /// oParent.layer.View3D.Mode and Write stores it back there.
        /// </summary>
        internal DRAROVEL_3DLayerType FTreatLayerAs;

        /// <summary>
        /// Entry i holds the value for section i, and every list below is indexed the same way, so
        /// they must all grow, shrink and reorder together.
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_3DNormalizationType> FNormalizedZ ;
        internal LorlaRel.RTL.TList<double> FScaleZ ;
        /// <summary>
        /// Created only when oParent.IsVector is true in the constructor, as are FScaleM, FFalseM,
        /// FAdjustZ and FAdjustBasement, so their getters and setters apply to vector layers only.
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_3DNormalizationType> FNormalizedM ;
        internal LorlaRel.RTL.TList<double> FScaleM ;
        /// <summary>
        /// Held as text: it is filled from FalseZAsText and written back through the same property.
        /// </summary>
        internal LorlaRel.RTL.TList<string> FFalseZ ;
        internal LorlaRel.RTL.TList<string> FFalseM ;
        /// <summary>
        /// Filled from the vector section's Ground value and exposed through the AdjustZ property.
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_3DGroundType> FAdjustZ ;
        /// <summary>
        /// Filled from the vector section's Basement value and exposed through AdjustBasement.
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_3DBasementType> FAdjustBasement ;

        internal DRAROVEL_3DLayerType getTreatLayerAs (
        )
        {
            DRAROVEL_3DLayerType _result = FTreatLayerAs;
            return _result;
        }

        internal void setTreatLayerAs (
            DRAROVEL_3DLayerType  _value
        )
        {
            FTreatLayerAs = _value;
        }

        /// <summary>
        /// Like every per-section getter and setter here, the entry used depends on
        /// oParent.SectionIndex at the moment of the call. With SectionIndex 2 this reads
        /// FNormalizedZ[2], so selecting another section changes what the properties return without
        /// touching the stored data.
        /// </summary>
        internal DRAROVEL_3DNormalizationType getNormalizedZ (
        )
        {
            DRAROVEL_3DNormalizationType _result = FNormalizedZ[oParent.SectionIndex];
            return _result;
        }

        /// <summary>
        /// Stores only into the list; the live section keeps its old value until Write copies it
        /// over.
        /// </summary>
        internal void setNormalizedZ (
            DRAROVEL_3DNormalizationType  _value
        )
        {
            FNormalizedZ[oParent.SectionIndex] = _value;
        }

        internal double getScaleZ (
        )
        {
            double _result = FScaleZ[oParent.SectionIndex];
            return _result;
        }

        internal void setScaleZ (
            double  _value
        )
        {
            FScaleZ[oParent.SectionIndex] = _value;
        }

        internal DRAROVEL_3DNormalizationType getNormalizedM (
        )
        {
            DRAROVEL_3DNormalizationType _result = FNormalizedM[oParent.SectionIndex];
            return _result;
        }

        internal void setNormalizedM (
            DRAROVEL_3DNormalizationType  _value
        )
        {
            FNormalizedM[oParent.SectionIndex] = _value;
        }

        internal double getScaleM (
        )
        {
            double _result = FScaleM[oParent.SectionIndex];
            return _result;
        }

        internal void setScaleM (
            double  _value
        )
        {
            FScaleM[oParent.SectionIndex] = _value;
        }

        internal string getFalseZ (
        )
        {
            string _result = FFalseZ[oParent.SectionIndex];
            return _result;
        }

        internal void setFalseZ (
            string  _value
        )
        {
            FFalseZ[oParent.SectionIndex] = _value;
        }

        internal string getFalseM (
        )
        {
            string _result = FFalseM[oParent.SectionIndex];
            return _result;
        }

        internal void setFalseM (
            string  _value
        )
        {
            FFalseM[oParent.SectionIndex] = _value;
        }

        internal DRAROVEL_3DGroundType getAdjustZ (
        )
        {
            DRAROVEL_3DGroundType _result = FAdjustZ[oParent.SectionIndex];
            return _result;
        }

        internal void setAdjustZ (
            DRAROVEL_3DGroundType  _value
        )
        {
            FAdjustZ[oParent.SectionIndex] = _value;
        }

        internal DRAROVEL_3DBasementType getAdjustBasement (
        )
        {
            DRAROVEL_3DBasementType _result = FAdjustBasement[oParent.SectionIndex];
            return _result;
        }

        internal void setAdjustBasement (
            DRAROVEL_3DBasementType  _value
        )
        {
            FAdjustBasement[oParent.SectionIndex] = _value;
        }

        /// <summary>
        /// Returns the parent's live current section, not a value from these lists, so it may
        /// differ from edits not yet written.
        /// </summary>
        internal DRAROVEL_ParamsSection getParams (
        )
        {
            DRAROVEL_ParamsSection _result = oParent.currentSection;
            return _result;
        }

        /// <summary>
        /// Each public property below forwards to the matching internal get/set pair above, with no
        /// checks of its own.
        /// </summary>
        public DRAROVEL_3DLayerType TreatLayerAs { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getTreatLayerAs (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setTreatLayerAs (
                      value
                  );
  }}

        public DRAROVEL_3DNormalizationType NormalizedZ { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getNormalizedZ (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setNormalizedZ (
                      value
                  );
  }}

        public double ScaleZ { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getScaleZ (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setScaleZ (
                      value
                  );
  }}

        public DRAROVEL_3DNormalizationType NormalizedM { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getNormalizedM (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setNormalizedM (
                      value
                  );
  }}

        public double ScaleM { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getScaleM (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setScaleM (
                      value
                  );
  }}

        public string FalseZ { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getFalseZ (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setFalseZ (
                      value
                  );
  }}

        public string FalseM { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getFalseM (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setFalseM (
                      value
                  );
  }}

        public DRAROVEL_3DGroundType AdjustZ { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getAdjustZ (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setAdjustZ (
                      value
                  );
  }}

        public DRAROVEL_3DBasementType AdjustBasement { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getAdjustBasement (
                          );
  } set {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                obj.setAdjustBasement (
                      value
                  );
  }}

        public DRAROVEL_ParamsSection Params { get {
                DRAROVEL_ControlLegendFormMVC_3D obj = this ;
                return obj.getParams (
                          );
  }}

        public DRAROVEL_ControlLegendFormMVC_3D(
            DRAROVEL_ControlLegendFormMVC _parent
        ) : base( _parent )
        {
            global::Internal.cc6.VTki() ;

            // This panel builds no preview.
            FHasPreview          = false ;

            // The lists must exist before readAll runs, because SectionRead appends to them. The
            // IsVector test here must agree with the ones in SectionRead, SectionDelete,
            // SectionMove and Write.
            FNormalizedZ     = new LorlaRel.RTL.TList<DRAROVEL_3DNormalizationType>(  ) ;
            FScaleZ       = new LorlaRel.RTL.TList<double>(  ) ;
            FFalseZ        = new LorlaRel.RTL.TList<string>(  ) ;
            if( oParent.IsVector ) {
                FNormalizedM     = new LorlaRel.RTL.TList<DRAROVEL_3DNormalizationType>(  ) ;
                FScaleM       = new LorlaRel.RTL.TList<double>(  ) ;
                FFalseM        = new LorlaRel.RTL.TList<string>(  ) ;
                FAdjustZ       = new LorlaRel.RTL.TList<DRAROVEL_3DGroundType>(  ) ;
                FAdjustBasement     = new LorlaRel.RTL.TList<DRAROVEL_3DBasementType>(  ) ;
            }
            // On return each list holds SectionCount entries, in section order.
            readAll() ;
        }

        protected internal void readAll()
        {
            // The mode is read once, outside the per-section loop.
            FTreatLayerAs     = oParent.layer.View3D.Mode ;
            for( int i = 0 ; i < oParent.SectionCount ; i++ ) {
                // Setting SectionIndex selects the section that currentSection refers to. Because
                // the lists start empty and i rises from 0, the value appended on pass i lands at
                // index i.
                oParent.SectionIndex = i ;
                SectionRead( false ) ;
            }
        }

        public override void SectionRead( bool _blank )
        {
            base.SectionRead( _blank ) ;

            DRAROVEL_ParamsSection ps ;
            // A blank read, a missing current section, or restoringSection set all fall back to layer.Params as
            // the source of values.
            if( _blank )
                ps = oParent.layer.Params ;
            else if( ( oParent.currentSection != null ) && !oParent.restoringSection )
                ps = oParent.currentSection ;
            else
                ps = oParent.layer.Params ;

            // Each call appends one entry at the end of each list, whatever SectionIndex is; with
            // three entries already present, the new one goes to index 3.
            FNormalizedZ.Add( ps.NormalizedZ );
            FScaleZ.Add( ps.ScaleZ );
            FFalseZ.Add( ps.FalseZAsText );

            // The casts give the vector section type, and these lines run only under the same
            // IsVector test that created the lists they fill.
            if( oParent.IsVector ) {
                FNormalizedM.Add( ( ps as DRAROVEL_ParamsSectionVector ).NormalizedM );
                FScaleM.Add( ( ps as DRAROVEL_ParamsSectionVector ).ScaleM );
                FFalseM.Add( ( ps as DRAROVEL_ParamsSectionVector ).FalseMAsText );
                FAdjustZ.Add( ( ps as DRAROVEL_ParamsSectionVector ).Ground );
                FAdjustBasement.Add( ( ps as DRAROVEL_ParamsSectionVector ).Basement );
            }
        }

        public override void SectionDelete(
        )
        {
            base.SectionDelete();

            // The same index is removed from every list, which keeps them aligned. The index is
            // read after base.SectionDelete has run.
            FNormalizedZ.RemoveAt(oParent.SectionIndex);
            FScaleZ.RemoveAt(oParent.SectionIndex);
            FFalseZ.RemoveAt(oParent.SectionIndex);

            if( oParent.IsVector ) {
                FNormalizedM.RemoveAt(oParent.SectionIndex);
                FScaleM.RemoveAt(oParent.SectionIndex);
                FFalseM.RemoveAt(oParent.SectionIndex);
                FAdjustZ.RemoveAt(oParent.SectionIndex);
                FAdjustBasement.RemoveAt(oParent.SectionIndex);
            }
        }

        public override void SectionMove(
            bool  _up
        )
        {
            base.SectionMove(_up);

            int ix ;
            // ix is the neighbour the selected section trades places with: one lower for a move
            // up, one higher for a move down.
            if( _up ) ix = oParent.SectionIndex - 1 ;
            else      ix = oParent.SectionIndex + 1 ;
            // src is always the lower of the two indexes and dst the higher, so removing at src
            // and inserting at dst swaps the pair. Moving section 2 up with [a,b,c,d] gives src 1
            // and dst 2: removing b leaves [a,c,d], and inserting b at 2 gives [a,c,b,d].
            int src    = _up ? ix : oParent.SectionIndex ;
            int dst    = _up ? oParent.SectionIndex : ix ;

            DRAROVEL_3DNormalizationType d3t ;
            double                   d ;
            string                   s ;

            // The same remove-and-insert is repeated for each list so that entries stay matched by
            // index.
            d3t       = FNormalizedZ[src];
            FNormalizedZ.RemoveAt(src);
            FNormalizedZ.Insert(dst, d3t);
            d         = FScaleZ[src];
            FScaleZ.RemoveAt(src);
            FScaleZ.Insert(dst, d);
            s        = FFalseZ[src];
            FFalseZ.RemoveAt(src);
            FFalseZ.Insert(dst, s);
            if( oParent.IsVector ) {
                d3t      = FNormalizedM[src];
                FNormalizedM.RemoveAt(src);
                FNormalizedM.Insert(dst, d3t);
                d        = FScaleM[src];
                FScaleM.RemoveAt(src);
                FScaleM.Insert(dst, d);
                s        = FFalseM[src];
                FFalseM.RemoveAt(src);
                FFalseM.Insert(dst, s);
                // These need their own typed temporaries because the ground and basement lists
                // hold other element types.
                DRAROVEL_3DGroundType d3g ;
                d3g      = FAdjustZ[src];
                FAdjustZ.RemoveAt(src);
                FAdjustZ.Insert(dst, d3g);
                DRAROVEL_3DBasementType d3b ;
                d3b      = FAdjustBasement[src];
                FAdjustBasement.RemoveAt(src);
                FAdjustBasement.Insert(dst, d3b);
            }
        }

        public override void Write()
        {
            base.Write() ;

            // The mode is written once for the layer, before the per-section loop.
            oParent.layer.View3D.Mode                 = FTreatLayerAs ;
            for( int i = 0 ; i < oParent.SectionCount ; i++ ) {
                // Setting SectionIndex selects which live section currentSection refers to for the
                // assignments that follow.
                oParent.SectionIndex        = i ;

                // Each assignment reads entry i, matching the section index set just above.
                oParent.currentSection.NormalizedZ              = FNormalizedZ[i];
                oParent.currentSection.ScaleZ                   = FScaleZ[i];
                oParent.currentSection.FalseZAsText             = FFalseZ[i];
                // For vector layers, the M, ground and basement entries are written through the
                // section cast to its vector type.
                if( oParent.IsVector ) {
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).NormalizedM   = FNormalizedM[i];
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).ScaleM        = FScaleM[i];
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).FalseMAsText  = FFalseM[i];
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).Ground        = FAdjustZ[i];
                    (oParent.currentSection as DRAROVEL_ParamsSectionVector).Basement      = FAdjustBasement[i];
                }
            }
        }

        /// <summary>
        /// Forwards code 1 to raiseCallback; DoAsDEMClick and DoAs3DClick send 2 and 3.
        /// </summary>
        public void DoAs2DClick() {
           raiseCallback(1);
        }

        public void DoAsDEMClick() {
           raiseCallback(2);
        }

        public void DoAs3DClick() {
           raiseCallback(3);
        }
    }
}
#pragma warning restore 1591
