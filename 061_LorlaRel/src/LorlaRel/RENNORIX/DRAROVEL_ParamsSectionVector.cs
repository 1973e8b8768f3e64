/*
 * Holds a vector layer's section parameters and reads and writes them to a config: an SQL query;
 * render, line, area, marker, label and chart sub-parameters; and ground, basement and M-value
 * settings. The sub-parameter getters first use this set's own object, then the params of the
 * shape's layer, and create an own object only when both are missing. Each 3D and M setter first
 * calls getLocalParams. For a set locked to a shape whose LocalParams is false, that clones the
 * set and installs the clone on the shape, so the edit lands on the clone. Change tracking uses
 * the serial counter in DRAROVEL_ParamsAbstract: setters skip equal values and otherwise call
 * Touch, and IsModified compares the serial with a baseline. DRAROVEL_ParamsField holds the field
 * descriptor behind a value given as text, and DRAROVEL_ParamsUserObject is an abstract payload
 * that params copy through CreateCopy.
 */
using System;
using LorlaRel.RTL;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// All information about layer rendering, SQL and dimensionality.
    /// </summary>
    public class DRAROVEL_ParamsSectionVector : DRAROVEL_ParamsSection
    {
        /// <summary>
        /// Prepared query, or null when no query text is set; in that case fget_Query returns an
        /// empty string and QueryObj returns null.
        /// </summary>
        internal DRAROVEL_SqlQuery oQry;
        /// <summary>
        /// Own sub-parameter objects. Each stays null until its getter finds no params on the
        /// shape's layer and creates one with this set as Parent. doDestroy frees only these
        /// fields.
        /// </summary>
        internal DRAROVEL_ParamsRender oRender;
        internal DRAROVEL_ParamsLine oLine;
        internal DRAROVEL_ParamsArea oArea;
        internal DRAROVEL_ParamsMarker oMarker;
        internal DRAROVEL_ParamsLabel oLabels;
        internal DRAROVEL_ParamsChart oChart;
        /// <summary>
        /// bGround and bBasement start true in the constructor. LoadFromConfig sets each to false
        /// when the config holds a non-empty entry, and the IfNotDefault setters clear them once
        /// they have applied a value.
        /// </summary>
        internal bool   bGround;
        internal DRAROVEL_3DGroundType   eGround;
        internal bool bBasement;
        internal DRAROVEL_3DBasementType   eBasement;
        internal DRAROVEL_3DNormalizationType eNormalizeM;
        /// <summary>
        /// dScaleM and dFalseM are the stored M numbers. FalseM itself is computed by fget_FalseM,
        /// which also passes the shape and oFalseField.
        /// </summary>
        internal double dScaleM;
        internal double dFalseM;
        /// <summary>
        /// Field descriptor behind FalseM. It is filled by text parsing, by t_assign or by the
        /// FalseMEx config keys, and is null otherwise.
        /// </summary>
        internal DRAROVEL_ParamsField oFalseField;
        /// <summary>
        /// Text that FalseMAsText is rebuilt from. fset_FalseM clears it, so the text and the
        /// stored number stay in step.
        /// </summary>
        internal string sFalseM;

        internal string fget_Query()
        {

            // Returns an empty string, not null, when no query object is prepared.
            if (oQry is not null)
                return oQry.Query;

            return "";
        }

        internal void fset_Query(string _value)
        {
            // Text equal to the current query returns early, so no new query object is built and
            // the serial does not move.
            if ( (oQry is not null) && (oQry.Query == _value ) ) return;

            // Unlike the 3D setters, this works on this set directly, not on getLocalParams(). The
            // old query is released before any new one is built, so empty text leaves the set
            // without a query.
            LorlaRel.RTL.__Global.FreeObject( ref oQry );

            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
            {
                oQry = new DRAROVEL_SqlQuery();
                // Prepare parses the text into the new query object, and Touch then marks the set
                // changed.
                oQry.Prepare( _value );

                Touch();
            }
        }

        /// <summary>
        /// Resolves render params in three steps: this set's own object, else the params of the
        /// layer the shape belongs to, else a new own object parented to this set. The result is
        /// never null.
        /// </summary>
        internal DRAROVEL_ParamsRender fget_Render()
        {
            DRAROVEL_ParamsRender res;
            if ( oRender is not null )
                res = oRender;
            else {
                // Shape is tested for null before it is cast and its Layer is read.
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Render;
                else
                    res = null;
                if ( res is null ) {
                    // The new object is cached in oRender, so later calls take the first branch
                    // and return the same instance.
                    oRender = new DRAROVEL_ParamsRender();
                    oRender.Parent = this;
                    res = oRender;
                }
            }
            // owner is written on every call, including on an object taken from the layer's
            // params, so it names the set that last asked for it.
            res.owner = this;

            return res;
        }

        /// <summary>
        /// Same three-step lookup as fget_Render, for line params.
        /// </summary>
        internal DRAROVEL_ParamsLine fget_Line()
        {
            DRAROVEL_ParamsLine res;
            if ( oLine is not null )
                res = oLine;
            else {
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Line;
                else
                    res = null;
                if ( res is null ) {
                    oLine = new DRAROVEL_ParamsLine();
                    oLine.Parent = this;
                    res = oLine;
                }
            }
            res.owner = this;
            return res;
        }

        /// <summary>
        /// Same three-step lookup as fget_Render, for area params.
        /// </summary>
        internal DRAROVEL_ParamsArea fget_Area()
        {
            DRAROVEL_ParamsArea res;
            if ( oArea is not null )
                res = oArea;
            else {
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Area;
                else
                    res = null;
                if ( res is null ) {
                    oArea = new DRAROVEL_ParamsArea();
                    oArea.Parent = this;
                    res = oArea;
                }
            }
            res.owner = this;
            return res;
        }

        /// <summary>
        /// Same three-step lookup as fget_Render, for marker params.
        /// </summary>
        internal DRAROVEL_ParamsMarker fget_Marker()
        {
            DRAROVEL_ParamsMarker res;
            if ( oMarker is not null )
                res = oMarker;
            else {
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Marker;
                else
                    res = null;
                if ( res is null ) {
                    oMarker = new DRAROVEL_ParamsMarker();
                    oMarker.Parent = this;
                    res = oMarker;
                }
            }
            res.owner = this;
            return res;
        }

        /// <summary>
        /// Same three-step lookup as fget_Render, for label params.
        /// </summary>
        internal DRAROVEL_ParamsLabel fget_Labels()
        {
            DRAROVEL_ParamsLabel res;
            if ( oLabels is not null )
                res = oLabels;
            else {
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Labels;
                else
                    res = null;
                if ( res is null ) {
                    oLabels = new DRAROVEL_ParamsLabel();
                    oLabels.Parent = this;
                    res = oLabels;
                }
            }
            res.owner = this;
            return res;
        }

        /// <summary>
        /// Same three-step lookup as fget_Render, for chart params.
        /// </summary>
        internal DRAROVEL_ParamsChart fget_Chart()
        {
            DRAROVEL_ParamsChart res;
            if ( oChart is not null )
                res = oChart;
            else {
                if ( ( ( Shape is not null ) && ( Shape as DRAROVEL_Shape ).Layer is not null ) )
                    res = ( Shape as DRAROVEL_Shape ).Layer.Params.Chart;
                else
                    res = null;
                if ( res is null ) {
                    oChart = new DRAROVEL_ParamsChart();
                    oChart.Parent = this;
                    res = oChart;
                }
            }
            res.owner = this;
            return res;
        }

        internal void fset_Ground(DRAROVEL_3DGroundType _value)
        {
            // This and every setter down to fset_FalseM write to the object returned by
            // getLocalParams, which may be a new clone installed on the shape rather than this
            // set. That object is Touched only when the value actually changes.
            var obj = getLocalParams();
            if ( _value == obj.eGround ) return ;
            obj.eGround = _value ;
            obj.Touch (  ) ;
        }

        internal void fset_Basement(DRAROVEL_3DBasementType _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.eBasement ) return ;
            obj.eBasement = _value ;
            obj.Touch (  ) ;
        }

        /// <summary>
        /// Overrides the base setter so that Z normalization also goes through getLocalParams.
        /// FNormalizedZ is a base-class field.
        /// </summary>
        internal override void fset_NormalizedZ(DRAROVEL_3DNormalizationType _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.FNormalizedZ ) return ;
            obj.FNormalizedZ = _value;
            obj.Touch (  ) ;
        }

        internal void fset_NormalizedM(DRAROVEL_3DNormalizationType _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.eNormalizeM ) return ;
            obj.eNormalizeM = _value;
            obj.Touch (  ) ;
        }

        internal void fset_ScaleM(double _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.dScaleM ) return ;
            obj.dScaleM = _value;
            obj.Touch (  ) ;
        }

        /// <summary>
        /// Z scale and false Z live in base-class fields but follow the same local-copy and
        /// equal-value rules as the M setters.
        /// </summary>
        internal override void fset_ScaleZ(double _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.FScaleZ ) return;
            obj.FScaleZ = _value;
            obj.Touch(  ) ;
        }

        internal override void fset_FalseZ(double _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.FFalseZ ) return;
            obj.FFalseZ = _value;
            obj.FFalseZAsText = "";
            obj.Touch(  ) ;
        }

        internal double fget_FalseM()
        {
            // FalseM comes from __Global.GetFieldFloat with the shape, the stored number and
            // oFalseField, so it need not equal dFalseM. t_assign copies this computed value.
            return __Global.GetFieldFloat( Shape, dFalseM, oFalseField );
        }

        internal void fset_FalseM(double _value)
        {
            var obj = getLocalParams();
            if ( _value == obj.dFalseM ) return ;
            obj.dFalseM = _value ;
            // Clearing sFalseM keeps FalseMAsText from rebuilding an older text. fset_FalseMAsText
            // therefore assigns sFalseM only after this setter has run.
            obj.sFalseM = "";
            obj.Touch(  ) ;
        }

        /// <summary>
        /// Same flow as fset_FalseMAsText: FFalseZAsText is assigned after FalseZ because the FalseZ
        /// setter clears it.
        /// </summary>
        internal override void fset_FalseZAsText(string _value)
        {
            var obj = getLocalParams();
            // tmp starts at the current FalseZ and is filled by reference. If parsing throws,
            // FalseZ and FFalseZAsText keep their values and only a warning is logged.
            double tmp = obj.FalseZ;
            try {
                __Global.ParseParamFloatSize( this, _value, ref tmp, ref obj.FFalseZEx ) ;
                obj.FalseZ = tmp;
                obj.FFalseZAsText = _value;
            }
            catch (Exception ) {
                DRAROVEL_Logger.AsWarning("Bad FalseZ", "\"" + _value + "\"") ;
            }
        }

        internal string fget_FalseMAsText()
        {
            return __Global.ConstructParamFloatSize( sFalseM, FalseM, oFalseField );
        }

        internal void fset_FalseMAsText(string _value)
        {
            var obj = getLocalParams();
            // tmp starts at the current FalseM. The parser also gets obj.oFalseField by reference,
            // so a text that names a field can replace the descriptor on the local object.
            double tmp = obj.FalseM;
            try {
                __Global.ParseParamFloatSize( this, _value, ref tmp, ref obj.oFalseField ) ;
                obj.FalseM = tmp;
                obj.sFalseM = _value;
            }
            catch (Exception ) {
                // On a parse exception, neither FalseM nor sFalseM is assigned and a warning
                // carrying the text is logged.
                DRAROVEL_Logger.AsWarning("Bad FalseM", "\"" + _value + "\"") ;
            }
        }

        /// <summary>
        /// Applies _value only while bGround is still true, then clears the flag, so only the first
        /// call takes effect. For example, after LoadFromConfig reads an empty or missing Ground
        /// key, bGround is true and this call sets Ground; a config with a Ground value leaves
        /// bGround false and the call does nothing.
        /// </summary>
        protected internal void fset_GroundIfNotDefault(DRAROVEL_3DGroundType _value)
        {
            var obj = getLocalParams();
            if ( obj.bGround ) {
                // Goes through the Ground property, so an actual change is Touched.
                obj.Ground = _value;
                obj.bGround = false;
            }
        }

        /// <summary>
        /// Same one-shot rule as fset_GroundIfNotDefault, driven by bBasement.
        /// </summary>
        protected internal void fset_BasementIfNotDefault(DRAROVEL_3DBasementType _value)
        {
            var obj = getLocalParams();
            if (obj.bBasement) {
                obj.Basement = _value;
                obj.bBasement = false;
            }
        }

        internal void t_assign(TPersistent _source)
        {

            TPersistent src = _source ;
            // A null source is replaced by a fresh default instance, so assigning null resets
            // every copied value to the constructor defaults. The finally block frees that
            // temporary.
            if ( src is null )
                src = new DRAROVEL_ParamsSectionVector() ;

            try {
                // If the source is some other params type, only base.Assign runs.
                if ((src as DRAROVEL_ParamsSectionVector) is not null)
                {
                    // A set already locked to a shape keeps its own Query and Render.
                    if (FShape is null)
                    {
                        Query = (src as DRAROVEL_ParamsSectionVector).Query;
                        Render.AssignInternal(
                             (src as DRAROVEL_ParamsSectionVector).Render
                        );
                    }
                    // Both sides go through the getters, so a missing own object on either side
                    // resolves to the layer's params or to a newly created object before
                    // AssignInternal runs.
                    Line.AssignInternal(
                         (src as DRAROVEL_ParamsSectionVector).Line
                    );
                    Area.AssignInternal(
                         (src as DRAROVEL_ParamsSectionVector).Area
                    );
                    Marker.AssignInternal(
                         (src as DRAROVEL_ParamsSectionVector).Marker
                    );
                    Labels.AssignInternal(
                         (src as DRAROVEL_ParamsSectionVector).Labels
                    );
                    Chart.AssignInternal(
                         (src as DRAROVEL_ParamsSectionVector).Chart
                    );
                    // Plain fields are written directly, not through the setters, so there is no
                    // getLocalParams redirect and no per-field Touch. bGround and bBasement are
                    // not copied.
                    eGround = (src as DRAROVEL_ParamsSectionVector).Ground;
                    eBasement = (src as DRAROVEL_ParamsSectionVector).Basement;
                    eNormalizeM = (src as DRAROVEL_ParamsSectionVector).NormalizedM;
                    dScaleM = (src as DRAROVEL_ParamsSectionVector).ScaleM;
                    // dFalseM takes the source's computed FalseM, and sFalseM takes its rebuilt
                    // FalseMAsText, not the source's raw fields.
                    dFalseM = (src as DRAROVEL_ParamsSectionVector).FalseM;
                    sFalseM = (src as DRAROVEL_ParamsSectionVector).FalseMAsText;
                    // assignEx releases this set's descriptor when the source has none. Otherwise
                    // it creates one owned by this set if needed and copies the source's values
                    // into it.
                    DRAROVEL_ParamsField.assignEx(this, ref oFalseField, (src as DRAROVEL_ParamsSectionVector).oFalseField);
                }
                // The base assign runs last and, through DRAROVEL_ParamsAbstract.Assign, ends with
                // Touch, so the serial changes even when no value differed.
                base.Assign( src ) ;
            }
            finally {
                // Only the temporary created for a null source is freed; a source passed in by the
                // caller is left alone.
                if (src != _source)
                    LorlaRel.RTL.__Global.FreeObject( ref src );
            }
        }

        internal DRAROVEL_ParamsSectionVector getLocalParams()
        {
            // Returns this set when it is not locked to a shape or when the shape already has its
            // own params. Otherwise it builds a copy, locks the copy to the same shape, hands it
            // to the shape through SetParamsInternal, and the caller edits that copy.
            if ( FShape is null )
                return this;
            else if ( ( FShape as DRAROVEL_Shape ).LocalParams )
                return this;
            else {
                // The clone must be filled from this before its locker is set, so that t_assign
                // still sees a null FShape and copies Query and Render too.
                DRAROVEL_ParamsSectionVector new_par = new DRAROVEL_ParamsSectionVector() ;
                new_par.t_assign( this );
                new_par.FShape = FShape;
                (FShape as DRAROVEL_Shape).SetParamsInternal(new_par);
                return new_par;
            }
        }

        protected internal override void doDestroy()
        {
            // Frees the query, the own sub-parameter objects and the field descriptor before the
            // base part frees the user object. Objects borrowed from the layer's params are never
            // stored in these fields, so they are not freed here.
            LorlaRel.RTL.__Global.FreeObject( ref oQry );
            LorlaRel.RTL.__Global.FreeObject( ref oRender );
            LorlaRel.RTL.__Global.FreeObject( ref oLine );
            LorlaRel.RTL.__Global.FreeObject( ref oArea );
            LorlaRel.RTL.__Global.FreeObject( ref oMarker );
            LorlaRel.RTL.__Global.FreeObject( ref oLabels );
            LorlaRel.RTL.__Global.FreeObject( ref oChart );
            LorlaRel.RTL.__Global.FreeObject( ref oFalseField );
            base.doDestroy();
        }

        /// <summary>
        /// Create an instance of the object.
        /// </summary>
        public DRAROVEL_ParamsSectionVector() : base (  )
        {
            oQry = null;
            oRender = null;
            oLine = null;
            oArea = null;
            oMarker = null;
            oLabels = null;
            oChart = null;
            // These defaults are what SaveToConfig compares against through its _def instance, and
            // what t_assign restores for a null source.
            eNormalizeM = DRAROVEL_3DNormalizationType.Off;
            dScaleM = 1;
            dFalseM = 0;
            sFalseM = "";
            // Both flags start true, so the first fset_GroundIfNotDefault or
            // fset_BasementIfNotDefault call on a new set takes effect.
            bGround = true;
            eGround = DRAROVEL_3DGroundType.OnDem;
            bBasement = true;
            eBasement = DRAROVEL_3DBasementType.Off;
        }

        /// <inheritdoc />
        public override void Assign(TPersistent _source )
        {
            // When this set is locked to a shape, the whole assign goes to the shape's own params
            // (getLocalParams, as every setter here does) rather than to this set.
            var src = FShape != null ? getLocalParams() : null;
            if (src is not null)
                src.t_assign(_source);
            else
                t_assign(_source);
        }

        /// <inheritdoc />
        public override void LoadFromConfig(DRAROVEL_ConfigAbstract _cfg)
        {
            // Shape-style configs skip the base section and the query, 3D and render keys, and
            // load only line, area, marker, label and chart params.
            if ( !(_cfg as DRAROVEL_Config ).IsShapeStyle )
            {
                base.LoadFromConfig( _cfg );

                DRAROVEL_Config ini = _cfg as DRAROVEL_Config;
                // oCfgBkp holds the config only while this set's own keys are read, and is cleared
                // before Render loads.
                oCfgBkp = _cfg as DRAROVEL_Config;

                // Each read passes the current value as its default, so a missing key leaves that
                // property unchanged. The writes go through the property setters.
                if ( __Global.isConfigAnyVersion( _cfg ) )
                    Query = ini.ReadString(
                                "Query",
                                Query
                              );

                if ( __Global.kVx( _cfg ) )
                {
                    // An empty or missing Ground entry sets bGround true, and ReadGround then
                    // keeps the current Ground. Example: a fresh set that reads a config without
                    // Ground keeps OnDem with bGround true, so fset_GroundIfNotDefault can still
                    // replace it.
                    bGround = ini.ReadString(
                        "Ground", "") == "";
                    Ground = ini.ReadGround(
                        "Ground",
                        Ground
                      );

                    bBasement = ini.ReadString(
                        "Basement", "") == "";
                    Basement = ini.ReadBasement(
                        "Basement",
                        Basement
                      );

                    NormalizedM = ini.ReadNormalized(
                        "NormalizedM",
                        NormalizedM
                      );

                    ScaleM = ini.ReadFloat(
                        "ScaleM",
                        ScaleM
                      );
                    // FalseM is read as a number first. readFromConfig then reads the FalseMEx.*
                    // keys with the current descriptor as default. If a field name results, it
                    // replaces oFalseField and clears sFalseM.
                    FalseM = ini.ReadFloat(
                        "FalseM",
                        FalseM
                      );
                    DRAROVEL_ParamsField.readFromConfig(this, ref oFalseField, _cfg, "FalseMEx", oFalseField, ref sFalseM);
                }
                // The JVl branch repeats the Ground, Basement, NormalizedM and ScaleM reads of the
                // kVx branch; only the FalseM handling differs.
                if (__Global.JVl(_cfg))
                {
                    bGround = ini.ReadString(
                        "Ground", "") == "";
                    Ground = ini.ReadGround(
                        "Ground",
                        Ground
                      );

                    bBasement = ini.ReadString(
                        "Basement", "") == "";
                    Basement = ini.ReadBasement(
                        "Basement",
                        Basement
                      );

                    NormalizedM = ini.ReadNormalized(
                        "NormalizedM",
                        NormalizedM
                      );

                    ScaleM = ini.ReadFloat(
                        "ScaleM",
                        ScaleM
                      );
                    
                    // Version 11 configs store FalseM as text, which may name a field, whereas
                    // older configs use a number plus FalseMEx.
                    FalseMAsText = ini.ReadString(
                        "FalseM",
                        FalseMAsText
                      );
                }

                oCfgBkp = null;

                // Render loads only for configs that are not shape-style.
                Render.LoadFromConfig( _cfg );
            }
            // Each sub-parameter object is first resolved by its getter, own or from the layer or
            // newly created, and then loads its own keys.
            Line.LoadFromConfig( _cfg );
            Area.LoadFromConfig( _cfg );
            Marker.LoadFromConfig( _cfg );
            Labels.LoadFromConfig( _cfg );
            Chart.LoadFromConfig( _cfg );
        }

        /// <inheritdoc />
        public override void SaveToConfig(DRAROVEL_ConfigAbstract _cfg)
        {
            // This default instance supplies the value each write is compared with. It is freed in
            // finally even if a write throws.
            var _def = new DRAROVEL_ParamsSectionVector();
            try {
                if ( !(_cfg as DRAROVEL_Config ).IsShapeStyle )
                {
                    base.SaveToConfig( _cfg );

                    DRAROVEL_Config ini = _cfg as DRAROVEL_Config;

                    if ( __Global.isConfigAnyVersion( _cfg ) )
                        ini.WriteString(
                             "Query",
                             Query,
                             ""
                           );

                    if (__Global.kVx(_cfg))
                    {
                        // OnDem is compared against AboveZero rather than against _def.Ground,
                        // which is also OnDem, so it never matches the value passed as default.
                        // Any other ground type is compared against OnDem.
                        if (Ground == DRAROVEL_3DGroundType.OnDem)
                            ini.WriteGround(
                                "Ground",
                                Ground ,
                                DRAROVEL_3DGroundType.AboveZero 
                            );
                        else
                            ini.WriteGround(
                                "Ground",
                                Ground,
                                _def.Ground
                            );

                        ini.WriteBasement(
                            "Basement",
                             Basement,
                            _def.Basement
                           );

                        ini.WriteNormalized(
                            "NormalizedM",
                             NormalizedM,
                            _def.NormalizedM
                          );
                        ini.WriteFloat(
                            "ScaleM",
                             ScaleM,
                            _def.ScaleM
                          );
                        // The kVx branch writes the computed FalseM number plus the descriptor
                        // under FalseMEx.*. The JVl branch writes FalseMAsText instead.
                        ini.WriteFloat(
                            "FalseM",
                             FalseM,
                            _def.FalseM
                          );
                        // writeToConfig writes the four FalseMEx keys even when there is no
                        // descriptor, using values equal to their defaults.
                        DRAROVEL_ParamsField.writeToConfig(_cfg, "FalseMEx", oFalseField);
                    }
                    if (__Global.JVl(_cfg))
                    {
                        if (Ground == DRAROVEL_3DGroundType.OnDem)
                            ini.WriteGround(
                                "Ground",
                                Ground,
                                DRAROVEL_3DGroundType.AboveZero
                            );
                        else
                            ini.WriteGround(
                                "Ground",
                                Ground,
                                _def.Ground
                            );

                        ini.WriteBasement(
                            "Basement",
                             Basement,
                            _def.Basement
                           );

                        ini.WriteNormalized(
                            "NormalizedM",
                             NormalizedM,
                            _def.NormalizedM
                          );
                        ini.WriteFloat(
                            "ScaleM",
                             ScaleM,
                            _def.ScaleM
                          );
                        ini.WriteString(
                            "FalseM",
                             FalseMAsText,
                            _def.FalseMAsText
                          );
                    }

                    // Mirrors LoadFromConfig: Render is saved only outside shape-style configs,
                    // and the other sub-parameters are always saved.
                    Render.SaveToConfig( _cfg );
                }
                Line.SaveToConfig(_cfg);
                Area.SaveToConfig(_cfg);
                Marker.SaveToConfig(_cfg);
                Labels.SaveToConfig(_cfg);
                Chart.SaveToConfig(_cfg);
            }
            finally {
                LorlaRel.RTL.__Global.FreeObject( ref _def );
            }
        }

        /// <summary>
        /// Query expression.
        /// </summary>
        public string Query
        {
            get {
                return fget_Query( );
            }
            set {
                fset_Query( value );
            }
        }

        public DRAROVEL_SqlQuery QueryObj
        {
            get {
                // Exposes the prepared query object itself, or null when no query is set.
                return oQry;
            }
        }

        /// <summary>
        /// Rendering params.
        /// </summary>
        public DRAROVEL_ParamsRender Render
        {
            get {
                // Never null, because fget_Render creates an own object when neither this set nor
                // the layer has one.
                return fget_Render( );
            }
        }

        /// <summary>
        /// Line params.
        /// </summary>
        public DRAROVEL_ParamsLine Line
        {
            get {
                return fget_Line( );
            }
        }

        /// <summary>
        /// Area params.
        /// </summary>
        public DRAROVEL_ParamsArea Area
        {
            get {
                return fget_Area( );
            }
        }

        /// <summary>
        /// Marker params.
        /// </summary>
        public DRAROVEL_ParamsMarker Marker
        {
            get {
                return fget_Marker( );
            }
        }

        /// <summary>
        /// Label params.
        /// </summary>
        public DRAROVEL_ParamsLabel Labels
        {
            get {
                return fget_Labels( );
            }
        }

        /// <summary>
        /// Chart params.
        /// </summary>
        public DRAROVEL_ParamsChart Chart
        {
            get {
                return fget_Chart( );
            }
        }

        /// <summary>
        /// Original M handling method.
        /// </summary>
        public DRAROVEL_3DNormalizationType NormalizedM
        {
            get {
                // The getter reads this set's field, while the setter may write to the clone
                // returned by getLocalParams.
                return eNormalizeM;
            }
            set {
                fset_NormalizedM( value );
            }
        }

        /// <summary>
        /// Transformation value multiplier for M.
        /// <br/>Default: 1
        /// </summary>
        public double ScaleM
        {
            get {
                return dScaleM;
            }
            set {
                fset_ScaleM( value );
            }
        }

        /// <summary>
        /// False M for all transformations.
        /// </summary>
        public double FalseM
        {
            get {
                // Goes through fget_FalseM, so the result may differ from dFalseM when a field
                // descriptor is present.
                return fget_FalseM( );
            }
            set {
                fset_FalseM( value );
            }
        }

        /// <summary>
        /// False M as a text for all transformations.
        /// <br/>Overrides FalseM value.
        /// </summary>
        public string FalseMAsText
        {
            get {
                // Rebuilt each time by ConstructParamFloatSize from sFalseM, the computed FalseM
                // and oFalseField.
                return fget_FalseMAsText( );
            }
            set {
                fset_FalseMAsText( value );
            }
        }

        /// <summary>
        /// 3D Ground method.
        /// <br/>Default: OnDem
        /// </summary>
        public DRAROVEL_3DGroundType Ground
        {
            get {
                // Reads this set's field; the setter may instead update a clone through
                // getLocalParams.
                return eGround;
            }
            set {
                fset_Ground( value );
            }
        }

        /// <summary>
        /// 3D Basement method.
        /// <br/>Default: Off
        /// </summary>
        public DRAROVEL_3DBasementType Basement
        {
            get {
                return eBasement;
            }
            set {
                fset_Basement( value );
            }
        }

        /// <inheritdoc />
        override public DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
        {
            // Returns the singleton descriptor of this class, so generic code can create and
            // type-check sections without naming the class.
            return DRAROVEL_ParamsSectionVector.MetaClass.Instance;
        }

        public new class MetaClass : DRAROVEL_ParamsSection.MetaClass
        {

            public static readonly DRAROVEL_ParamsSectionVector.MetaClass Instance;

            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // The singleton is built once by the static constructor.
                Instance = new DRAROVEL_ParamsSectionVector.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ParamsSectionVector);
            }

            /// <inheritdoc/>
            public override object @new() { return new DRAROVEL_ParamsSectionVector();}
        }

	} // DRAROVEL_ParamsSectionVector


    /// <summary>
    /// Internal Tag class.
    /// </summary>
    public class DRAROVEL_ParamsField : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// sField holds the name as returned by GisDeNormalizedSQLName, whether it was set through
        /// the Field setter or through Assign.
        /// </summary>
        internal string sField                 ;
        internal double dFactor                ;
        internal bool   bScalable              ;
        /// <summary>
        /// Params object Touched when Field, Factor or Scalable change through their setters. It
        /// may be null, in which case nothing is Touched.
        /// </summary>
        internal DRAROVEL_ParamsAbstract oOwner    ;
        /// <summary>
        /// sType is written only by readFromConfig, Assign and the constructor. It has no property
        /// and never Touches the owner.
        /// </summary>
        internal string sType;

        internal void fset_Field     ( string _value )
        {
            if (sField == _value )
                return  ;

            // Stores the de-normalized form of the name, then Touches the owner.
            sField            = __Global.GisDeNormalizedSQLName(_value);

            if ( oOwner is not null )
                oOwner.Touch();
        }

        internal void fset_Factor    ( double _value )
        {
            // An equal factor returns early without Touching the owner.
            if (dFactor == _value )
                return  ;

            dFactor             = _value            ;

            if ( oOwner is not null )
                oOwner .Touch ( ) ;
        }

        internal void fset_Scalable  ( bool _value )
        {
            if (bScalable == _value )
                return  ;

            bScalable           = _value            ;

            if ( oOwner is not null )
                oOwner.Touch ( ) ;
        }


        /// <summary>
        /// Adds nothing beyond the base clean-up.
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        protected internal static void assignEx(
           DRAROVEL_ParamsAbstract _parent, ref DRAROVEL_ParamsField _dst, DRAROVEL_ParamsField _src
        )
        {
            // No source means no descriptor: the destination is released and the method returns.
            if ( _src is null )
            {
                LorlaRel.RTL.__Global.FreeObject( ref _dst );
                return ;
            }

            // A missing destination is created with _parent as its owner. Assign then copies the
            // four values without Touching that owner.
            if ( _dst is null )
                _dst = new DRAROVEL_ParamsField( _parent ) ;
            _dst.Assign( _src );
        }

        protected internal static void readFromConfig(
           DRAROVEL_ParamsAbstract _parent,
           ref DRAROVEL_ParamsField _dst, DRAROVEL_ConfigAbstract _cfg,
           string _key, DRAROVEL_ParamsField _def, ref string _astext
        )
        {
            string def_field;
            double def_factor;
            bool def_scalable;
            string def_type;
            // Defaults come from _def when it is given, otherwise from the constructor defaults:
            // empty name, factor 1, not scalable, empty subtype.
            if ( _def is not null )
            {
                def_field   = _def.sField               ;
                def_factor  = _def.dFactor              ;
                def_scalable= _def.bScalable           ;
                def_type    = _def.sType;
            }
            else
            {
                def_field = "";
                def_factor = 1;
                def_scalable = false;
                def_type = "";
            }

            string field;
            double factor;
            bool scalable;
            string dtype;

            DRAROVEL_Config ini  = _cfg as DRAROVEL_Config  ;

            // Keys are _key followed by .Field, .Factor, .Scalable and .SubType, for example
            // FalseMEx.Field.
            field = ini.ReadString (
                        _key + ".Field",
                        def_field
                        );

            factor = ini.ReadFloat  (
                    _key + ".Factor",
                    def_factor
                    );

            scalable = ini.ReadBoolean  (
                    _key + ".Scalable",
                    def_scalable
                    );

            dtype = ini.ReadString(
                        _key + ".SubType",
                        def_type
                        );


            // The previous descriptor is released in every case, before the new one is built.
            LorlaRel.RTL.__Global.FreeObject( ref _dst );

            // A descriptor is built only when a field name was read. Its property setters Touch
            // _parent, and _astext is cleared so no older text stays beside the field.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(field))
            {
                _dst = new DRAROVEL_ParamsField(_parent);
                _dst.Field = field;
                _dst.Factor = factor;
                _dst.Scalable = scalable;
                _dst.sType = dtype;
                _astext = "";
            }
        }

        protected internal static void writeToConfig(
            DRAROVEL_ConfigAbstract _cfg,
            string _key, DRAROVEL_ParamsField _value
        )
        {
            DRAROVEL_Config ini = _cfg as DRAROVEL_Config;
            // With a descriptor, each of the four values is written against its default: empty, 1,
            // false and empty.
            if (_value is not null)
            {
                ini.WriteString(
                            _key + ".Field",
                            _value.sField,
                            ""
                            );

                ini.WriteFloat(
                        _key + ".Factor",
                        _value.dFactor,
                        1
                         );

                ini.WriteBoolean(
                        _key + ".Scalable",
                        _value.bScalable,
                        false
                         );

                ini.WriteString(
                        _key + ".SubType",
                        _value.sType,
                        ""
                         );
            }
            else
            {
                // Without a descriptor, the same four keys are written with values equal to the
                // defaults passed, including factor 0 against default 0.
                ini.WriteString(
                            _key + ".Field",
                            "",
                            ""
                            );

                ini.WriteFloat(
                        _key + ".Factor",
                        0,
                        0
                         );

                 ini.WriteBoolean(
                        _key + ".Scalable",
                        false,
                        false
                         );

                ini.WriteString(
                        _key + ".SubType",
                        "",
                        ""
                         );
            }
        }

        /// <summary>
        ///   Create an instance of the object.
        /// </summary>
        public DRAROVEL_ParamsField( DRAROVEL_ParamsAbstract _params  )
            : base()
        {
            // The owner is stored as given and may be null; the remaining fields start at the
            // defaults readFromConfig also falls back to.
            oOwner = _params  ;
            sField  = "";
            dFactor = 1;
            bScalable = false;
            sType = "";
        }

        /// <summary>
        /// Assigns another object to current object.
        /// </summary>
        /// <param name="_src">other object</param>
        public void Assign(
           DRAROVEL_ParamsField _src
        )
        {
            // Copies by direct field writes, so unlike the property setters it does not Touch the
            // owner. A null source resets to the constructor defaults.
            if ( _src is not null) {
                sField  = __Global.GisDeNormalizedSQLName(_src.sField);
                dFactor = _src.dFactor              ;
                bScalable= _src.bScalable           ;
                sType = _src.sType;
            }
            else
            {
                sField = "";
                dFactor = 1;
                bScalable = false;
                sType = "";
            }
        }

        /// <summary>
        /// Checks whether another object differs from the current one.
        /// </summary>
        /// <param name="_src">other object</param>
        /// <returns>True if different.</returns>
        public bool IsDifferent(
           DRAROVEL_ParamsField _src
        )
        {
            // A null source counts as different, and the || short-circuits there before any member
            // of _src is read. Otherwise any of the four values differing gives true, with sField
            // compared as stored.
            return
                       ( _src != null ? sField != _src.sField : true )
                       ||
                       (dFactor != _src.dFactor)
                       ||
                       (bScalable != _src.bScalable)
                       ||
                       (sType != _src.sType);
        }

        /// <summary>
        /// Field enumeration name.
        /// </summary>
        public string Field
        {
            get {
                return sField                       ;
            }
            set {
                fset_Field      ( value )            ;
            }
        }

        /// <summary>
        /// Factor value for this field.
        /// <br/>Default: 1
        /// </summary>
        public double Factor
        {
            get {
                return dFactor                      ;
            }
            set {
                fset_Factor     ( value )            ;
            }
        }

        /// <summary>
        /// True if field is being scaled.
        /// <br/>Default: False
        /// </summary>
        public bool Scalable
        {
            get {
                return bScalable                    ;
            }
            set {
                fset_Scalable   ( value )            ;
            }
        }
    }

    /// <summary>
    /// Abstract user payload attached to a params object. DRAROVEL_ParamsAbstract.CreateCopy stores
    /// the result of CreateCopy in the new params object, which then owns and frees it, so
    /// CreateCopy has to return a separate instance.
    /// </summary>
    public abstract class DRAROVEL_ParamsUserObject : DRAROVEL_Object
    {

        public abstract DRAROVEL_ParamsUserObject CreateCopy( );

        protected internal DRAROVEL_ParamsUserObject() : base()
        {
        }
    }

    public abstract class DRAROVEL_ParamsAbstract : TPersistent, System.IDisposable
    {
        /// <summary>
        /// iSerial moves on each Touch. iModified is the baseline fixed at construction, and
        /// IsModified compares the two.
        /// </summary>
        internal int iSerial;
        internal int iModified;
        internal DRAROVEL_ParamsList oOwner;
        /// <summary>
        /// DRAROVEL_ParamsSectionVector.LoadFromConfig sets oCfgBkp only while it reads its own
        /// keys.
        /// </summary>
        internal DRAROVEL_Config oCfgBkp;
        internal DRAROVEL_ParamsUserObject oUserObject;

        public  abstract void LoadFromConfig(DRAROVEL_ConfigAbstract _cfg);

        public  abstract void SaveToConfig(DRAROVEL_ConfigAbstract _cfg);


        protected internal DRAROVEL_ParamsUserObject fget_UserObject    (  )
        {
            DRAROVEL_ParamsUserObject result = oUserObject ;
            return  result;
        }

        protected internal void                   fset_UserObject    ( DRAROVEL_ParamsUserObject _value )
        {
            // The current user object is freed before the new one is stored, so a params object
            // owns the user object it holds.
            LorlaRel.RTL.__Global.FreeObject( ref oUserObject ) ;
            oUserObject = _value ;
        }

        /// <summary>
        /// Subclasses override this and call base.doDestroy last, as DRAROVEL_ParamsSectionVector
        /// does, so the user object is freed after their own members.
        /// </summary>
        protected internal virtual void doDestroy  (  )
        {
            LorlaRel.RTL.__Global.FreeObject( ref oUserObject ) ;
        }

        /// <summary>
        ///   Create an instance of the object.
        /// </summary>
        public DRAROVEL_ParamsAbstract()
            : base()
        {
            // The serial and the baseline start equal, both taken from GisSerialSkip, so a new
            // object reports IsModified false.
            iModified = __Global.GisSerialSkip();
            iSerial = iModified;
            oUserObject = null;
        }


        /// <summary>
        /// Release the memory used by the object, calling FreeObject is prefered.
        /// </summary>
        virtual public void Dispose() {
            // Dispose only runs doDestroy, which releases the members the object owns.
            doDestroy(  );
        }

        /// <summary>
        /// Returns a new copy of the object.
        /// </summary>
        /// <returns>A deep copy.Please note that setting an Owner
        ///             property won't change any internal properties.
        ///          </returns>
        public DRAROVEL_ParamsAbstract CreateCopy(  )
        {
            // The runtime type needs a public parameterless constructor, because
            // Activator.CreateInstance creates the copy through it.
            DRAROVEL_ParamsAbstract copy = Activator.CreateInstance( this.GetType() ) as DRAROVEL_ParamsAbstract;
            // The serial is copied before Assign runs, so any Touch during Assign counts up from
            // the source's serial rather than from the new object's.
            copy.iSerial = this.iSerial;
            if (this.UserObject != null)
                copy.oUserObject = this.UserObject.CreateCopy();
            copy.Assign(this);
            return copy;
        }

        /// <summary>
        /// Increases serial number in current context.
        /// </summary>
        virtual public void Touch()
        {
            // Wraps back to 1 past 2147482647. For example, 2147482647 becomes 2147482648, which
            // exceeds the limit and is reset to 1.
            iSerial++;
            if ( iSerial> 2147482647 )
                iSerial = 1;
        }

        /// <summary>
        /// Returns whether this Params has been modified.
        /// </summary>
        /// <returns>True if modified</returns>
        public  bool IsModified(  )
        {
            // True after any Touch since construction or since ResetSerial; it becomes false again
            // only when the serial equals the baseline.
            return iSerial != iModified;
        }

        /// <summary>
        /// Resets serial value to a non-modified status.
        /// </summary>
        public void ResetSerial(  )
        {
            // Does not move the baseline; it sets the serial back to it, so the next Touch makes
            // the object modified again.
            iSerial = iModified;
        }

        /// <inheritdoc />
        override public void Assign(TPersistent _source )
        {
            // The base assign copies nothing and only Touches, so every subclass assign that
            // reaches it marks the target changed.
            Touch(  ) ;
        }

        /// <summary>
        /// Internal counter.
        /// </summary>
        public int Serial
        {
            get { return iSerial; }
            // Writes the serial directly, with no Touch and no wrap check.
            set { iSerial = value; }
        }

        /// <summary>
        /// Handle to user object.
        /// </summary>
        public DRAROVEL_ParamsUserObject UserObject
        {
            get { return fget_UserObject(  ); }
            set { fset_UserObject( value );   }
        }

        virtual public DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_ParamsAbstract.MetaClass.Instance;
        }

        // <summary>
        // Class type control.
        // </summary>
        public class MetaClass
        {
            /// <summary>
            /// Singleton created by the static constructor.
            /// </summary>
            public static readonly DRAROVEL_ParamsAbstract.MetaClass Instance;

            protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_ParamsAbstract.MetaClass();
            }

            public virtual Type ActualType() { return typeof(DRAROVEL_ParamsAbstract); }

            /// <summary>
            /// Lets a MetaClass be used where a Type is expected; the conversion yields
            /// ActualType().
            /// </summary>
            public static implicit operator Type( MetaClass aInst )
            {
                return aInst.ActualType();
            }

            public virtual object @new() { throw new System.Exception("abstract method");}
        }

    } // DRAROVEL_ParamsAbstract
}
