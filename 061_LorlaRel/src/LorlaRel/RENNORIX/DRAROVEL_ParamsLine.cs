/*
 * Keeps the parameters for drawing line features: pen style, width, color, pattern, a repeated
 * symbol with gap and rotation, outline, offsets and smart size, most held as a plain value plus a
 * text form and an optional field binding. Each private setter asks CreateNew for its target,
 * which is this instance or a lazily made copy in the owning section's local parameters, writes
 * only on change and calls Touch. Getters resolve values on this instance against Shape and the
 * binding through __Global helpers. LoadFromConfig and SaveToConfig move the same keys in a typed
 * and a text branch.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using Internal;
namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Parameters for drawing line features.
    /// </summary>
    public class DRAROVEL_ParamsLine : DRAROVEL_ParamsFeature
    {
        /// <summary>
        /// Plain pen style; linestyleString keeps the text form last assigned, and linestyleEx is
        /// the attribute binding that __getStyle hands to GetFieldPen together with this value.
        /// </summary>
        internal DRAROVEL_PenStyle linestyle;
        internal string linestyleString;
        internal DRAROVEL_ParamsField linestyleEx;
        /// <summary>
        /// Point symbol drawn along the line; it has no text string or binding of its own and the
        /// Symbol getter returns it as stored.
        /// </summary>
        internal DRAROVEL_SymbolAbstract symbol;
        /// <summary>
        /// Width follows the same value, text and binding pattern as the style, resolved by
        /// GetFieldSize in __getWidth.
        /// </summary>
        internal int width;
        internal string widthString;
        internal DRAROVEL_ParamsField widthEx;
        /// <summary>
        /// The symbol gap has only a value and a text form; __getSymbolGapAsText passes null where
        /// the other text getters pass their binding.
        /// </summary>
        internal int symbolgap;
        internal string symbolgapString;
        /// <summary>
        /// Rotation angle with its text form and binding, resolved by GetFieldAngle in
        /// __getSymbolRotate.
        /// </summary>
        internal double symbolrotate;
        internal string symbolrotateString;
        internal DRAROVEL_ParamsField symbolrotateEx;

        /// <summary>
        /// FreeObject takes a ref to object, and a ref argument must match its parameter type
        /// exactly, so the typed reference is moved through an object local and whatever FreeObject
        /// leaves there is cast back into the caller's field.
        /// </summary>
        private static void freeObject<T>( ref T _obj ) where T : class
        {
            object tmp = _obj;
            LorlaRel.RTL.__Global.FreeObject( ref tmp );
            _obj = ( T ) tmp;
        }

        private void setStyle( DRAROVEL_PenStyle _value )
        {
            // The cast holds because CreateNew returns either this instance or the section's
            // oLine, both of this type.
            var obj = ( DRAROVEL_ParamsLine ) CreateNew();
            // An equal value returns before any change, so assigning the same style again neither
            // frees the binding nor calls Touch.
            if ( obj.linestyle == _value )
               return;
            // A plain style replaces any attribute binding and clears the stored text, so the new
            // constant is what remains; __setStyleAsText relies on this and skips the Style setter
            // when its parse produced a binding.
            obj.linestyle = _value; freeObject( ref obj.linestyleEx );
            obj.linestyleString = ""; obj.Touch();
        }

        /// <summary>
        /// Reads this instance, not the CreateNew target: the stored pen, its binding and the
        /// current Shape go to GetFieldPen, whose result is the style to draw with.
        /// </summary>
        internal DRAROVEL_PenStyle __getStyle()
        {
          var prms = this;
          return __Global.GetFieldPen(
                   Shape, prms.linestyle, prms.linestyleEx
                 );
        }

        /// <summary>
        /// The write goes to the object returned by CreateNew, which may be a value-section copy rather
        /// than this instance.
        /// </summary>
        private void setSymbol( DRAROVEL_SymbolAbstract _value )
        {
            var obj = ( DRAROVEL_ParamsLine ) CreateNew();
            if ( obj.symbol == _value )
               return;
            // Only linestyleString is cleared, because __getStyleAsText passes Symbol into the
            // style text; no binding is freed since the symbol has none.
            obj.symbol = _value;
            obj.linestyleString = ""; obj.Touch();
        }

        private void setSymbolGap( int _value )
        {
            var obj = ( DRAROVEL_ParamsLine ) CreateNew();
            if ( obj.symbolgap == _value )
               return;
            // The gap has no binding, so only its text is cleared; the value is stored as given,
            // negative numbers included.
            obj.symbolgap = _value;
            obj.symbolgapString = ""; obj.Touch();
        }

        private void setSymbolRotate( double _value )
        {
            var obj = ( DRAROVEL_ParamsLine ) CreateNew();
            if ( obj.symbolrotate == _value )
               return;
            // Same rule as setStyle: the constant replaces any angle binding and the stored text
            // is cleared.
            obj.symbolrotate = _value; freeObject( ref obj.symbolrotateEx );
            obj.symbolrotateString = ""; obj.Touch();
        }

        /// <summary>
        /// Because symbolrotateEx and Shape go to GetFieldAngle as well, the returned angle can
        /// differ from the stored symbolrotate when a binding is set.
        /// </summary>
        internal double __getSymbolRotate()
        {
          var prms = this;
          return __Global.GetFieldAngle(
                  Shape, prms.symbolrotate, prms.symbolrotateEx
                 );
        }

        /// <summary>
        /// The text is built from the current Symbol, the stored linestyleString, the resolved
        /// Style and the binding, so the symbol is part of what StyleAsText returns.
        /// </summary>
        internal string __getStyleAsText()
        {
           var prms = this;
           return __Global.YV4( Symbol,
                    linestyleString, Style, linestyleEx
                  );
        }

        internal void __setStyleAsText( string _value )
        {
          var prms = this;

          // The current symbol and style seed locals that YV9 may overwrite through ref; the parse
          // also receives oCfgBkp, which holds the configuration only while LoadFromConfig runs
          // and is null otherwise.
          var sym = Symbol;
          var sty = Style;
          try
          {
             __Global.YV9(
               oCfgBkp,
               this, _value,
               ref sym, ref sty, ref linestyleEx, true
             );
             // Symbol is assigned before the text is stored, since setSymbol clears
             // linestyleString.
             prms.Symbol = sym;
             // The Style setter would free linestyleEx through setStyle, so the parsed style is
             // applied only when the parse left no binding; with a binding, __getStyle resolves
             // the style from it.
             if ( linestyleEx == null )
                prms.Style  = sty;
             // The text is stored last because both setters above clear linestyleString, and
             // storing it first would lose it. It goes to the CreateNew target, and Touch runs
             // only when the text differs from what that target holds.
             var obj = ( DRAROVEL_ParamsLine ) CreateNew();
             if ( obj.linestyleString != _value )
             {
                 obj.linestyleString = _value ; obj.Touch();
             }
          }
          catch( Exception )
          {
              // Any exception from the parse or the setters is logged as a warning with the input
              // in quotes and not rethrown; the text is then not recorded, while assignments made
              // before the throw stay in place.
              DRAROVEL_Logger.AsWarning( "Bad Line.Style", "\"" + _value  + "\"" );
          }
        }

        private void setWidth( int _value )
        {
            var obj = ( DRAROVEL_ParamsLine ) CreateNew();
            if ( obj.width == _value )
               return;
            obj.width = _value; freeObject( ref obj.widthEx );
            obj.widthString = ""; obj.Touch();
        }

        internal int __getWidth()
        {
          var prms = this;
          return __Global.GetFieldSize(
                   Shape, prms.width, prms.widthEx
                 );
        }

        internal string __getWidthAsText()
        {
           var prms = this;
           return __Global.ConstructParamSize(
                    widthString, prms.Width, widthEx
                  );
        }

        internal void __setWidthAsText( string _value )
        {
          var prms = this;

          // val is seeded with the resolved width and passed by ref to ParseParamSize, which can
          // also fill widthEx.
          int val = prms.Width;
          try
          {
               __Global.ParseParamSize(
                 this, _value, ref val, ref widthEx
               );
               // setWidth frees widthEx, so the parsed number is applied only when no binding came
               // back from the parse.
               if ( widthEx == null )
                  prms.Width = val;
             // Stored after the Width assignment because setWidth clears widthString.
             var obj = ( DRAROVEL_ParamsLine ) CreateNew();
             if ( obj.widthString != _value )
             {
                 obj.widthString = _value ; obj.Touch();
             }
          }
          catch( Exception )
          {
              // Bad width text is logged and the previous width and text are kept unless the parse
              // already changed them.
              DRAROVEL_Logger.AsWarning( "Bad Line.Width", "\"" + _value  + "\"" );
          }
        }

        internal string __getSymbolGapAsText()
        {
           var prms = this;
           // Null stands for the binding, since the gap cannot be tied to a field.
           return __Global.ConstructParamSize(
                    symbolgapString, symbolgap, null
                  );
        }

        internal void __setSymbolGapAsText( string _value )
        {
          var prms = this;

          int val = prms.SymbolGap;
          try
          {
               // ParseParamSizeOnly gets no binding argument, so on success SymbolGap is always
               // assigned from val.
               __Global.ParseParamSizeOnly(
                 this, _value, ref val
               );
               prms.SymbolGap = val;
             // Stored after the SymbolGap assignment because setSymbolGap clears symbolgapString.
             var obj = ( DRAROVEL_ParamsLine ) CreateNew();
             if ( obj.symbolgapString != _value )
             {
                 obj.symbolgapString = _value ; obj.Touch();
             }
          }
          catch( Exception )
          {
              DRAROVEL_Logger.AsWarning( "Bad Line.SymbolGap", "\"" + _value  + "\"" );
          }
        }

        internal string __getSymbolRotateAsText()
        {
           var prms = this;
           // Unlike ConstructParamSize, the resolved angle comes first here, followed by the text
           // and the binding.
           return __Global.ConstructParamAngle( prms.SymbolRotate,
                                                symbolrotateString,
                                                symbolrotateEx
                                               );
        }

        internal void __setSymbolRotateAsText( string _value )
        {
          var prms = this;

          // val is seeded with the resolved rotation and passed by ref to ParseParamAngle, which
          // can also fill symbolrotateEx.
          double val = prms.SymbolRotate;
          try
          {
               __Global.ParseParamAngle(
                 this, _value, ref val, ref symbolrotateEx
               );
               // setSymbolRotate frees symbolrotateEx, so the parsed angle is applied only when no
               // binding came back.
               if ( symbolrotateEx == null )
                  prms.SymbolRotate = val;
             // Stored after the SymbolRotate assignment because setSymbolRotate clears
             // symbolrotateString.
             var obj = ( DRAROVEL_ParamsLine ) CreateNew();
             if ( obj.symbolrotateString != _value )
             {
                 obj.symbolrotateString = _value ; obj.Touch();
             }
          }
          catch( Exception )
          {
              DRAROVEL_Logger.AsWarning( "Bad Line.SymbolRotate", "\"" + _value  + "\"" );
          }
        }

        /// <summary>
        /// Picks the object setters write into. With no owner, or an owner section without FShape,
        /// it is this instance; otherwise the section's local parameters get, on first use, a copy
        /// of this line made by CreateCopy, and every later call returns that same copy. Example:
        /// two setters called in a row both land in one oLine copy, and this instance's own values
        /// stay as they were, which getters on this instance keep reading.
        /// </summary>
        internal override DRAROVEL_ParamsVector CreateNew()
        {
          var prms = this;

          DRAROVEL_ParamsVector result = this;

          DRAROVEL_ParamsSectionVector lb_section;
          // Any non-null owner is cast to DRAROVEL_ParamsSectionVector, so an owner of another
          // type would throw InvalidCastException here.
          if ( ( prms.owner != null ) && ( ( ( DRAROVEL_ParamsSectionVector ) prms.owner ).FShape != null ) )
          {
            lb_section = ( ( DRAROVEL_ParamsSectionVector ) prms.owner ).getLocalParams();
            if ( lb_section.oLine == null )
            {
                // The copy starts from this instance's values and is then parented to the local
                // section so it belongs there.
                lb_section.oLine = ( DRAROVEL_ParamsLine ) prms.CreateCopy();
                lb_section.oLine.Parent = lb_section;
            }
            result = lb_section.oLine ;
          }

          return result;
        }

        internal override void AssignInternal(
                         TPersistent _source
                        )
        {
            TPersistent obj;

            // A null source is replaced by a fresh default instance, so assigning null resets this
            // object to the constructor defaults; that temporary is freed in the finally block.
            if ( _source == null )
             obj = new DRAROVEL_ParamsLine();
            else
             obj = _source;

            try
            {
                // A source of another parameter type copies no line-specific fields but still
                // passes through base.AssignInternal.
                if ( obj is DRAROVEL_ParamsLine )
                {
                      // Values are copied through the source's public getters, so Style, Width and
                      // SymbolRotate arrive as resolved against the source's Shape and bindings,
                      // and the text fields as its text getters build them; the bindings
                      // themselves are copied by assignEx.
                      linestyle = ( ( DRAROVEL_ParamsLine ) obj ).Style;
                      linestyleString = ( ( DRAROVEL_ParamsLine ) obj ).StyleAsText;
                      DRAROVEL_ParamsField.assignEx( this, ref linestyleEx, ( ( DRAROVEL_ParamsLine ) obj ).linestyleEx );
                      width = ( ( DRAROVEL_ParamsLine ) obj ).Width;
                      widthString = ( ( DRAROVEL_ParamsLine ) obj ).WidthAsText;
                      DRAROVEL_ParamsField.assignEx( this, ref widthEx, ( ( DRAROVEL_ParamsLine ) obj ).widthEx );
                      symbol = ( ( DRAROVEL_ParamsLine ) obj ).Symbol;
                      symbolgap = ( ( DRAROVEL_ParamsLine ) obj ).SymbolGap;
                      symbolgapString = ( ( DRAROVEL_ParamsLine ) obj ).SymbolGapAsText;
                      symbolrotate = ( ( DRAROVEL_ParamsLine ) obj ).SymbolRotate;
                      symbolrotateString = ( ( DRAROVEL_ParamsLine ) obj ).SymbolRotateAsText;
                      DRAROVEL_ParamsField.assignEx( this, ref symbolrotateEx, ( ( DRAROVEL_ParamsLine ) obj ).symbolrotateEx );
                }
                // Fields not handled above, such as color, pattern, outline and offsets, are left
                // to the base class, which runs for any source type.
                base.AssignInternal( obj );
            }
            finally
            {
                // Only the temporary default made for a null source is freed; a caller's source is
                // left alone.
                if ( obj != _source )
                    freeObject( ref obj );
            }
        }

        /// <summary>
        /// Releases the style, color, width, rotation, outline style and outline color bindings
        /// held by this object, then lets the base class finish its teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
            freeObject( ref linestyleEx );
            freeObject( ref FColorField );
            freeObject( ref widthEx );
            freeObject( ref symbolrotateEx );
            freeObject( ref FOutlineStyleField );
            freeObject( ref FOutlineColorField );

            base.doDestroy();
        }

        // Place of this instance in a list; -1 until it is placed there.
        internal int internalIndex ;

        // Setters that __Global.cVC hands the bitmaps read from a configuration to.
        internal void loadBitmap( DRAROVEL_Bitmap _bitmap )
        {
            Bitmap = _bitmap ;
        }

        internal void loadOBitmap( DRAROVEL_Bitmap _bitmap )
        {
            OutlineBitmap = _bitmap ;
        }

        /// <summary>
        /// Defaults: a solid black line one pixel wide, no symbol, zero gap and rotation, a solid
        /// gray outline of width zero, zero offsets with DownRight placement, and empty text forms.
        /// </summary>
        public DRAROVEL_ParamsLine()
        {
            linestyle            = DRAROVEL_PenStyle.Solid       ;
            linestyleString      = ""                        ;
            FColor               = DRAROVEL_Color.Black          ;
            width                = 1                         ;
            widthString          = ""                        ;
            FPattern             = DRAROVEL_BrushStyle.Solid     ;
            symbol               = null                      ;
            symbolgap            = 0                         ;
            symbolrotate         = 0d                        ;
            symbolrotateString   = ""                        ;
            FOutlineStyle        = DRAROVEL_PenStyle.Solid       ;
            FOutlineStyleAsText   = ""                        ;
            FOutlineWidth        = 0                         ;
            FOutlineWidthAsText   = ""                        ;
            FOutlineColor        = DRAROVEL_Color.Gray           ;
            FOutlineBackcolor    = DRAROVEL_Color.Crazy          ;
            FOutlinePattern      = DRAROVEL_BrushStyle.Solid     ;
            FOffsetX             = 0                         ;
            FOffsetXAsText        = ""                        ;
            FOffsetY             = 0                         ;
            FOffsetYAsText        = ""                        ;
            FOffsetPosition      = DRAROVEL_OffsetPosition.DownRight;
            internalIndex        = -1                        ;
        }

        /// <inheritdoc/>
        public override void Assign(
                                      TPersistent _source
                                    )
        {
            // Assign goes through CreateNew so that copying into a section with a value section updates
            // that section's copy, not the shared instance.
            var obj = CreateNew();
            // AssignInternal runs on the CreateNew target, so its override does the copy there and
            // a null source resets that target.
            obj.AssignInternal( _source );
        }

        /// <inheritdoc/>
        public override void LoadFromConfig(
                                             DRAROVEL_ConfigAbstract _cfg
                                           )
        {
          var prms = this;
          // fld receives the text of the color bindings, which this class does not keep, so one
          // scratch variable serves both.
          string fld = null;

          var cfg = _cfg as DRAROVEL_Config;
          // oCfgBkp is visible to __setStyleAsText during loading and is reset to null at
          // the end.
          oCfgBkp = _cfg as DRAROVEL_Config;
          // Typed branch: every value is read with its current value passed as the default
          // argument, then its binding under the matching Ex key.
          if ( __Global.kVx( _cfg ) )
          {
              prms.Style                 =
                        cfg.ReadPen     ( "Line.Style",
                                           prms.Style              );
              // Each binding is read after its plain value, because the plain setters free the
              // binding; reading it first would let the following setter discard it.
              DRAROVEL_ParamsField.readFromConfig( this, ref linestyleEx, _cfg, "Line.StyleEx", linestyleEx, ref linestyleString );
              prms.Width                 =
                        cfg.ReadInteger ( "Line.Width",
                                           prms.Width              );
              DRAROVEL_ParamsField.readFromConfig( this, ref widthEx, _cfg, "Line.WidthEx", widthEx, ref widthString );
              prms.Color                 =
                        cfg.ReadColor   ( "Line.Color",
                                           prms.Color              );
              DRAROVEL_ParamsField.readFromConfig( this, ref FColorField, _cfg, "Line.ColorEx", FColorField, ref fld );
              // cVC receives loadBitmap as the callback that sets Bitmap, together with the
              // current Bitmap.
              __Global.cVC ( cfg,
                                            loadBitmap,
                                            "Line.Bitmap",
                                            prms.Bitmap
                                           );
              prms.Pattern               =
                        cfg.ReadPattern  ( "Line.Pattern",
                                           prms.Pattern            );
              prms.Symbol                =
                        cfg.ReadSymbol  ( "Line.Symbol",
                                           prms.Symbol             );
              prms.SymbolGap             =
                        cfg.ReadInteger ( "Line.SymbolGap",
                                           prms.SymbolGap          );
              prms.SymbolRotate          =
                        cfg.ReadFloat   ( "Line.SymbolRotate",
                                           prms.SymbolRotate       );
              DRAROVEL_ParamsField.readFromConfig( this, ref symbolrotateEx, _cfg, "Line.SymbolRotateEx", symbolrotateEx, ref symbolrotateString );
              prms.OutlineStyle          =
                        cfg.ReadPen     ( "Line.OutlineStyle",
                                           prms.OutlineStyle       );
              DRAROVEL_ParamsField.readFromConfig( this, ref FOutlineStyleField, _cfg, "Line.OutlineStyleEx", FOutlineStyleField, ref FOutlineStyleAsText );
              prms.OutlineWidth          =
                        cfg.ReadInteger ( "Line.OutlineWidth",
                                           prms.OutlineWidth       );
              DRAROVEL_ParamsField.readFromConfig( this, ref FOutlineWidthField, _cfg, "Line.OutlineWidthEx", FOutlineWidthField, ref FOutlineWidthAsText );
              prms.OutlineColor          =
                        cfg.ReadColor   ( "Line.OutlineColor",
                                           prms.OutlineColor       );
              DRAROVEL_ParamsField.readFromConfig( this, ref FOutlineColorField, _cfg, "Line.OutlineColorEx", FOutlineColorField, ref fld );
              __Global.cVC ( cfg,
                                            loadOBitmap,
                                            "Line.OutlineBitmap",
                                             OutlineBitmap
                                           );
              // OutlineBitmap is read a second time with ReadBitmap, and this assignment replaces
              // whatever loadOBitmap set just before.
              prms.OutlineBitmap =
                        cfg.ReadBitmap  ( "Line.OutlineBitmap",
                                           prms.OutlineBitmap      );
              prms.OutlinePattern        =
                        cfg.ReadPattern  ( "Line.OutlinePattern",
                                           prms.OutlinePattern     );
              prms.SmartSize             =
                        cfg.ReadInteger  ( "Line.SmartSize",
                                           prms.SmartSize          );
              // The smart size field name defaults to the existing binding's name, or to an empty
              // string when there is none.
              string ssfld;

              if ( FSmartSizeField != null )
               ssfld =
                        cfg.ReadString   ( "Line.FSmartSizeField.Field",
                                           FSmartSizeField.Field
                                          );
              else
                  ssfld =
                        cfg.ReadString   ( "Line.FSmartSizeField.Field",
                                           ""
                                          );

              // The old binding is always freed and rebuilt only when a field name is present. An
              // empty name leaves FSmartSizeField null.
              freeObject( ref FSmartSizeField );

              if ( !LorlaRel.RTL.__Global.IsStringEmpty( ssfld ) )
              {
                // The rebuilt binding is non-scalable with factor 1, the exact shape SaveToConfig
                // checks before writing the name back.
                FSmartSizeField = new DRAROVEL_ParamsField( this );
                FSmartSizeField.Field = ssfld;
                FSmartSizeField.Scalable = false;
                FSmartSizeField.Factor = 1;
              }
              prms.ShowLegend            =
                        cfg.ReadBoolean  ( "Line.ShowLegend",
                                           prms.ShowLegend         );
              prms.OffsetX               =
                        cfg.ReadInteger ( "Line.OffsetX",
                                           prms.OffsetX            );
              DRAROVEL_ParamsField.readFromConfig( this, ref FOffsetXField, _cfg, "Line.OffsetXEx", FOffsetXField, ref FOffsetXAsText );
              prms.OffsetY               =
                        cfg.ReadInteger ( "Line.OffsetY",
                                           prms.OffsetY            );
              DRAROVEL_ParamsField.readFromConfig( this, ref FOffsetYField, _cfg, "Line.OffsetYEx", FOffsetYField, ref FOffsetYAsText );
              prms.OffsetPosition        =
                        cfg.ReadOffsetPosition( "Line.OffsetPosition",
                                           prms.OffsetPosition          );
          }

          // Text branch, tested apart from the typed one, so both can run for one configuration;
          // StyleAsText, WidthAsText, SymbolGapAsText and SymbolRotateAsText go through this
          // class's parsing setters, which log bad text as a warning instead of throwing.
          if ( __Global.JVl(_cfg) )
          {
              prms.StyleAsText               = cfg.ReadString   ( "Line.Style"             ,
                                       prms.StyleAsText             );
              prms.WidthAsText               = cfg.ReadString   ( "Line.Width"             ,
                                       prms.WidthAsText             );
              prms.ColorAsText               = cfg.ReadString   ( "Line.Color"             ,
                                       prms.ColorAsText             );
              __Global.cVC ( cfg,
                                            loadBitmap,
                                            "Line.Bitmap",
                                             prms.Bitmap
                                           );
              prms.PatternAsText             = cfg.ReadString   ( "Line.Pattern"           ,
                                       prms.PatternAsText           );
              // Symbol has no text form and is read with ReadSymbol in both branches.
              prms.Symbol                    = cfg.ReadSymbol   ( "Line.Symbol"            ,
                                       prms.Symbol                  );
              prms.SymbolGapAsText        = cfg.ReadString   ( "Line.SymbolGap"        ,
                                       prms.SymbolGapAsText      );
              prms.SymbolRotateAsText     = cfg.ReadString   ( "Line.SymbolRotate"     ,
                                       prms.SymbolRotateAsText   );
              prms.OutlineStyleAsText        = cfg.ReadString   ( "Line.OutlineStyle"      ,
                                       prms.OutlineStyleAsText      );
              prms.OutlineWidthAsText        = cfg.ReadString   ( "Line.OutlineWidth"      ,
                                       prms.OutlineWidthAsText      );
              prms.OutlineColorAsText        = cfg.ReadString   ( "Line.OutlineColor"      ,
                                       prms.OutlineColorAsText      );
              prms.OffsetXAsText             = cfg.ReadString     ( "Line.OffsetX"          ,
                                       prms.OffsetXAsText            );
              prms.OffsetYAsText             = cfg.ReadString     ( "Line.OffsetY"          ,
                                       prms.OffsetYAsText            );
              prms.OffsetPosition            = cfg.ReadOffsetPosition( "Line.OffsetPosition",
                                              prms.OffsetPosition          );
              // As in the typed branch, the outline bitmap is set through loadOBitmap and then
              // read again by ReadBitmap, which has the last word.
              __Global.cVC ( cfg,
                                            loadOBitmap,
                                            "Line.OutlineBitmap",
                                             OutlineBitmap
                                           );
              prms.OutlineBitmap             =
                        cfg.ReadBitmap  ( "Line.OutlineBitmap",
                                           prms.OutlineBitmap      );
              prms.OutlinePatternAsText      = cfg.ReadString   ( "Line.OutlinePattern"    ,
                                       prms.OutlinePatternAsText    );
              prms.SmartSizeAsText           = cfg.ReadString     ( "Line.SmartSize"        ,
                                       prms.SmartSizeAsText          );
              prms.ShowLegend                = cfg.ReadBoolean    ( "Line.ShowLegend"       ,
                                       prms.ShowLegend              );
          }

          // Reset so that StyleAsText assignments made outside loading parse without a
          // configuration.
          oCfgBkp = null;
        }

        /// <inheritdoc/>
        public override void SaveToConfig(
                                           DRAROVEL_ConfigAbstract _cfg
                                         )
        {
          var prms = this;

          DRAROVEL_ParamsLine line;
          // line is the reference set passed with each value to the Write calls: the root
          // section's own Line is compared with a fresh default instance, any other line with the
          // root's Line. GetRoot must return a DRAROVEL_ParamsSectionVector for these casts to
          // hold.
          if ( ( ( DRAROVEL_ParamsSectionVector ) prms.GetRoot() ).Line == this )
             line = new DRAROVEL_ParamsLine();
          else
             line = ( ( DRAROVEL_ParamsSectionVector ) prms.GetRoot() ).Line;
          try
          {
          var cfg = _cfg as DRAROVEL_Config;
          if ( __Global.kVx( _cfg ) )
          {
                 // Typed branch: each value goes out with its binding written right after under
                 // the matching Ex key, in the order LoadFromConfig reads them.
                 cfg.WritePen     ( "Line.Style",
                                    prms.Style,
                                    line.Style
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.StyleEx", linestyleEx );
                 cfg.WriteInteger ( "Line.Width",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.Width ),
                                    line.Width
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.WidthEx", widthEx );
                 cfg.WriteColor   ( "Line.Color",
                                    prms.Color,
                                    line.Color
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.ColorEx", FColorField );
                 cfg.WriteBitmap  ( "Line.Bitmap",
                                    prms.Bitmap,
                                    line.Bitmap
                                  );
                 cfg.WritePattern ( "Line.Pattern",
                                    prms.Pattern,
                                    line.Pattern
                                  );
                 cfg.WriteSymbol  ( "Line.Symbol",
                                    prms.Symbol,
                                    line.Symbol
                                  );
                 cfg.WriteInteger ( "Line.SymbolGap",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.SymbolGap ),
                                    line.SymbolGap
                                  );
                 cfg.WriteFloat   ( "Line.SymbolRotate",
                                    prms.SymbolRotate,
                                    line.SymbolRotate
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.SymbolRotateEx", symbolrotateEx );
                 cfg.WritePen     ( "Line.OutlineStyle",
                                    prms.OutlineStyle,
                                    line.OutlineStyle
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.OutlineStyleEx", FOutlineStyleField );
                 cfg.WriteInteger ( "Line.OutlineWidth",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.OutlineWidth ),
                                    line.OutlineWidth
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.OutlineWidthEx", FOutlineWidthField );
                 cfg.WriteInteger ( "Line.OffsetX",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.OffsetX ),
                                    line.OffsetX
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.OffsetXEx", FOffsetXField );
                 cfg.WriteInteger ( "Line.OffsetY",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.OffsetY ),
                                    line.OffsetY
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.OffsetYEx", FOffsetYField );
                 cfg.WriteOffsetPosition ( "Line.OffsetPosition",
                                            prms.OffsetPosition,
                                            line.OffsetPosition
                                        );
                 cfg.WriteColor   ( "Line.OutlineColor",
                                    prms.OutlineColor,
                                    line.OutlineColor
                                  );
                 DRAROVEL_ParamsField.writeToConfig( _cfg, "Line.OutlineColorEx", FOutlineColorField );
                 cfg.WriteBitmap  ( "Line.OutlineBitmap",
                                    prms.OutlineBitmap,
                                    line.OutlineBitmap
                                  );
                 cfg.WritePattern ( "Line.OutlinePattern",
                                    prms.OutlinePattern,
                                    line.OutlinePattern
                                  );
                 cfg.WriteInteger ( "Line.SmartSize",
                                    LorlaRel.RTL.__Global.VarToInt32( prms.SmartSize ),
                                    line.SmartSize
                                  );
                 // The binding name is written only in the form LoadFromConfig rebuilds it, not
                 // scalable with factor 1; a smart size binding of any other form is not saved
                 // under this key, and the empty string is the reference value.
                 if ( ( FSmartSizeField != null ) && ( !FSmartSizeField.Scalable ) &&
                    ( FSmartSizeField.Factor == 1 )
                    )
                 cfg.WriteString  ( "Line.FSmartSizeField.Field",
                                    FSmartSizeField.Field,
                                    ""
                                   );
                 cfg.WriteBoolean ( "Line.ShowLegend",
                                    prms.ShowLegend,
                                    line.ShowLegend
                                  );
          }

          // Text branch: style and pattern texts go through WriteStyle, the others through
          // WriteString, each against the reference line's text.
          if ( __Global.JVl(_cfg) )
          {
                 cfg.WriteStyle    ( "Line.Style"               ,
                                  prms.StyleAsText            ,
                                  line.StyleAsText            );
                 cfg.WriteString       ( "Line.Width"               ,
                                  prms.WidthAsText            ,
                                  line.WidthAsText            );
                 cfg.WriteString       ( "Line.Color"               ,
                                  prms.ColorAsText            ,
                                  line.ColorAsText            );
                 cfg.WriteStyle    ( "Line.Pattern"             ,
                                  prms.PatternAsText          ,
                                  line.PatternAsText          );
                 cfg.WriteString   ( "Line.SymbolGap"        ,
                                  prms.SymbolGapAsText      ,
                                  line.SymbolGapAsText      );
                 cfg.WriteString   ( "Line.SymbolRotate"     ,
                                  prms.SymbolRotateAsText   ,
                                  line.SymbolRotateAsText   );
                 cfg.WriteString   ( "Line.OutlineStyle"      ,
                                  prms.OutlineStyleAsText    ,
                                  line.OutlineStyleAsText    );
                 cfg.WriteString   ( "Line.OutlineWidth"      ,
                                  prms.OutlineWidthAsText    ,
                                  line.OutlineWidthAsText    );
                 cfg.WriteString   ( "Line.OffsetX"           ,
                                  prms.OffsetXAsText          ,
                                  line.OffsetXAsText          );
                 cfg.WriteString   ( "Line.OffsetY"           ,
                                  prms.OffsetYAsText          ,
                                  line.OffsetYAsText          );
                 cfg.WriteOffsetPosition( "Line.OffsetPosition",
                                  prms.OffsetPosition          ,
                                  line.OffsetPosition);
                 cfg.WriteString   ( "Line.OutlineColor"      ,
                                  prms.OutlineColorAsText    ,
                                  line.OutlineColorAsText    );
                 cfg.WriteStyle    ( "Line.OutlinePattern"    ,
                                  prms.OutlinePatternAsText  ,
                                  line.OutlinePatternAsText  );
                 cfg.WriteString       ( "Line.SmartSize"           ,
                                  prms.SmartSizeAsText        ,
                                  line.SmartSizeAsText        );
                 cfg.WriteBoolean      ( "Line.ShowLegend"          ,
                                  prms.ShowLegend             ,
                                  line.ShowLegend             );
          }

          }
          finally
          {
          // The root's Line is compared again instead of remembering the earlier choice, so only
          // the temporary default instance is freed and the root's own Line is kept.
          if ( ( ( DRAROVEL_ParamsSectionVector ) prms.GetRoot() ).Line == this )
                freeObject( ref line );
          }
        }

        /// <inheritdoc/>
        public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared singleton, so every line parameter object reports the same meta
            // class.
            return MetaClass.Instance;
        }

        /// <summary>
        ///   Plot line style.
        /// </summary>
        /// <remarks>
        ///   Used only if <see cref="StyleAsText"/> is empty.
        /// </remarks>
        public DRAROVEL_PenStyle Style
        {
            get
            {
                // Resolved through __getStyle on this instance, while the setter may write to the
                // section copy chosen by CreateNew.
                return __getStyle() ;
            }
            set
            {
                setStyle( value ) ;
            }
        }

        /// <summary>
        ///   Plot line style (string format).
        /// </summary>
        /// <remarks>
        /// <para>
        ///   If defined can contain predefined value
        ///   (see: <see cref="DRAROVEL_PenStyle"/>) or linked to
        ///   attribute information.<br />Default: ''
        /// </para>
        /// <para>
        ///   For example "$(PENSTYLE)" stands for pen style
        ///   taken from field named "PENSTYLE", providing field content
        ///   contains integers. If field tagged "THEMATIC:SMARTSIZE" contains
        ///   interval separated by ',', "$(VALUE1,PENSTYLE,VALUE4);"
        ///   stands for pen style of:
        ///   - solid if "VALUE" < VALUE1
        ///   - PENSTYLE content if VALUE1 <= "VALUE" < VALUE4
        ///   - dash if "VALUE" >= VALUE4
        /// </para>
        /// </remarks>
        public string StyleAsText
        {
            get
            {
                // The returned text includes the symbol part, since __getStyleAsText passes Symbol
                // in.
                return __getStyleAsText();
            }
            set
            {
                __setStyleAsText( value ) ;
            }
        }

        /// <summary>
        ///   Line symbol (only for point symbols).
        /// </summary>
        public DRAROVEL_SymbolAbstract Symbol
        {
            get
            {
                // Returned as stored, without resolution against Shape, unlike Style, Width and
                // SymbolRotate.
                return symbol;
            }
            set
            {
                setSymbol( value );
            }
        }

        /// <summary>
        ///   The gap in pixels between two Symbol's. Negative value will reversed
        ///   the symbols order.
        /// </summary>
        public int SymbolGap
        {
            get
            {
                // Returned as stored; the gap has no binding to resolve.
                return symbolgap ;
            }
            set
            {
                setSymbolGap( value ) ;
            }
        }

        /// <summary>
        ///   The gap in pixels between two Symbols. Negative value will reversed
        ///   the symbols order (string format).
        /// </summary>
        /// <remarks>
        /// <para>
        ///   If defined can contain predefined value or linked to
        ///   attribute information.<br />
        ///   Default: ''
        /// </para>
        /// <para>
        ///   For example: "$(FILED_NAME)" stands for gap taken from
        ///   field named "FIELD_NAME", providing field content contains an integer.                                     <br />
        ///   If field tagged "THEMATIC:SMARTSIZE" contains interval
        ///   separated by ',', "$(VALUE1,FIELD_NAME,VALUE4)" stands for gap
        ///   of:
        ///   - 8 if "VALUE" < VALUE1
        ///   - FIELD_NAME content if VALUE1 <= "VALUE" < VALUE4
        ///   - 16 if "VALUE" >= VALUE4
        /// </para>
        /// </remarks>
        public string SymbolGapAsText
        {
            get
            {
                return __getSymbolGapAsText();
            }
            set
            {
                __setSymbolGapAsText( value ) ;
            }
        }

        /// <summary>
        ///   Symbol rotation in degrees (clockwise).
        /// </summary>
        /// <remarks>
        ///   Used only if <see cref="SymbolRotateAsText"/> is empty.
        /// </remarks>
        public double SymbolRotate
        {
            get
            {
                // Resolved through GetFieldAngle against Shape and symbolrotateEx on this
                // instance.
                return __getSymbolRotate() ;
            }
            set
            {
                setSymbolRotate( value ) ;
            }
        }

        /// <summary>
        ///   Symbol rotation in degrees (clockwise - string format).
        /// </summary>
        /// <remarks>
        /// <para>
        ///   If defined can contain predefined float value or linked to
        ///   attribute information.<br />
        /// </para>
        /// <para>For example:
        /// "$(ROTATION)" , <br/>
        /// "$(0.1;ROTATION)" then
        ///   returned content will be multiplied with given factor, <br/>
        /// "$(45;ROTATION*)" returned content will be added to given offset
        /// </para>
        /// </remarks>
        public string SymbolRotateAsText
        {
            get
            {
                return __getSymbolRotateAsText();
            }
            set
            {
                __setSymbolRotateAsText( value ) ;
            }
        }

        /// <summary>
        ///   A meta object responsible for instantiating parameters for
        ///   LIne as a generic class <see cref="DRAROVEL_ParamsAbstract"/>.
        /// </summary>
        public class MetaClass : DRAROVEL_ParamsFeature.MetaClass
        {
            /// <summary>
            ///   Singleton instance.
            /// </summary>
            public static readonly DRAROVEL_ParamsLine.MetaClass Instance
                                 ;

            /// <summary>
            /// Runs once before MetaClass is first used and creates the single Instance.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_ParamsLine.MetaClass();
            }

            /// <summary>
            ///   Only for internal use.
            /// </summary>
            protected internal MetaClass()
            {}

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_ParamsLine);
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                // Each call builds a new instance carrying the constructor defaults.
                return new DRAROVEL_ParamsLine();
            }
        }

        /// <summary>
        ///   Line width in pixels (for shapes:wire,arc,curve,rectangle).
        /// </summary>
        /// <remarks>For empty shapes this will be outline width.
        /// Used only if <see cref="WidthAsText"/> is empty.
        /// </remarks>
        public int Width
        {
            get
            {
                // Resolved through GetFieldSize against Shape and widthEx on this instance.
                return __getWidth() ;
            }
            set
            {
                setWidth( value ) ;
            }
        }

        /// <summary>
        ///   Line width in pixels (for shapes:wire,arc,curve,rectangle)
        ///   (string format).
        /// </summary>
        /// <remarks>
        /// <para>
        ///   For empty shapes this will be outline width.
        /// </para>
        /// <para>
        ///   If defined can contain predefined integer value or linked to
        ///   attribute information.<br />
        ///   For example: "$(FILED_NAME)" stands for width taken from
        ///   field named "FIELD_NAME", providing field content contains an integer.           <br />
        ///   If field tagged "THEMATIC:SMARTSIZE" contains interval
        ///   separated by ',', "$(VALUE1,FIELD_NAME,VALUE4)" stands for width
        ///   of:
        ///   - 10 if "VALUE" < VALUE1
        ///   - FIELD_NAME content if VALUE1 <= "VALUE" < VALUE4
        ///   - 20 if "VALUE" >= VALUE4
        /// </para>
        /// </remarks>
        public string WidthAsText
        {
            get
            {
                // Built by ConstructParamSize from the stored text, the resolved Width and
                // widthEx.
                return __getWidthAsText();
            }
            set
            {
                // Parsing failures are logged as warnings by __setWidthAsText rather than thrown
                // to the caller.
                __setWidthAsText( value);
            }
        }

    }//DRAROVEL_ParamsLine
}
