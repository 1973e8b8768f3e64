/*
 * Holds the settings for labels drawn around a shape: visibility, label text given as a field or a
 * fixed value, font, box size, position, rotation and shield, on top of the inherited feature
 * settings. Every setter writes to the object returned by CreateNew and calls Touch only when the
 * value actually changes. CreateNew returns either this label or a single working copy kept in the
 * owning section's local parameters. Position, rotation, font size and font colour may each carry
 * a DRAROVEL_ParamsField expression, and their getters resolve that expression against Shape. The
 * *AsText setters parse text into the numeric value and the expression, then keep the text.
 * LoadFromConfig and SaveToConfig handle two key layouts, chosen by __Global.kVx and __Global.JVl.
 */
#pragma warning disable 1591

using System;

using LorlaRel.RTL;
using GisRtl = LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Labels parameters (around a shape). Do not Free this item directly.
  /// </summary>
  public partial class DRAROVEL_ParamsLabel : DRAROVEL_ParamsFeature
  {
    /// <summary>
    /// Singleton meta class that reports and creates DRAROVEL_ParamsLabel for type-based construction.
    /// </summary>
    public class MetaClass : DRAROVEL_ParamsFeature.MetaClass
    {
      /// <summary>
      /// Shared instance that GetMetaClass returns, so every label reports the same meta class
      /// object.
      /// </summary>
      public static readonly MetaClass Instance = new MetaClass();
      protected internal MetaClass() {}

      // for Type(DRAROVEL_ParamsLabel)
      public override Type ActualType()
      {
        return typeof(DRAROVEL_ParamsLabel);
      }

      // for Type(DRAROVEL_ParamsLabel).CreateInstance
      public override Object @new()
      {
        // Creates a label that carries the constructor defaults set below.
        return new DRAROVEL_ParamsLabel();
      }
    }

    #region C#
      internal bool        fvisible           ;
      internal bool        fallocator         ;
      internal bool        fduplicates        ;
      /// <summary>
      /// ffield and fmyvalue are kept in step. Setting Field rewrites fmyvalue to the field name in
      /// braces, and setting Value clears ffield.
      /// </summary>
      internal string      ffield             ;
      internal string      fmyvalue           ;
      internal DRAROVEL_LabelAlignment falignment ;
      internal DRAROVEL_LabelPosition fposition   ;
      /// <summary>
      /// Optional position expression. When it is present, fget_Position passes it with Shape to
      /// GetFieldPosition instead of using fposition alone.
      /// </summary>
      internal DRAROVEL_ParamsField
                           fpositionex        ;
      /// <summary>
      /// Text last given to PositionAsText. fset_Position clears it so the text form is rebuilt
      /// from the number.
      /// </summary>
      internal string      fpositiontext      ;
      /// <summary>
      /// Created on first read of Font and parented to this label. doDestroy releases it.
      /// </summary>
      internal DRAROVEL_ParamsLabelFont 
                           ffont              ;
      internal string      ffontname          ;
      internal DRAROVEL_FontStyle
                           ffontstyle         ;
      /// <summary>
      /// Raw font size, in 1/20 pt according to FontSize's summary. The constructor's 160 is 8 pt.
      /// </summary>
      internal int         ffontsize          ;
      internal DRAROVEL_ParamsField
                           ffontsizeex        ;
      internal string      ffontsizetext      ;
      /// <summary>
      /// Raw font colour. fset_FontColor releases ffontcolorex whenever a new plain colour is
      /// stored.
      /// </summary>
      internal DRAROVEL_Color  ffontcolor         ;
      internal DRAROVEL_ParamsField
                           ffontcolorex       ;
      internal int         fheight            ;
      internal string      fheighttext        ;
      internal int         fwidth             ;
      internal string      fwidthtext         ;
      /// <summary>
      /// Raw angle, in degrees according to Rotate's summary. A plain Rotate assignment releases
      /// frotateex, so the two sources never compete after a direct set.
      /// </summary>
      internal double      frotate            ;
      internal string      frotatetext        ;
      internal DRAROVEL_ParamsField
                           frotateex          ;
      /// <summary>
      /// Shield symbol. AssignInternal shares this reference with the source label rather than
      /// copying it.
      /// </summary>
      internal DRAROVEL_SymbolAbstract fshield    ;
      internal int         fresolution        ;
    #endregion C#

    #region Constructors

      /// <inheritdoc cref="DRAROVEL_ParamsFeature"/>
      public DRAROVEL_ParamsLabel(
        ) : base()
      {
        // Inherited feature fields below are assigned directly. Only the font values further down
        // go through setters, and with them CreateNew and Touch.
        fresolution = -1;

        fvisible   = true;
        fallocator = true;
        fduplicates= true;

        // An empty *AsText string means no text form has been supplied, so the matching getter
        // builds its text from the number.
        FColor          = DRAROVEL_Color.Yellow      ;
        FPattern        = DRAROVEL_BrushStyle.Clear ;
        FOutlineStyle   = DRAROVEL_PenStyle.Clear;
        FOutlineStyleAsText = "";
        FOutlineWidth   = 1;
        FOutlineWidthAsText = "";
        FOutlineColor   = DRAROVEL_Color.Black;
        FOutlineBackcolor = DRAROVEL_Color.Crazy;
        FOutlinePattern = DRAROVEL_BrushStyle.Solid;
        FOffsetX        = 0 ;
        FOffsetXAsText    = "";
        FOffsetY        = 0;
        FOffsetYAsText    = "";
        FOffsetPosition = DRAROVEL_OffsetPosition.DownRight ;

        // Left null on purpose; fget_Font creates the font object lazily on first access.
        ffont           = null;
        // Font defaults go through the property setters, which route through CreateNew like any later
        // edit.
        FontName        = "Arial";
        FontStyle       = DRAROVEL_FontStyle.Regular;
        FontColor       = DRAROVEL_Color.Black;
        // 160 in 1/20 pt gives 8 pt. The text form is cleared right after, because FontSizeAsText
        // is not meant to describe this default.
        FontSize        = 160 ;
        ffontsizetext   = "";

        // Label box height and width. HeightAsText and WidthAsText have no stored text yet, so
        // their getters format these numbers.
        fheight = 2500;
        fwidth  = 2500 ;

        frotate = 0;
        frotatetext = "";

        // The default label sits up-right of the shape, with multiline text left-justified.
        DRAROVEL_LabelPosition lp = DRAROVEL_LabelPosition.UpRight;
        fposition = lp;
        falignment = DRAROVEL_LabelAlignment.LeftJustify;
      }

      /// <inheritdoc/>
      protected internal override void doDestroy()
      {
        // Each of the five sub-objects created or cloned by this class is passed to freeObject,
        // and only after that does the base class tear itself down.
        freeObject( ref ffont        ) ;
        freeObject( ref ffontcolorex ) ;
        freeObject( ref ffontsizeex  ) ;
        freeObject( ref fpositionex  ) ;
        freeObject( ref frotateex    ) ;
        base.doDestroy() ;
      }

      /// <summary>
      /// __Global.FreeObject takes an object by reference. The field is first copied into an object
      /// local, and whatever reference FreeObject leaves there is then written back cast to T. A
      /// reference that is no longer a T comes back as null.
      /// </summary>
      private static void freeObject<T>( ref T _obj ) where T : class
      {
        object o = _obj ;
        GisRtl.__Global.FreeObject( ref o ) ;
        _obj = o as T ;
      }
    #endregion  Constructors

    #region Assign
      ///<inheritdoc/>
      public override void Assign( LorlaRel.RTL.TPersistent _source )
      {
        // The assignment lands on whatever CreateNew returns, so while editing it fills the working
        // copy and leaves this instance untouched.
        var objp = CreateNew() as DRAROVEL_ParamsLabel;
        // objp is the working copy while the owner section is locked to a shape, otherwise it is
        // this label. The assignment therefore goes to the same place any setter would write.
        objp.AssignInternal( _source );
     }

      internal override void AssignInternal( LorlaRel.RTL.TPersistent _source )
      {
        // Kept only so the font assignments read the same way as the setters elsewhere; it is the
        // same object as this.
        var _this = this ;
        LorlaRel.RTL.TPersistent src ;
        // A null source resets to defaults by copying from a fresh DRAROVEL_ParamsLabel. That
        // temporary is freed in the finally block.
        if ( _source == null )
          src = new DRAROVEL_ParamsLabel() ;
        else
          src = _source ;
        // The try/finally makes sure the temporary default label created for a null source is
        // freed even if copying throws.
        try
        {
          // When the source is not a label, only the inherited feature part is copied, at the base
          // call below.
          var lbl = src as DRAROVEL_ParamsLabel ;
          if ( lbl != null )
          {
            // Values are read through the source's public getters. Position, Rotate, FontSize and
            // FontColor therefore arrive as resolved against the source's Shape, while the
            // expression objects are copied separately through assignEx.
            fvisible      = lbl.Visible ;
            fallocator    = lbl.Allocator ;
            fduplicates   = lbl.Duplicates ;
            ffield        = lbl.Field ;
            fmyvalue      = lbl.Value ;
            falignment    = lbl.Alignment ;
            fposition     = lbl.Position ;
            // assignEx receives this label as the owner of the copied expression and replaces or
            // clears fpositionex to match the source.
            DRAROVEL_ParamsField.assignEx( this, ref fpositionex, lbl.fpositionex ) ;
            fpositiontext = lbl.PositionAsText ;
            frotate       = lbl.Rotate ;
            frotatetext   = lbl.RotateAsText ;
            DRAROVEL_ParamsField.assignEx( this, ref frotateex, lbl.frotateex ) ;
            // Font values go through the property setters rather than raw fields, so they follow
            // the same CreateNew and Touch path as any other edit.
            _this.FontName  = lbl.FontName ;
            _this.FontSize  = lbl.FontSize ;
            ffontsizetext = lbl.FontSizeAsText ;
            DRAROVEL_ParamsField.assignEx( this, ref ffontsizeex, lbl.ffontsizeex ) ;
            _this.FontStyle = lbl.FontStyle ;
            _this.FontColor = lbl.FontColor ;
            DRAROVEL_ParamsField.assignEx( this, ref ffontcolorex, lbl.ffontcolorex ) ;
            fheight       = lbl.Height ;
            fheighttext   = lbl.HeightAsText ;
            fwidth        = lbl.Width ;
            fwidthtext    = lbl.WidthAsText ;
            // Shared by reference, so both labels point to the same symbol object afterwards.
            fshield       = lbl.Shield ;
          }
          // Uses src, not _source, so a null source also resets the inherited fields, using the
          // temporary default label.
          base.AssignInternal( src ) ;
        }
        finally
        {
          // Only the temporary made above is freed; a caller-supplied source is never released
          // here.
          if ( src != _source )
            freeObject( ref src ) ;
        }
      }

      internal void fset_Visible(bool a)
      {
        // Every simple setter follows this pattern: pick the write target with CreateNew, return
        // without Touch when the value is already equal, otherwise store it and Touch the target.
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fvisible == a ) return;
        _this.fvisible = a ;
        _this.Touch()     ;
      }

      internal void fset_Allocator(bool a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fallocator == a ) return;
        _this.fallocator = a ;
        _this.Touch()     ;
      }

      internal void fset_Duplicates(bool a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fduplicates == a ) return;
        _this.fduplicates = a ;
        _this.Touch()     ;
      }

      internal void fset_Field(string a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        String _val = a;
        // The name is converted by GisDeNormalizedSQLName before the comparison, so two spellings
        // that convert to the same name count as no change.
        _val = __Global.GisDeNormalizedSQLName(_val);
        if ( _this.ffield == _val ) return;
        _this.ffield = _val    ;
        // The text follows the field: field NAME gives Value "{NAME}", and an empty field gives an
        // empty Value.
        if (!LorlaRel.RTL.__Global.IsStringEmpty(_this.ffield))
          _this.fmyvalue =  "{"+_this.ffield+"}"  ;
        else
          _this.fmyvalue =  ""  ;
        _this.Touch()     ;
      }

      internal void fset_Value(string a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        // Any new Value, even an empty one, clears ffield. Setting Value to its current content
        // leaves the field untouched because of the early return.
        if ( _this.fmyvalue == a ) return;
        _this.fmyvalue = a ;
        _this.ffield = "" ;
        _this.Touch()     ;
      }

      internal void fset_Alignment(DRAROVEL_LabelAlignment a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.falignment == a ) return;
        _this.falignment = a ;
        _this.Touch()     ;
      }

      internal DRAROVEL_LabelPosition fget_Position()
      {
        var _this = this ;
        // Getters read this instance, while setters may write to the working copy, so reading the
        // original after an edit can still return the old value.
        var result = __Global.GetFieldPosition( _this.Shape, fposition, fpositionex ) ;
        return result;
      }

      internal void fset_Position(DRAROVEL_LabelPosition a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fposition == a ) return;
        _this.fposition = a ;
        // fpositionex is left in place, so an existing position expression still goes into
        // GetFieldPosition after this assignment.
        _this.fpositiontext = "" ;
        _this.Touch()     ;
      }

      internal DRAROVEL_ParamsLabelFont fget_Font()
      {
        // Lazy creation. The object is parented to this label, not to the CreateNew target.
        if (( ffont == null ))
        {
          ffont = new DRAROVEL_ParamsLabelFont();
          ffont.FParent = this;
        }
        return ffont;
      }

      internal void fset_Height(int a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fheight == a ) return;
        _this.fheight = a ;
        // Clearing the text makes HeightAsText format the new number rather than report stale
        // text. fset_Width does the same for width.
        _this.fheighttext = ""  ;
        _this.Touch()     ;
      }

      internal void fset_Width(int a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fwidth == a ) return;
        _this.fwidth = a ;
        _this.fwidthtext = ""    ;
        _this.Touch()     ;
      }

      internal double fget_Rotate()
      {
        var _this = this ;
        // GetFieldAngle combines the plain angle, the optional expression and the current Shape.
        var result = __Global.GetFieldAngle( _this.Shape, frotate, frotateex ) ;
        return result;
      }

      internal void fset_Rotate(double a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.frotate == a ) return;
        _this.frotate = a ;
        // A direct angle assignment drops the expression, so RotateIndirect becomes false
        // afterwards.
        freeObject( ref _this.frotateex ) ;
        _this.frotatetext = "" ;
        _this.Touch()     ;
      }

      internal string fget_FontName()
      {
        var result = ffontname        ;
        return result;
      }

      internal void fset_FontName(string a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.ffontname == a ) return;
        _this.ffontname = a ;
        _this.Touch()     ;
      }

      internal int fget_FontSize()
      {
        var _this = this ;
        // GetFieldSize resolves ffontsizeex against Shape, falling back on ffontsize as far as
        // that helper decides.
        var result = __Global.GetFieldSize( _this.Shape, ffontsize, ffontsizeex ) ;
        return result;
      }

      internal void fset_FontSize(int a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.ffontsize == a ) return;
        _this.ffontsize = a ;
        // Cleared so FontSizeAsText is rebuilt from the new number.
        _this.ffontsizetext = "" ;
        _this.Touch()     ;
      }

      internal DRAROVEL_FontStyle fget_FontStyle()
      {
        var result = ffontstyle        ;
        return result;
      }

      internal void fset_FontStyle(DRAROVEL_FontStyle a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.ffontstyle == a ) return;
        _this.ffontstyle = a ;
        _this.Touch()     ;
      }

      internal DRAROVEL_Color fget_FontColor()
      {
        var _this = this ;
        var result = __Global.GetFieldColor( _this.Shape, ffontcolor, ffontcolorex ) ;
        return result;
      }

      internal void fset_FontColor(DRAROVEL_Color a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.ffontcolor == a ) return;
        // Storing a plain colour discards any colour expression on the target.
        freeObject( ref _this.ffontcolorex ) ;
        _this.ffontcolor = a ;
        _this.Touch()     ;
      }

      internal string fget_PositionAsText()
      {
        var _this = this ;
        // Text form built by __Global.hVg from the resolved Position and the position expression.
        var result = __Global.hVg( _this.Position, fpositionex ) ;
        return result;
      }

      internal void fset_PositionAsText(string a )
      {
        var _this = this ;
        // Starts from the current position, so text that dVU leaves unresolved keeps the current
        // value.
        DRAROVEL_LabelPosition value = _this.Position;
        try
        {
          // dVU may replace both the parsed position and fpositionex. The Position setter then
          // clears fpositiontext, which is why the text is stored only after it.
          __Global.dVU( this, a, ref value, ref fpositionex) ;
          _this.Position = value;
          var _that = CreateNew() as DRAROVEL_ParamsLabel;
          if ( _that.fpositiontext != a )
          {
          _that.fpositiontext =  a;
          _that.Touch()     ;
          }
        }
        catch( Exception )
        {
          // Any parse or assignment failure is logged as a warning with the quoted text and is not
          // rethrown.
          DRAROVEL_Logger.AsWarning( "Bad Label.Position", "\"" + a + "\"" ) ;
        }
      }

      internal string fget_FontColorAsText()
      {
        var _this = this ;
        var result = __Global.fVF( _this.FontColor, ffontcolorex ) ;
        return result;
      }

      internal void fset_FontColorAsText(string a )
      {
        var _this = this ;
        // Seeds the parse with the current resolved colour.
        DRAROVEL_Color value = _this.FontColor ;
        try
        {
          __Global.sVv( this, a, ref value, ref ffontcolorex) ;
          // FontColor is set only when no expression resulted, because fset_FontColor would
          // release the ffontcolorex that sVv just filled.
          if (( ffontcolorex == null )) _this.FontColor = value;
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Label.Font.Color", "\"" + a + "\"" ) ;
        }
      }

      internal string fget_FontSizeAsText()
      {
        var _this = this ;
        // ConstructParamSize gets the stored text, the resolved size and the expression, and
        // produces the text form from them.
        var result = __Global.ConstructParamSize( ffontsizetext, _this.FontSize, ffontsizeex ) ;
        return result;
      }

      internal void fset_FontSizeAsText(string a )
      {
        var _this = this ;
        int value = _this.FontSize;
        try
        {
          // ParseParamSize may update both the size and ffontsizeex. The FontSize setter then
          // clears ffontsizetext, so the raw text must be written afterwards.
          __Global.ParseParamSize( this, a, ref value, ref ffontsizeex) ;
          _this.FontSize = value;
          var _that = CreateNew() as DRAROVEL_ParamsLabel;
          if ( _that.ffontsizetext != a )
          {
          _that.ffontsizetext =  a;
          _that.Touch()     ;
          }
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Label.FontSize", "\"" + a + "\"" ) ;
        }
      }

      internal string fget_HeightAsText()
      {
        var _this = this ;
        // Height has no expression, so null is passed in its place.
        var result = __Global.ConstructParamSize( fheighttext, _this.Height, null ) ;
        return result;
      }

      internal void fset_HeightAsText(string a )
      {
        var _this = this ;
        int value = _this.Height;
        try
        {
          // ParseParamSizeOnly parses a plain size without any expression. The text is kept only
          // after Height has cleared it.
          __Global.ParseParamSizeOnly( this, a, ref value) ;
          _this.Height = value;
          var _that = CreateNew() as DRAROVEL_ParamsLabel;
          if ( _that.fheighttext != a )
          {
          _that.fheighttext =  a;
          _that.Touch()     ;
          }
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Label.Height", "\"" + a + "\"" ) ;
        }
      }

      internal string fget_WidthAsText()
      {
        var _this = this ;
        var result = __Global.ConstructParamSize( fwidthtext, _this.Width, null ) ;
        return result;
      }

      internal void fset_WidthAsText(string a )
      {
        var _this = this ;
        int value = _this.Width;
        try
        {
          // Same sequence as HeightAsText: parse, set Width, which clears fwidthtext, then store
          // the text.
          __Global.ParseParamSizeOnly( this, a, ref value) ;
          _this.Width = value;
          var _that = CreateNew() as DRAROVEL_ParamsLabel;
          if ( _that.fwidthtext != a )
          {
          _that.fwidthtext =  a;
          _that.Touch()     ;
          }
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Label.Width", "\"" + a + "\"" ) ;
        }
      }

      internal string fget_RotateAsText()
      {
        var _this = this ;
        // ConstructParamAngle takes the angle first and the text second, an order that differs
        // from ConstructParamSize.
        var result = __Global.ConstructParamAngle( _this.Rotate, frotatetext, frotateex ) ;
        return result;
      }

      internal void fset_RotateAsText(string a )
      {
        var _this = this ;
        double value = _this.Rotate;
        try
        {
          __Global.ParseParamAngle( this, a, ref value, ref frotateex) ;
          // Rotate is assigned only when no expression was parsed, since fset_Rotate releases
          // frotateex.
          if (( frotateex == null )) _this.Rotate = value;
          var _that = CreateNew() as DRAROVEL_ParamsLabel;
          if ( _that.frotatetext != a )
          {
          _that.frotatetext =  a;
          _that.Touch()     ;
          }
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Label.Rotate", "\"" + a + "\"" ) ;
        }
      }

      internal bool fget_RotateIndirect()
      {
        // An expression object whose Field is empty does not count as indirect.
        var result = !( frotateex == null ) && !LorlaRel.RTL.__Global.IsStringEmpty( frotateex.Field ) ;
        return result;
      }

      internal void fset_Shield(DRAROVEL_SymbolAbstract a)
      {
        var _this = CreateNew() as DRAROVEL_ParamsLabel;
        if ( _this.fshield == a ) return;
        _this.fshield = a ;
        _this.Touch()     ;
      }

      internal string fget_ShieldAsText()
      {
        // Text form of the shield built by __Global.kVD.
        var result = __Global.kVD( fshield ) ;
        return result;
      }

      internal void fset_ShieldAsText(string a )
      {
        var _this = this ;
        // The value starts as null rather than the current shield, so unless KV2 fills it, the
        // assignment below clears Shield.
        DRAROVEL_SymbolAbstract value = null ;
        try
        {
          // oCfgBkp holds the config only during LoadFromConfig. It gives the shield parser its
          // lookup context and is null at other times.
          __Global.KV2( oCfgBkp, a, ref value) ;
           _this.Shield = value ;
        }
        catch( Exception )
        {
          DRAROVEL_Logger.AsWarning( "Bad Shield", "\"" + a + "\"" ) ;
        }
      }
      #endregion Assign

      #region Clone

      /// <summary>
      /// Setters write through this. When the owning vector section is locked to a shape
      /// (FShape), every change goes into one working copy held in the local section's oLabels.
      /// That copy is created on first use and parented to that section. Otherwise the label
      /// itself is returned.
      /// </summary>
      internal override DRAROVEL_ParamsVector CreateNew()
      {
        // Precondition: a non-null owner must be a DRAROVEL_ParamsSectionVector, because the cast
        // result is dereferenced directly.
        var _this = this ;
        DRAROVEL_ParamsVector result;
        if (!( owner == null ) &&
          !( (owner as DRAROVEL_ParamsSectionVector).FShape == null )) 
        {
          var w = (owner as DRAROVEL_ParamsSectionVector).getLocalParams() ;
          // Created once. Later setter calls reuse the same copy, so a series of edits accumulates
          // in one object.
          if ( ( w.oLabels == null ) )
          {
          w.oLabels = _this.CreateCopy() as DRAROVEL_ParamsLabel ;
          w.oLabels.Parent = w;
          }
          // The copy is returned even when this label is itself unchanged, so the first edit never
          // touches this instance.
          result = w.oLabels;
        }
        else
          result = this;
        return result;
      }
    #endregion Clone

    #region Load/SaveConfig

      // Setters that __Global.cVC hands the bitmaps read from a configuration to.
      internal void readBitmapEvent( DRAROVEL_Bitmap _bitmap )
      {
        // Passed to __Global.cVC as the callback that receives the bitmap read under the given
        // key.
        Bitmap = _bitmap ;
      }

      internal void readOutlineBitmapEvent( DRAROVEL_Bitmap _bitmap )
      {
        OutlineBitmap = _bitmap ;
      }

      /// <inheritdoc/>
      public override void LoadFromConfig( DRAROVEL_ConfigAbstract _cfg)
      {
        var _this = this ;
        string s;
        string v = null;
        var pc = _cfg as DRAROVEL_Config;
        // Stays set for both branches below, because fset_ShieldAsText needs it; it is reset at
        // the end of this method.
        oCfgBkp = _cfg as DRAROVEL_Config;
        // The kVx and JVl checks are independent. If both are true, both branches run and the
        // second overwrites values from the first.
        if ( __Global.kVx( _cfg ) )
        {
          // Each read takes the current value as its default, so a missing key leaves the setting
          // as it is.
          _this.Visible = pc.ReadBoolean( "Label.Visible", _this.Visible ) ;
          _this.Allocator = pc.ReadBoolean( "Label.Allocator", _this.Allocator ) ;
          _this.Duplicates = pc.ReadBoolean( "Label.Duplicates", _this.Duplicates ) ;
          _this.Field = pc.ReadString( "Label.Field", _this.Field ) ;
          _this.Value = pc.ReadString( "Label.Value", _this.Value ) ;
          _this.FontName = pc.ReadString( "Label.Font.Name", _this.FontName );

          // FontSize in pt
          if ( pc.ReadInteger( "Label.Font.Size", default( int ) ) != default( int ) )
            _this.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( pc.ReadInteger( "Label.Font.Size", DRAROVEL_ParamsLabelFont.FontSizeToPt( _this.FontSize ) ) );

          // FontSize in common 1/20 pt
          _this.FontSize = pc.ReadInteger( "Label.FontSize", _this.FontSize ) ;

          // FontSize as an expression
          DRAROVEL_ParamsField.readFromConfig( this, ref ffontsizeex, _cfg, "Label.Font.SizeEx", ffontsizeex, ref ffontsizetext ) ;
          // A text form is built only for whole point sizes: not -268435455, with magnitude under
          // 1000000000, and divisible by 20. For example 160 is divisible by 20, so the text is
          // built from "8" and "pt".
          if ( _this.FontSize != -268435455 && GisRtl.__Global.Abs( _this.FontSize ) < 1000000000 && ( _this.FontSize % 20 ) == 0 )
          {
            if ( !( ffontsizeex == null ) && !LorlaRel.RTL.__Global.IsStringEmpty( ffontsizeex.Field ) )
            {
            // A negative factor is written as px with the sign flipped, for example -2 gives "2"
            // and "px". A zero or positive factor is written as twips.
            if ( ffontsizeex.Factor < 0 ) 
              _this.FontSizeAsText = __Global.ConstructNumberAsText( ffontsizeex.Field, GisRtl.__Global.DotFloatToStr( -ffontsizeex.Factor ), "px" ) ;
            else
              _this.FontSizeAsText = __Global.ConstructNumberAsText( ffontsizeex.Field, GisRtl.__Global.DotFloatToStr(  ffontsizeex.Factor ), "twips" ) ;
            }
            else
              _this.FontSizeAsText = __Global.ConstructNumberAsText( "", GisRtl.__Global.IntToStr( ( _this.FontSize / 20 ) ), "pt" ) ;
          }

          _this.FontStyle = pc.ReadFontStyle( "Label.Font.Style", _this.FontStyle ) ;
          _this.FontColor = pc.ReadColor( "Label.Font.Color", _this.FontColor ) ;
          // v only receives the expression text for colour keys, which this class does not keep.
          DRAROVEL_ParamsField.readFromConfig( this, ref ffontcolorex, _cfg, "Label.Font.ColorEx", ffontcolorex, ref v ) ;
          _this.Width = pc.ReadInteger( "Label.Width", _this.Width );
          _this.Height = pc.ReadInteger( "Label.Height", _this.Height );
          _this.Position = pc.ReadPosition( "Label.Position", _this.Position );
          DRAROVEL_ParamsField.readFromConfig( this, ref fpositionex, _cfg, "Label.PositionEx", fpositionex, ref fpositiontext ) ;
          _this.Alignment = pc.ReadAlignment( "Label.Alignment", _this.Alignment );
          _this.Rotate = pc.ReadFloat( "Label.Rotate", _this.Rotate );
          DRAROVEL_ParamsField.readFromConfig( this, ref frotateex, _cfg, "Label.RotateEx", frotateex, ref frotatetext ) ;
          _this.Color = pc.ReadColor( "Label.Color", _this.Color );
          DRAROVEL_ParamsField.readFromConfig( this, ref FColorField, _cfg, "Label.ColorEx", FColorField, ref v ) ;
          __Global.cVC( _cfg, readBitmapEvent, "Label.Bitmap", _this.Bitmap );
          _this.Pattern = pc.ReadPattern( "Label.Pattern", _this.Pattern );
          _this.OutlineStyle = pc.ReadPen( "Label.OutlineStyle", _this.OutlineStyle );
          _this.OutlineWidth = pc.ReadInteger( "Label.OutlineWidth", _this.OutlineWidth );
          DRAROVEL_ParamsField.readFromConfig( this, ref FOutlineWidthField, _cfg, "Label.OutlineWidthEx", FOutlineWidthField, ref FOutlineWidthAsText ) ;
          _this.OffsetX = pc.ReadInteger( "Label.OffsetX", _this.OffsetX );
          DRAROVEL_ParamsField.readFromConfig( this, ref FOffsetXField, _cfg, "Label.OffsetXEx", FOffsetXField, ref FOffsetXAsText ) ;
          _this.OffsetY = pc.ReadInteger( "Label.OffsetY", _this.OffsetY );
          DRAROVEL_ParamsField.readFromConfig( this, ref FOffsetYField, _cfg, "Label.OffsetYEx", FOffsetYField, ref FOffsetYAsText ) ;
          _this.OffsetPosition = pc.ReadOffsetPosition( "Label.OffsetPosition", _this.OffsetPosition );
          _this.OutlineColor = pc.ReadColor( "Label.OutlineColor", _this.OutlineColor );
          DRAROVEL_ParamsField.readFromConfig( this, ref FOutlineColorField, _cfg, "Label.OutlineColorEx", FOutlineColorField, ref v ) ;
          __Global.cVC( _cfg, readOutlineBitmapEvent, "Label.OutlineBitmap", _this.OutlineBitmap );
          _this.OutlinePattern = pc.ReadPattern( "Label.OutlinePattern", _this.OutlinePattern );
          _this.SmartSize = pc.ReadInteger( "Label.SmartSize", _this.SmartSize );
          // The default is the existing field name, so a missing key keeps it.
          if ( !( FSmartSizeField == null ) )
            s = pc.ReadString( "Label.SmartSizeEx.Field", FSmartSizeField.Field ) ;
          else
            s = pc.ReadString( "Label.SmartSizeEx.Field", "" ) ;
          // The old smart-size field is always released and rebuilt only for a non-empty name,
          // with Scalable false and Factor 1. That is the only form SaveToConfig writes back.
          freeObject( ref FSmartSizeField ) ;
          if ( !LorlaRel.RTL.__Global.IsStringEmpty( s ) ) 
          {
            FSmartSizeField = new DRAROVEL_ParamsField( this );
            FSmartSizeField.Field = s;
            FSmartSizeField.Scalable = false ;
            FSmartSizeField.Factor = 1 ;
          }
          _this.ShowLegend = pc.ReadBoolean( "Label.ShowLegend", _this.ShowLegend ) ;
        }

        // Text-based branch. Values go through the *AsText setters, which parse units and
        // expressions. Label.Field is not read here and is not written by the matching save
        // branch.
        if ( __Global.JVl( _cfg ) )
        {
          _this.Visible = pc.ReadBoolean( "Label.Visible", _this.Visible ) ;
          _this.Allocator = pc.ReadBoolean( "Label.Allocator", _this.Allocator ) ;
          _this.Duplicates = pc.ReadBoolean( "Label.Duplicates", _this.Duplicates ) ;
          _this.Value = pc.ReadString( "Label.Value", _this.Value ) ;
          _this.FontName = pc.ReadString( "Label.Font.Name", _this.FontName );
          // Read after FontName, through the parsing setter, so size text and size expression are
          // set together.
          _this.FontSizeAsText = pc.ReadString( "Label.FontSize", _this.FontSizeAsText ) ;
          _this.FontStyle = pc.ReadFontStyle( "Label.Font.Style", _this.FontStyle ) ;
          _this.FontColorAsText = pc.ReadString( "Label.Font.Color", _this.FontColorAsText ) ;
          _this.WidthAsText = pc.ReadString( "Label.Width", _this.WidthAsText );
          _this.HeightAsText = pc.ReadString( "Label.Height", _this.HeightAsText );
          _this.PositionAsText = pc.ReadString( "Label.Position", _this.PositionAsText );
          _this.Alignment = pc.ReadAlignment( "Label.Alignment", _this.Alignment );
          _this.RotateAsText = pc.ReadString( "Label.Rotate", _this.RotateAsText );
          _this.ColorAsText = pc.ReadString( "Label.Color", _this.ColorAsText );
          __Global.cVC( _cfg, readBitmapEvent, "Label.Bitmap", _this.Bitmap );
          _this.PatternAsText = pc.ReadString( "Label.Pattern", _this.PatternAsText );
          // Shield parsing needs oCfgBkp, which is still set at this point.
          _this.ShieldAsText = pc.ReadString( "Label.Shield", _this.ShieldAsText ) ;
          _this.OutlineStyleAsText = pc.ReadString( "Label.OutlineStyle", _this.OutlineStyleAsText );
          _this.OutlineWidthAsText = pc.ReadString( "Label.OutlineWidth", _this.OutlineWidthAsText );
          _this.OffsetXAsText = pc.ReadString( "Label.OffsetX", _this.OffsetXAsText );
          _this.OffsetYAsText = pc.ReadString( "Label.OffsetY", _this.OffsetYAsText );
          _this.OffsetPosition = pc.ReadOffsetPosition( "Label.OffsetPosition", _this.OffsetPosition );
          _this.OutlineColorAsText = pc.ReadString( "Label.OutlineColor", _this.OutlineColorAsText );
          __Global.cVC( _cfg, readOutlineBitmapEvent, "Label.OutlineBitmap", _this.OutlineBitmap );
          _this.OutlinePatternAsText = pc.ReadString( "Label.OutlinePattern", _this.OutlinePatternAsText );
          _this.SmartSizeAsText = pc.ReadString( "Label.SmartSize", _this.SmartSizeAsText );
          _this.ShowLegend = pc.ReadBoolean( "Label.ShowLegend", _this.ShowLegend ) ;
        }
        // Cleared so later ShieldAsText assignments outside loading see no configuration.
        oCfgBkp = null ;
      }

      /// <inheritdoc/>
      public override void SaveToConfig( DRAROVEL_ConfigAbstract _cfg )
      {
        var _this = this ;
        DRAROVEL_ParamsLabel seed;
        DRAROVEL_Config pc;
        // Precondition: the root must be a DRAROVEL_ParamsSectionVector. The root's own Labels is
        // compared with a fresh default label, and any other label is compared with the root's
        // Labels.
        if (( _this.GetRoot() as DRAROVEL_ParamsSectionVector ).Labels == this)
          seed = new DRAROVEL_ParamsLabel() ;
        else
          seed = ( _this.GetRoot() as DRAROVEL_ParamsSectionVector ).Labels;
        // The try/finally guarantees that a seed created here is disposed even if writing fails.
        try {
        pc = _cfg as DRAROVEL_Config;
        // Each write pairs this label's value with the seed's value under the same key.
        if ( __Global.kVx( _cfg ) )
        {
          pc.WriteBoolean( "Label.Visible", _this.Visible, seed.Visible );
          pc.WriteBoolean( "Label.Allocator", _this.Allocator, seed.Allocator );
          pc.WriteBoolean( "Label.Duplicates", _this.Duplicates, seed.Duplicates );
          pc.WriteString( "Label.Field", _this.Field, seed.Field );
          pc.WriteString( "Label.Value", _this.Value, seed.Value );
          pc.WriteString( "Label.Font.Name", _this.FontName, seed.FontName );
          // Point key, converted from 1/20 pt with FontSizeToPt, next to the 1/20 pt key on the
          // following line. LoadFromConfig reads both.
          pc.WriteInteger( "Label.Font.Size", DRAROVEL_ParamsLabelFont.FontSizeToPt( _this.FontSize ), seed.FontSize );
          pc.WriteInteger( "Label.FontSize", _this.FontSize, seed.FontSize );
          pc.WriteFontStyle( "Label.Font.Style", _this.FontStyle, seed.FontStyle );
          pc.WriteColor( "Label.Font.Color", _this.FontColor, seed.FontColor );
          // Expression objects are written without a seed value.
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.Font.ColorEx", ffontcolorex ) ;
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.Font.SizeEx", ffontsizeex ) ;
          pc.WriteInteger( "Label.Width", __Global.TVZ(_this.Width), seed.Width );
          pc.WriteInteger( "Label.Height", __Global.TVZ(_this.Height), seed.Height );
          pc.WritePosition( "Label.Position", _this.Position, seed.Position );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.PositionEx", fpositionex ) ;
          pc.WriteAlignment( "Label.Alignment", _this.Alignment, seed.Alignment );
          pc.WriteFloat( "Label.Rotate", _this.Rotate, seed.Rotate );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.RotateEx", frotateex ) ;
          pc.WriteColor( "Label.Color", _this.Color, seed.Color );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.ColorEx", FColorField ) ;
          pc.WriteBitmap( "Label.Bitmap", _this.Bitmap, seed.Bitmap );
          pc.WritePattern( "Label.Pattern", _this.Pattern, seed.Pattern );
          pc.WritePen( "Label.OutlineStyle", _this.OutlineStyle, seed.OutlineStyle );
          pc.WriteInteger( "Label.OutlineWidth", __Global.TVZ(_this.OutlineWidth), seed.OutlineWidth );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.OutlineWidthEx", FOutlineWidthField ) ;
          pc.WriteInteger( "Label.OffsetX", __Global.TVZ(_this.OffsetX), seed.OffsetX );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.OffsetXEx", FOffsetXField ) ;
          pc.WriteInteger( "Label.OffsetY", __Global.TVZ(_this.OffsetY), seed.OffsetY );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.OffsetYEx", FOffsetYField ) ;
          pc.WriteOffsetPosition( "Label.OffsetPosition", _this.OffsetPosition, seed.OffsetPosition );
          pc.WriteColor( "Label.OutlineColor", _this.OutlineColor, seed.OutlineColor );
          DRAROVEL_ParamsField.writeToConfig( _cfg, "Label.OutlineColorEx", FOutlineColorField ) ;
          pc.WriteBitmap( "Label.OutlineBitmap", _this.OutlineBitmap, seed.OutlineBitmap );
          pc.WritePattern( "Label.OutlinePattern", _this.OutlinePattern, seed.OutlinePattern );
          pc.WriteInteger( "Label.SmartSize", __Global.TVZ(_this.SmartSize), seed.SmartSize );
          // Only a smart-size field in the exact form LoadFromConfig builds, not scalable and with
          // factor 1, is saved.
          if ( !( FSmartSizeField == null ) && !FSmartSizeField.Scalable && FSmartSizeField.Factor == 1 )
            pc.WriteString( "Label.SmartSizeEx.Field", FSmartSizeField.Field, "" );
          pc.WriteBoolean( "Label.ShowLegend", _this.ShowLegend, seed.ShowLegend ) ;
        }

        // Text branch mirroring the text branch of LoadFromConfig, writing the *AsText forms.
        if ( __Global.JVl( _cfg ) )
        {
          pc.WriteBoolean( "Label.Visible", _this.Visible, seed.Visible );
          pc.WriteBoolean( "Label.Allocator", _this.Allocator, seed.Allocator );
          pc.WriteBoolean( "Label.Duplicates", _this.Duplicates, seed.Duplicates );
          pc.WriteString( "Label.Value", _this.Value, seed.Value );
          pc.WriteString( "Label.Font.Name", _this.FontName, seed.FontName );
          pc.WriteString( "Label.FontSize", _this.FontSizeAsText, seed.FontSizeAsText );
          pc.WriteFontStyle( "Label.Font.Style", _this.FontStyle, seed.FontStyle );
          pc.WriteString( "Label.Font.Color", _this.FontColorAsText, seed.FontColorAsText );
          pc.WriteString( "Label.Width", _this.WidthAsText, seed.WidthAsText );
          pc.WriteString( "Label.Height", _this.HeightAsText, seed.HeightAsText );
          pc.WriteString( "Label.Position", _this.PositionAsText, seed.PositionAsText );
          pc.WriteAlignment( "Label.Alignment", _this.Alignment, seed.Alignment );
          pc.WriteString( "Label.Rotate", _this.RotateAsText, seed.RotateAsText );
          pc.WriteString( "Label.Color", _this.ColorAsText, seed.ColorAsText );
          // Pattern, shield, outline style and outline pattern texts use WriteStyle rather than
          // WriteString.
          pc.WriteStyle( "Label.Pattern", _this.PatternAsText, seed.PatternAsText );
          pc.WriteStyle( "Label.Shield", _this.ShieldAsText, seed.ShieldAsText );
          pc.WriteStyle( "Label.OutlineStyle", _this.OutlineStyleAsText, seed.OutlineStyleAsText );
          pc.WriteString( "Label.OutlineWidth", _this.OutlineWidthAsText, seed.OutlineWidthAsText );
          pc.WriteString( "Label.OffsetX", _this.OffsetXAsText, seed.OffsetXAsText );
          pc.WriteString( "Label.OffsetY", _this.OffsetYAsText, seed.OffsetYAsText );
          pc.WriteOffsetPosition( "Label.OffsetPosition", _this.OffsetPosition, seed.OffsetPosition );
          pc.WriteString( "Label.OutlineColor", _this.OutlineColorAsText, seed.OutlineColorAsText );
          pc.WriteStyle( "Label.OutlinePattern", _this.OutlinePatternAsText, seed.OutlinePatternAsText );
          pc.WriteString( "Label.SmartSize", _this.SmartSizeAsText, seed.SmartSizeAsText );
          pc.WriteBoolean( "Label.ShowLegend", _this.ShowLegend, seed.ShowLegend ) ;
        }
        }
        finally
        {
        // Same test as at the start, so only the seed created in this method is disposed, never
        // the root's Labels.
        if (( _this.GetRoot() as DRAROVEL_ParamsSectionVector ).Labels == this) {
          seed.Dispose(); seed = null ;
        }
        }
      }
    #endregion Load/SaveConfig

    #region Properties
      /// <summary>
      /// Should label be visible.
      /// </summary>
      public bool Visible
      {
        get
        {
          // Returns this instance's field; the setter may write to the working copy instead.
          return fvisible ;
        }
        set
        {
          var _this = this ;
          _this.fset_Visible( value )           ;
        }
      }

      /// <summary>
      /// Allocate place for label.
      /// </summary>
      public bool Allocator
      {
        get
        {
          return fallocator ;
        }
        set
        {
          var _this = this ;
          _this.fset_Allocator( value )           ;
        }
      }

      /// <summary>
      /// Paint duplicated labels.
      /// </summary>
      public bool Duplicates
      {
        get 
        {
          return fduplicates ;
        }
        set
        {
          var _this = this ;
          _this.fset_Duplicates( value )           ;
        } 
      }

      /// <summary>
      /// Predefined field name.
      /// If field is set, value cannot be set. In case if "field" is empty,
      /// than "value" is used.
      /// </summary>
      public string Field
      {
        get
        {
          return ffield ;
        }
        set
        {
          var _this = this ;
          // The setter also rewrites Value and normalizes the name; see fset_Field.
          _this.fset_Field( value )           ;
        }
      }

      /// <summary>
      /// Fixed label text displayed at label position.
      /// If field is set, value cannot be set. In case if "field" is empty,
      /// than "value" is used.
      /// </summary>
      public string Value
      {
        get
        {
          return fmyvalue ;
        }
        set
        {
          var _this = this ;
          // Clears Field as a side effect; see fset_Value.
          _this.fset_Value( value )           ;
        }
      }

      /// <summary>
      /// Alignment of the multiline text.
      /// </summary>
      public DRAROVEL_LabelAlignment Alignment
      {
        get
        {
          return falignment ;
        }
        set
        {
          var _this = this ;
          _this.fset_Alignment( value )           ;
        }
      }

      /// <summary>
      /// Position of label related to the shape/field values
      /// </summary>
      public DRAROVEL_LabelPosition Position
      {
        get
        {
          var _this = this ;
          // Returns the position resolved through the expression and Shape, not the raw field.
          return _this.fget_Position() ;
        }
        set
        {
          var _this = this ;
          _this.fset_Position( value )           ;
        }
      }

      /// <summary>
      /// Text position related to the shape/field values.
      /// </summary>
      public string PositionAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_PositionAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_PositionAsText( value )           ;
        }
      }

      /// <summary>
      /// Label font parameters.
      /// </summary>
      public DRAROVEL_ParamsLabelFont Font
      {
        get
        {
          var _this = this ;
          // Read-only; the font object is created on first access and reused afterwards.
          return _this.fget_Font() ;
        }
      }

      /// <summary>
      /// Name of font.
      /// </summary>
      public string FontName
      {
        get
        {
          var _this = this ;
          return _this.fget_FontName() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontName( value )           ;
        }
      }

      /// <summary>
      /// Font size in 1/20 pt. 
      /// </summary>
      public int FontSize
      {
        get
        {
          var _this = this ;
          // Resolved size: the expression, if any, evaluated against Shape.
          return _this.fget_FontSize() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontSize( value )           ;
        }
      }

      /// <summary>
      /// Font size in 1/20 pt. 
      /// It's possible to define as value in other units using "px:","pt:","mm:"
      /// or "in:" directives.
      /// </summary>
      public string FontSizeAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_FontSizeAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontSizeAsText( value )           ;
        }
      }

      /// <summary>
      /// Font style.
      /// </summary>
      public DRAROVEL_FontStyle FontStyle
      {
        get
        {
          var _this = this ;
          return _this.fget_FontStyle() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontStyle( value )           ;
        }
      }

      /// <summary>
      /// Font color.
      /// </summary>
      public DRAROVEL_Color FontColor
      {
        get 
        {
          var _this = this ;
          // Resolved colour, taking ffontcolorex and Shape into account.
          return _this.fget_FontColor() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontColor( value )           ;
        }
      }

      /// <summary>
      /// Font color as text.
      /// </summary>
      public string FontColorAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_FontColorAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_FontColorAsText( value )           ;
        }
      }

      /// <summary>
      /// Height of rectangle where the label is painted.
      /// </summary>
      public int Height
      {
        get
        {
          return fheight ;
        }
        set
        {
          var _this = this ;
          _this.fset_Height( value )           ;
        }
      }

      /// <summary>
      /// Height of rectangle where the label is painted as a user readable string.
      /// It's possible to define as value in other units using "px:","pt:","mm:"
      /// or "in:" directives.
      /// </summary>
      public string HeightAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_HeightAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_HeightAsText( value )           ;
        }
      }

      /// <summary>
      /// Width of rectangle where the label is painted.
      /// </summary>
      public int Width
      {
        get
        {
          return fwidth ;
        }
        set
        {
          var _this = this ;
          _this.fset_Width( value )           ;
        }
      }

      /// <summary>
      /// Width of rectangle where the label is painted as a user readable string.
      /// It's possible to define as value in other units using "px:","pt:","mm:"
      /// or "in:" directives.
      /// </summary>
      public string WidthAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_WidthAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_WidthAsText( value )           ;
        }
      }

      /// <summary>
      /// Label rotate in degrees.
      /// </summary>
      public double Rotate
      {
        get
        {
          var _this = this ;
          // Resolved angle, taking frotateex and Shape into account.
          return _this.fget_Rotate() ;
        }
        set
        {
          var _this = this ;
          _this.fset_Rotate( value )           ;
        }
      }

      /// <summary>
      /// Label rotate as degrees text "0.00" or field name.
      /// </summary>
      public string RotateAsText 
      {
        get
        {
          var _this = this ;
          return _this.fget_RotateAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_RotateAsText( value )           ;
        }
      }

      /// <summary>
      /// True, if Rotate is defined using field value.
      /// </summary>
      public bool RotateIndirect
      {
        get
        {
          var _this = this ;
          // True only when the angle comes from a named field.
          return _this.fget_RotateIndirect() ;
        }
      }

      /// <summary>
      /// Marker shield effect parameters.
      /// </summary>
      public DRAROVEL_SymbolAbstract Shield
      {
        get
        {
          return fshield ;
        }
        set
        {
          var _this = this ;
          // Goes through CreateNew like the other setters, so it may land on the working copy.
          _this.fset_Shield      ( value ) ;
        }
      }

      /// <summary>
      /// Marker shield bitmap name.
      /// </summary>
      public string ShieldAsText
      {
        get
        {
          var _this = this ;
          return _this.fget_ShieldAsText() ;
        }
        set
        {
          var _this = this ;
          _this.fset_ShieldAsText( value )           ;
        }
      }
    #endregion Properties

    /// <summary>
    /// All labels report the shared MetaClass.Instance.
    /// </summary>
    public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass() { return MetaClass.Instance ; }

  }

}
