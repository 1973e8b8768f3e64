/*
 * Holds marker settings: style or symbol, size, symbol rotation and inherited fill, outline and
 * offset values. Size and rotation each have three forms: a plain number, an optional field
 * binding (the Ex fields) and a text form. Setters send their writes to the object returned by
 * CreateNew, which can be a per-section copy, while getters read this instance. LoadFromConfig and
 * SaveToConfig handle a typed key set and a text key set, each guarded by its own __Global check.
 * During loading, oCfgBkp holds the config so that StyleAsText parsing can use it.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Marker parameters definition.
    /// </summary>
    public class DRAROVEL_ParamsMarker : DRAROVEL_ParamsFeature
    {

        #region Internal Properties

            /// <summary>
            /// Built-in marker shape; fget_StyleAsText turns this together with FSymbol into text.
            /// </summary>
            internal  DRAROVEL_MarkerStyle    FStyle ;
            /// <summary>
            /// Compared by reference in fset_Symbol; null means no symbol is set.
            /// </summary>
            internal  DRAROVEL_SymbolAbstract FSymbol ;
            /// <summary>
            /// Fixed rotation in degrees, used together with FSymbolRotateEx when SymbolRotate is
            /// read.
            /// </summary>
            internal  double              FSymbolRotate ;
            /// <summary>
            /// Last rotation text assigned; fget_SymbolRotateAsText passes it to
            /// ConstructParamAngle.
            /// </summary>
            internal  String              FSymbolRotateAsText ;
            /// <summary>
            /// Optional field binding for rotation; fget_SymbolRotateIndirect treats it as active
            /// only when its Field name is not empty.
            /// </summary>
            internal  DRAROVEL_ParamsField    FSymbolRotateEx ;
            /// <summary>
            /// Fixed size; the constructor sets it to 100.
            /// </summary>
            internal  int                 FSize ;
            /// <summary>
            /// Last size text assigned; fset_Size empties it so the text form is built again from
            /// the number.
            /// </summary>
            internal  String              FSizeAsText ;
            /// <summary>
            /// Optional field binding for size; assigning a plain size frees it.
            /// </summary>
            internal  DRAROVEL_ParamsField    FSizeEx ;
        #endregion

        #region privates

        /// <summary>
        /// Compares against the CreateNew target's symbol, not this one's, and calls Touch only
        /// when the reference changes.
        /// </summary>
        internal void fset_Symbol (DRAROVEL_SymbolAbstract a)
        {
            DRAROVEL_ParamsMarker obj = CreateNew() as DRAROVEL_ParamsMarker ;
            if ( obj.FSymbol == a )
                return ;

            obj.FSymbol = a ;
            obj.Touch() ;
        }
        /// <summary>
        /// Like fset_Symbol: the write and the equality check both use the CreateNew target.
        /// </summary>
        internal void fset_Style (DRAROVEL_MarkerStyle a)
        {
            DRAROVEL_ParamsMarker obj = CreateNew() as DRAROVEL_ParamsMarker ;
            if ( obj.FStyle == a )
                return ;

            obj.FStyle = a ;
            obj.Touch();
        }
        /// <summary>
        /// Reads from this instance, not the CreateNew target, so the result combines this object's
        /// Shape, fixed angle and binding.
        /// </summary>
        internal double fget_SymbolRotate ()
        {
            DRAROVEL_ParamsMarker obj ;
            double result;
            obj = this;
            result = __Global.GetFieldAngle ( obj.Shape, FSymbolRotate, FSymbolRotateEx  );
        return result;
        }

        /// <summary>
        /// A plain angle replaces any binding on the target: setting 45 frees FSymbolRotateEx and
        /// stores 45. If the value equals the current one, the method returns early and any binding
        /// stays.
        /// </summary>
        internal void fset_SymbolRotate (double _value)
        {
            DRAROVEL_ParamsMarker obj = CreateNew() as DRAROVEL_ParamsMarker ;
            if ( obj.FSymbolRotate == _value )
                return ;

            // FreeObject takes an object by ref, so the typed field is copied into a local and
            // copied back afterwards.
            object field = obj.FSymbolRotateEx ;
            LorlaRel.RTL.__Global.FreeObject( ref field ) ;
            obj.FSymbolRotateEx = (DRAROVEL_ParamsField) field ;
            obj.FSymbolRotate = _value ;
            obj.Touch() ;
        }
        /// <summary>
        /// A binding object whose Field name is empty still counts as not indirect.
        /// </summary>
        internal bool fget_SymbolRotateIndirect ()
        {
            return ( FSymbolRotateEx != null ) &&
                    ! LorlaRel.RTL.__Global.IsStringEmpty ( FSymbolRotateEx.Field );
        }

        /// <summary>
        /// Passes this instance's Shape, FSize and FSizeEx to GetFieldSize, so a bound field can
        /// change the result.
        /// </summary>
        internal int fget_Size ()
        {
            DRAROVEL_ParamsMarker obj ;
            int result;
            obj = this;
            result = __Global.GetFieldSize ( obj.Shape, FSize, FSizeEx  );
        return result;
        }

        /// <summary>
        /// Besides freeing the binding, it clears FSizeAsText on the target so the text form
        /// follows the new number. An equal value returns before either of these steps.
        /// </summary>
        internal void fset_Size (int a)
        {
            DRAROVEL_ParamsMarker obj = CreateNew() as DRAROVEL_ParamsMarker ;
            if ( obj.FSize == a )
                return ;

            object field = obj.FSizeEx ;
            LorlaRel.RTL.__Global.FreeObject( ref field ) ;
            obj.FSizeEx = (DRAROVEL_ParamsField) field ;
            obj.FSize = a ;
            obj.FSizeAsText = "" ;
            obj.Touch() ;
        }
        internal string fget_StyleAsText ()
        {
            DRAROVEL_ParamsMarker obj ;
            string result;
            obj = this;
            result = __Global.qVj ( obj.Symbol, obj.Style  );
        return result;
        }

        /// <summary>
        /// Symbol and style are parsed together because one text can name either a built-in style
        /// or a symbol. oCfgBkp is passed in and is non-null only while LoadFromConfig is running.
        /// </summary>
        internal void fset_StyleAsText (string a)
        {

            // The current symbol and style are the starting values passed by ref to OVM. If
            // parsing throws, neither property is assigned and only a warning is logged.
            DRAROVEL_ParamsMarker obj = this;
            DRAROVEL_SymbolAbstract symbol = obj.Symbol ;
            DRAROVEL_MarkerStyle style = obj.Style ;
            try
            {
                __Global.OVM(  oCfgBkp, a, ref symbol, ref style, true ) ;
                // Style is set before Symbol, and each write goes through its own setter and
                // therefore through CreateNew.
                obj.Style = style ;
                obj.Symbol = symbol ;
            }
            catch(Exception)
            {
                DRAROVEL_Logger.AsWarning( "Bad Marker.Style", @"""" + a + @"""" ) ;
            }
        }
        /// <summary>
        /// Combines the stored text, the resolved Size and the binding.
        /// </summary>
        internal string fget_SizeAsText ()
        {
            DRAROVEL_ParamsMarker obj ;
            string result;
            obj = this;
            result = __Global.ConstructParamSize ( FSizeAsText, obj.Size, FSizeEx  );
        return result;
        }

        /// <summary>
        /// Order matters here. If parsing leaves no binding, the Size setter runs and clears the
        /// target's FSizeAsText. The text is stored again afterwards, so it is not lost.
        /// </summary>
        internal void fset_SizeAsText (string a)
        {

            DRAROVEL_ParamsMarker obj = this;
            DRAROVEL_ParamsMarker obj1 ;
            int size = obj.Size ;
            try
            {
                // FSizeEx is updated on this instance by ref, even when CreateNew later returns a
                // different object.
                __Global.ParseParamSize(  this, a, ref size, ref FSizeEx ) ;
                if ( FSizeEx == null )
                    obj.Size = size ;

                // The text is stored on this and, separately, on the CreateNew target, and those two
                // can be different objects. Touch runs only when the target's text actually
                // changes.
                FSizeAsText = a ;
                obj1 = CreateNew() as DRAROVEL_ParamsMarker ;
                if ( obj1.FSizeAsText != a )
                {
                    obj1.FSizeAsText = a ;
                    obj1.Touch() ;
                }
            }
            catch(Exception)
            {
                DRAROVEL_Logger.AsWarning( "Bad Marker.Size", @"""" + a + @"""" ) ;
            }
        }
        internal string fget_SymbolRotateAsText ()
        {
            DRAROVEL_ParamsMarker obj ;
            string result;
            obj = this;
            result = __Global.ConstructParamAngle ( obj.SymbolRotate, FSymbolRotateAsText, FSymbolRotateEx  );
        return result;
        }

        /// <summary>
        /// Follows the same pattern as fset_SizeAsText, but the text is stored only on the
        /// CreateNew target, not also on this.
        /// </summary>
        internal void fset_SymbolRotateAsText (string a)
        {

            DRAROVEL_ParamsMarker obj = this;
            DRAROVEL_ParamsMarker obj1 ;
            double rotate = obj.SymbolRotate ;
            try
            {
                // A binding produced by parsing is stored in this instance's FSymbolRotateEx, and
                // in that case the numeric angle is left unchanged.
                __Global.ParseParamAngle(  this, a, ref rotate, ref FSymbolRotateEx ) ;
                if ( FSymbolRotateEx == null )
                    obj.SymbolRotate = rotate ;

                obj1 = CreateNew() as DRAROVEL_ParamsMarker ;
                if ( obj1.FSymbolRotateAsText != a )
                {
                    obj1.FSymbolRotateAsText = a ;
                    obj1.Touch() ;
                }
            }
            catch(Exception)
            {
                DRAROVEL_Logger.AsWarning( "Bad Marker.SymbolRotate", @"""" + a + @"""" ) ;
            }
        }
#endregion
        // Setters that __Global.cVC hands the bitmaps read from a configuration to.
        internal void readBitmapEvent( DRAROVEL_Bitmap _bitmap )
        {
            Bitmap = _bitmap ;
        }

        internal void readOutlineBitmapEvent( DRAROVEL_Bitmap _bitmap )
        {
            OutlineBitmap = _bitmap ;
        }

        /// <summary>
        /// Setters write to the object returned here, not always to this. When owner and its FShape
        /// are both set, the first call creates a copy, stores it in the section's oMarker and parents
        /// it to the section. Later calls reuse that copy. Getters read from this, so a write made
        /// through this method can differ from what the getters then return.
        /// </summary>
        internal override DRAROVEL_ParamsVector CreateNew(){
            DRAROVEL_ParamsMarker self = this ;
            DRAROVEL_ParamsSectionVector section ;
            DRAROVEL_ParamsVector result;
            // owner must be a DRAROVEL_ParamsSectionVector; any other non-null owner makes the
            // cast give null, and reading FShape then throws.
            if ( ( owner != null ) &&
                 ( ( owner as DRAROVEL_ParamsSectionVector ).FShape != null )
               )
            {
                // The copy is stored in the section returned by getLocalParams, not necessarily in
                // owner itself.
                section = ( owner as DRAROVEL_ParamsSectionVector ).getLocalParams();
                if ( section.oMarker == null )
                {
                    // The copy is made only once per section. Later edits keep going to the same
                    // oMarker until something clears it.
                    section.oMarker = self.CreateCopy() as DRAROVEL_ParamsMarker ;
                    section.oMarker.Parent = section;
                }
                result = section.oMarker ;
            }
            else
                result = this;
            return result;
        }
        /// <summary>
        /// Copies values directly into fields, with no CreateNew redirect and no Touch. Assign
        /// picks the target first and then calls this on it.
        /// </summary>
        internal override void AssignInternal ( TPersistent _source )
        {
            TPersistent Obj = null ;
            // A null source is replaced by a freshly constructed marker, so assigning null resets
            // these fields to the constructor defaults.
            if (_source == null)
                Obj = new DRAROVEL_ParamsMarker() ;
            else
                Obj = _source ;
            try
            {
                if ( Obj is DRAROVEL_ParamsMarker )
                {
                    FStyle = ( Obj as DRAROVEL_ParamsMarker ).Style ;
                    // The source's public getters are read here, so a bound size or angle arrives
                    // already resolved, while assignEx copies the binding itself.
                    FSize = ( Obj as DRAROVEL_ParamsMarker ).Size ;
                    FSizeAsText = ( Obj as DRAROVEL_ParamsMarker ).SizeAsText ;
                    DRAROVEL_ParamsField.assignEx ( this, ref FSizeEx, ( Obj as DRAROVEL_ParamsMarker).FSizeEx ) ;
                    FSymbol = ( Obj as DRAROVEL_ParamsMarker ).Symbol ;
                    FSymbolRotate = ( Obj as DRAROVEL_ParamsMarker ).SymbolRotate ;
                    FSymbolRotateAsText = ( Obj as DRAROVEL_ParamsMarker ).SymbolRotateAsText ;
                    DRAROVEL_ParamsField.assignEx ( this, ref FSymbolRotateEx, ( Obj as DRAROVEL_ParamsMarker).FSymbolRotateEx ) ;
                }

                // The inherited feature values are copied after the marker-specific ones, from the
                // same Obj.
                base.AssignInternal ( Obj ) ;
            }
            finally
            {
                // Only the temporary marker created for a null source is freed; a caller's object
                // is never freed here.
                if (!Object.ReferenceEquals( Obj, _source ))
                {
                    object tmp = Obj ;
                    LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
                    Obj = (TPersistent) tmp ;
                }
            }

        }
        /// <summary>
        /// Both bindings are freed before base.doDestroy runs.
        /// </summary>
        protected internal override void  doDestroy (){
            object field = FSizeEx ;
            LorlaRel.RTL.__Global.FreeObject( ref field ) ;
            FSizeEx = (DRAROVEL_ParamsField) field ;
            field = FSymbolRotateEx ;
            LorlaRel.RTL.__Global.FreeObject( ref field ) ;
            FSymbolRotateEx = (DRAROVEL_ParamsField) field ;
            base.doDestroy() ;
        }
        #region public
        /// <summary>
        ///   Create an instance of DRAROVEL_ParamsMarker.
        /// </summary>
        public DRAROVEL_ParamsMarker ()
        {
            // SmartSize starts at -1; the other defaults give a red solid box of size 100 with a
            // gray solid outline of width 0 and no rotation.
            FSmartSize = -1;
            FStyle = DRAROVEL_MarkerStyle.Box ;
            FSize = 100 ;
            FSizeAsText = "" ;
            FColor = DRAROVEL_Color.Red ;
            FPattern = DRAROVEL_BrushStyle.Solid ;
            FSymbol = null ;
            FSymbolRotate = 0.0 ;
            FSymbolRotateAsText = "" ;
            FOutlineStyle = DRAROVEL_PenStyle.Solid ;
            FOutlineStyleAsText = "" ;
            FOutlineWidth = 0 ;
            FOutlineWidthAsText = "" ;
            FOutlineColor = DRAROVEL_Color.Gray ;
            FOutlineBackcolor = DRAROVEL_Color.Crazy ;
            FOutlinePattern = DRAROVEL_BrushStyle.Solid ;
            FOffsetX = 0 ;
            FOffsetXAsText = "" ;
        }

        /// <summary>
        ///   Ask object for a metaObject (for cloning purposes).
        /// </summary>
        /// <returns>
        ///   Object's metaObject.
        /// </returns>
        public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass ()
            {
                // All instances share the one MetaClass created by the static constructor.
                return DRAROVEL_ParamsMarker.MetaClass.Instance;
            }
            /// <summary>
            ///   MetaObject for DRAROVEL_ParamsMarker class.
            /// </summary>
            public class MetaClass : DRAROVEL_ParamsFeature.MetaClass
            {
                public static readonly DRAROVEL_ParamsMarker.MetaClass Instance;


                protected internal MetaClass ()
                {
                }
                static MetaClass () {
                    Instance = new DRAROVEL_ParamsMarker.MetaClass();
                }
                /// <summary>
                ///   Get class.
                /// </summary>
                public override System.Type ActualType ()
                {
                    return typeof(DRAROVEL_ParamsMarker);
                }

                /// <summary>
                ///   Creates new instance of the class.
                /// </summary>
                /// <returns>
                ///   New instance of DRAROVEL_ParamsMarker.
                /// </returns>
                public override object @new ()
                {
                    return new DRAROVEL_ParamsMarker();
                }

            }

    /// <summary>
        ///   Assign all properties from _source.
        /// </summary>
        /// <param name="_source">
        ///   source from which properties are taken
        /// </param>
        public override void Assign  ( TPersistent  _source )
        {
            DRAROVEL_ParamsMarker obj ;
            // Assign is redirected through CreateNew, so it may fill the section copy instead of
            // this instance.
            obj = CreateNew() as DRAROVEL_ParamsMarker ;
            obj.AssignInternal( _source ) ;
        }

        /// <inheritdoc/>
        /// <remarks>
        ///   Configuration file entries:<br />
        ///   Marker.Style<br/>
        ///   Marker.Size<br/>
        ///   Marker.Color<br/>
        ///   Marker.Bitmap<br/>
        ///   Marker.Pattern<br/>
        ///   Marker.Symbol<br/>
        ///   Marker.OutlineStyle<br/>
        ///   Marker.OutlineWidth<br/>
        ///   Marker.OutlineColor<br/>
        ///   Marker.OutlineBitmap<br/>
        ///   Marker.OutlinePattern<br/>
        ///   Marker.SmartSize<br/>
        ///   Marker.ShowLegend<br/>
        /// </remarks>
        public override void LoadFromConfig ( DRAROVEL_ConfigAbstract _cfg )
        {
            String p ;
            // k receives the text for the color bindings, which have no text field of their own;
            // its value is not used afterwards.
            String k = null;

            DRAROVEL_ParamsMarker obj = this ;
            DRAROVEL_Config CFG = _cfg as DRAROVEL_Config ;
            // oCfgBkp is kept only while loading, so that StyleAsText parsing can see this config. It
            // is reset to null at the end of the method.
            oCfgBkp      = _cfg as DRAROVEL_Config ;

            if ( __Global.kVx(_cfg))
            {
                // Each read uses the current value as its default, so a missing key keeps the
                // value already set.
                obj.Style = CFG.ReadMarker ( "Marker.Style", obj.Style ) ;
                obj.Size = CFG.ReadInteger  ( "Marker.Size", obj.Size ) ;
                // Size is read before its binding. readFromConfig then writes the binding and text
                // into this instance's fields, while the typed setters above go through CreateNew.
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FSizeEx, _cfg, "Marker.SizeEx", FSizeEx, ref FSizeAsText ) ;
                obj.Color = CFG.ReadColor ( "Marker.Color", obj.Color ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FColorField, _cfg, "Marker.ColorEx", FColorField, ref k ) ;
                __Global.cVC( _cfg, readBitmapEvent, "Marker.Bitmap", obj.Bitmap ) ;
                obj.Pattern = CFG.ReadPattern ( "Marker.Pattern", obj.Pattern ) ;
                obj.Symbol = CFG.ReadSymbol ( "Marker.Symbol", obj.Symbol ) ;
                obj.SymbolRotate = CFG.ReadFloat ( "Marker.SymbolRotate", obj.SymbolRotate ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FSymbolRotateEx, _cfg, "Marker.SymbolRotateEx", FSymbolRotateEx, ref FSymbolRotateAsText ) ;
                obj.OutlineStyle = CFG.ReadPen ( "Marker.OutlineStyle", obj.OutlineStyle ) ;
                obj.OutlineWidth = CFG.ReadInteger ( "Marker.OutlineWidth", obj.OutlineWidth ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FOutlineWidthField, _cfg, "Marker.OutlineWidthEx", FOutlineWidthField, ref FOutlineWidthAsText ) ;
                obj.OffsetX = CFG.ReadInteger ( "Marker.OffsetX", obj.OffsetX ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FOffsetXField, _cfg, "Marker.OffsetXEx", FOffsetXField, ref FOffsetXAsText ) ;
                obj.OffsetY = CFG.ReadInteger ( "Marker.OffsetY", obj.OffsetY ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FOffsetYField, _cfg, "Marker.OffsetYEx", FOffsetYField, ref FOffsetYAsText ) ;
                obj.OffsetPosition = CFG.ReadOffsetPosition ( "Marker.OffsetPosition", obj.OffsetPosition ) ;
                obj.OutlineColor = CFG.ReadColor ( "Marker.OutlineColor", obj.OutlineColor ) ;
                DRAROVEL_ParamsField.readFromConfig ( this, ref  FOutlineColorField, _cfg, "Marker.OutlineColorEx", FOutlineColorField, ref k ) ;
                __Global.cVC( _cfg, readOutlineBitmapEvent, "Marker.OutlineBitmap", obj.OutlineBitmap ) ;
                obj.OutlinePattern = CFG.ReadPattern ( "Marker.OutlinePattern", obj.OutlinePattern ) ;
                obj.SmartSize = CFG.ReadInteger ( "Marker.SmartSize", obj.SmartSize ) ;
                // The current binding's field name is the fallback, so a missing key keeps the existing
                // field name.
                if ( FSmartSizeField  != null )
                    p = CFG.ReadString ( "Marker.FSmartSizeField.Field", FSmartSizeField.Field ) ;
                else
                    p = CFG.ReadString ( "Marker.FSmartSizeField.Field", ""  ) ;

                // Any existing smart-size binding is freed first. A new one is created only when a
                // non-empty name was read, and it always has Scalable false and Factor 1.
                object field = FSmartSizeField ;
                LorlaRel.RTL.__Global.FreeObject( ref field ) ;
                FSmartSizeField = (DRAROVEL_ParamsField) field ;
                if (!LorlaRel.RTL.__Global.IsStringEmpty ( p  ))
                {
                    FSmartSizeField = new DRAROVEL_ParamsField( this  )  ;
                    FSmartSizeField.Field    = p ;
                    FSmartSizeField.Scalable = false ;
                    FSmartSizeField.Factor   = 1 ;
                }

                obj.ShowLegend = CFG.ReadBoolean ( "Marker.ShowLegend", obj.ShowLegend ) ;
            }if ( __Global.JVl(_cfg))
            {
                // StyleAsText parsing runs while oCfgBkp still holds this config.
                obj.StyleAsText = CFG.ReadString ( "Marker.Style", obj.StyleAsText ) ;
                obj.SizeAsText = CFG.ReadString ( "Marker.Size", obj.SizeAsText ) ;
                obj.ColorAsText = CFG.ReadString ( "Marker.Color", obj.ColorAsText ) ;
                __Global.cVC( _cfg, readBitmapEvent, "Marker.Bitmap", obj.Bitmap ) ;
                obj.PatternAsText = CFG.ReadString ( "Marker.Pattern", obj.PatternAsText ) ;
                obj.Symbol = CFG.ReadSymbol ( "Marker.Symbol", obj.Symbol ) ;
                obj.SymbolRotateAsText = CFG.ReadString ( "Marker.SymbolRotate", obj.SymbolRotateAsText ) ;
                obj.OutlineStyleAsText = CFG.ReadString ( "Marker.OutlineStyle", obj.OutlineStyleAsText ) ;
                obj.OutlineWidthAsText = CFG.ReadString ( "Marker.OutlineWidth", obj.OutlineWidthAsText ) ;
                obj.OffsetXAsText = CFG.ReadString ( "Marker.OffsetX", obj.OffsetXAsText ) ;
                obj.OffsetYAsText = CFG.ReadString ( "Marker.OffsetY", obj.OffsetYAsText ) ;
                obj.OffsetPosition = CFG.ReadOffsetPosition ( "Marker.OffsetPosition", obj.OffsetPosition ) ;
                obj.OutlineColorAsText = CFG.ReadString ( "Marker.OutlineColor", obj.OutlineColorAsText ) ;
                __Global.cVC( _cfg, readOutlineBitmapEvent, "Marker.OutlineBitmap", obj.OutlineBitmap ) ;
                obj.OutlinePatternAsText = CFG.ReadString ( "Marker.OutlinePattern", obj.OutlinePatternAsText ) ;
                obj.SmartSizeAsText = CFG.ReadString ( "Marker.SmartSize", obj.SmartSizeAsText ) ;
                obj.ShowLegend = CFG.ReadBoolean ( "Marker.ShowLegend", obj.ShowLegend ) ;
            }
            // Cleared so that later StyleAsText assignments outside loading pass null.
            oCfgBkp      = null ;
        }
        /// <inheritdoc/>
        /// <remarks>
        ///   Configuration file entries:<br />
        ///   Marker.Style<br/>
        ///   Marker.Size<br/>
        ///   Marker.Color<br/>
        ///   Marker.Bitmap<br/>
        ///   Marker.Pattern<br/>
        ///   Marker.Symbol<br/>
        ///   Marker.OutlineStyle<br/>
        ///   Marker.OutlineWidth<br/>
        ///   Marker.OutlineColor<br/>
        ///   Marker.OutlineBitmap<br/>
        ///   Marker.OutlinePattern<br/>
        ///   Marker.SmartSize<br/>
        ///   Marker.ShowLegend<br/>
        /// </remarks>
        public override void SaveToConfig ( DRAROVEL_ConfigAbstract _cfg )
        {
            DRAROVEL_ParamsMarker def ;

            DRAROVEL_ParamsMarker obj = this ;
            // When this is the root section's own Marker, a fresh default marker supplies the
            // default argument for every write. Otherwise the root's Marker does.
            if ( ( GetRoot () as DRAROVEL_ParamsSectionVector ).Marker == this )
                def  = new DRAROVEL_ParamsMarker() ;
            else
                def  = ( GetRoot () as DRAROVEL_ParamsSectionVector ).Marker;

            try
            {
                DRAROVEL_Config CFG = _cfg as DRAROVEL_Config ;
                if ( __Global.kVx(_cfg))
                {
                    CFG.WriteMarker ( "Marker.Style", obj.Style, def.Style ) ;
                    CFG.WriteInteger ( "Marker.Size", __Global.TVZ(obj.Size ), def.Size ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.SizeEx", FSizeEx ) ;
                    CFG.WriteColor ( "Marker.Color", obj.Color, def.Color ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.ColorEx", FColorField ) ;
                    CFG.WriteBitmap ( "Marker.Bitmap", obj.Bitmap, def.Bitmap ) ;
                    CFG.WritePattern ( "Marker.Pattern", obj.Pattern, def.Pattern ) ;
                    CFG.WriteSymbol ( "Marker.Symbol", obj.Symbol, def.Symbol ) ;
                    CFG.WriteFloat ( "Marker.SymbolRotate", obj.SymbolRotate, def.SymbolRotate ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.SymbolRotateEx", FSymbolRotateEx ) ;
                    CFG.WritePen ( "Marker.OutlineStyle", obj.OutlineStyle, def.OutlineStyle ) ;
                    CFG.WriteInteger ( "Marker.OutlineWidth", __Global.TVZ(obj.OutlineWidth ), def.OutlineWidth ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.OutlineWidthEx", FOutlineWidthField ) ;
                    CFG.WriteInteger ( "Marker.OffsetX", __Global.TVZ(obj.OffsetX ), def.OffsetX ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.OffsetXEx", FOffsetXField ) ;
                    CFG.WriteInteger ( "Marker.OffsetY", __Global.TVZ(obj.OffsetY ), def.OffsetY ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.OffsetYEx", FOffsetYField ) ;
                    CFG.WriteOffsetPosition ( "Marker.OffsetPosition", obj.OffsetPosition, def.OffsetPosition ) ;
                    CFG.WriteColor ( "Marker.OutlineColor", obj.OutlineColor, def.OutlineColor ) ;
                    DRAROVEL_ParamsField.writeToConfig ( _cfg, "Marker.OutlineColorEx", FOutlineColorField ) ;
                    CFG.WriteBitmap ( "Marker.OutlineBitmap", obj.OutlineBitmap, def.OutlineBitmap ) ;
                    CFG.WritePattern ( "Marker.OutlinePattern", obj.OutlinePattern, def.OutlinePattern ) ;
                    CFG.WriteInteger ( "Marker.SmartSize", __Global.TVZ(obj.SmartSize ), def.SmartSize ) ;
                    // The binding name is written only when its Scalable and Factor match what
                    // LoadFromConfig creates, so a binding with other settings is not saved under
                    // this key.
                    if ( ( FSmartSizeField != null ) &&
                         ( FSmartSizeField.Scalable == false ) &&
                         ( FSmartSizeField.Factor== 1 )
                       )
                    {
                        CFG.WriteString ( "Marker.FSmartSizeField.Field", FSmartSizeField.Field, "" ) ;
                    }

                    CFG.WriteBoolean ( "Marker.ShowLegend", obj.ShowLegend, def.ShowLegend ) ;
                }if ( __Global.JVl(_cfg))
                {
                    // The text block writes style, pattern and outline pattern with WriteStyle and
                    // the other text forms with WriteString.
                    CFG.WriteStyle ( "Marker.Style", obj.StyleAsText, def.StyleAsText ) ;
                    CFG.WriteString ( "Marker.Size", obj.SizeAsText, def.SizeAsText ) ;
                    CFG.WriteString ( "Marker.Color", obj.ColorAsText, def.ColorAsText ) ;
                    CFG.WriteStyle ( "Marker.Pattern", obj.PatternAsText, def.PatternAsText ) ;
                    CFG.WriteString ( "Marker.SymbolRotate", obj.SymbolRotateAsText, def.SymbolRotateAsText ) ;
                    CFG.WriteString ( "Marker.OutlineStyle", obj.OutlineStyleAsText, def.OutlineStyleAsText ) ;
                    CFG.WriteString ( "Marker.OutlineWidth", obj.OutlineWidthAsText, def.OutlineWidthAsText ) ;
                    CFG.WriteString ( "Marker.OffsetX", obj.OffsetXAsText, def.OffsetXAsText ) ;
                    CFG.WriteString ( "Marker.OffsetY", obj.OffsetYAsText, def.OffsetYAsText ) ;
                    CFG.WriteOffsetPosition ( "Marker.OffsetPosition", obj.OffsetPosition, def.OffsetPosition ) ;
                    CFG.WriteString ( "Marker.OutlineColor", obj.OutlineColorAsText, def.OutlineColorAsText ) ;
                    CFG.WriteStyle ( "Marker.OutlinePattern", obj.OutlinePatternAsText, def.OutlinePatternAsText ) ;
                    CFG.WriteString ( "Marker.SmartSize", obj.SmartSizeAsText, def.SmartSizeAsText ) ;
                    CFG.WriteBoolean ( "Marker.ShowLegend", obj.ShowLegend, def.ShowLegend ) ;
                }
            }
            finally
            {
                // The same test as above decides whether def was created here, so only that
                // temporary marker is freed.
                if ( ( GetRoot() as DRAROVEL_ParamsSectionVector ).Marker == this )
                {
                    object tmp = def ;
                    LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
                    def = (DRAROVEL_ParamsMarker) tmp ;
                }
            }
        }

        #endregion

        #region properties
            /// <summary>
            ///   Symbolic name of marker.
            /// </summary>
            public DRAROVEL_MarkerStyle Style
            {
                get 
                {
                    // Reads this instance's field, even if a setter has redirected writes to a
                    // section copy.
                    return FStyle ;
                }
                set 
                {
                    
                    DRAROVEL_ParamsMarker obj = this;
                obj.fset_Style ( value );
                }
            }
            /// <summary>
            ///   Symbolic name of marker with additional definitions.
            /// </summary>
            /// <remarks>
            /// <para>
            ///   SYMBOL _symbol-name_ <br />
            ///   uses a symbol stored in a sym file where symbol-name
            ///   is a symbol name without double quotes.
            /// </para>
            /// <para>
            ///   USER ptAr FONT 'fontname' COLOR 0xaarrggbb 0xoorrggbb  <br />
            ///   user defined symbol font, code is passed
            ///   as a parameter (useful as a temporary solution
            ///   until ISymbolService is available).
            /// </para>
            /// <para>
            ///   Available symbols:
            /// </para>
            /// <para>
            ///      House_1        Tree        Point_1 <br />
            ///      Disk_1         Flag        Pin_1 <br />
            ///      Star_A         Plant       Ring_1 <br />
            ///      Star_B         People      Short_Arrow <br />
            ///      Ring_2         People      Box <br />
            ///      Ring_3         Car         Point_3 <br />
            ///      Ring_4         Car         Rect_1 <br />
            ///      House_4        Car         Rect_2 <br />
            ///      House_2                    Large_Arrow <br />
            ///      Point_2        Plane_1     Point_4 <br />
            ///      Point_5        Plane_2     Point_6 <br />
            /// </para>
            /// </remarks>
            public String StyleAsText
            {
                get 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    return obj.fget_StyleAsText();
                }
                set 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_StyleAsText ( value ) ;
                }
            }
            /// <summary>
            ///   Symbol.
            /// </summary>
            public DRAROVEL_SymbolAbstract Symbol
            {
                get 
                {
                    return FSymbol ;
                }
                set 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_Symbol ( value );
                }
            }
            /// <summary>
            ///   Rotation angle of a marker in degrees.
            /// </summary>
            public double SymbolRotate
            {
                get 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    return obj.fget_SymbolRotate() ;
                }
                set 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_SymbolRotate ( value ) ;
                }
            }

            /// <summary>
            ///   If true, SymbolRotate defined as as field binding.
            /// </summary>
            public bool SymbolRotateIndirect
            {
                // Read-only. SymbolRotateAsText is the only shown way to make it true, because it
                // is the only shown code that can create a rotation binding.
                get { DRAROVEL_ParamsMarker obj = this;    return obj.fget_SymbolRotateIndirect() ;}
            }

            /// <summary>
            ///   Rotation angle of a marker in degrees.
            /// </summary>
            public String SymbolRotateAsText
            {
                get
                {
                    DRAROVEL_ParamsMarker obj = this;
                    return obj.fget_SymbolRotateAsText();
                }
                set
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_SymbolRotateAsText ( value ) ;
                }
            }
            /// <summary>
            ///   Width of a marker in pixels.  0 - auto.
            /// </summary>
            public int Size
            {
                get 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    // The fixed FSize is resolved through the size binding of this instance, if
                    // one is set.
                    return obj.fget_Size() ;
                }
                set 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_Size ( value ) ;
                }
            }
            /// <summary>
            ///   Width of a marker in pixels.
            /// </summary>
            public String SizeAsText
            {
                get 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    return obj.fget_SizeAsText () ;
                }
                set 
                {
                    DRAROVEL_ParamsMarker obj = this;
                    obj.fset_SizeAsText ( value ) ;
                }
            }
            #endregion

    }
}
