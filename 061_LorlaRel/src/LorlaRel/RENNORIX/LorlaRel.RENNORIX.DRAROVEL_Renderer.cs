/*
 * Holds the chart and section parameters of a vector layer and moves them between objects and
 * configuration. The chart class turns colon-separated values and legends and comma-separated
 * colors into arrays and strings. Its setters and Assign go through CreateNew, so a chart under a
 * section with a shape is changed in a per-shape copy and the shared chart stays as it is. Setters
 * that store a value return early when it is unchanged and otherwise call Touch. The section class
 * keeps visibility ranges by level, scale and zoom, where setting any scale or zoom resets the
 * level range, and Z settings whose offset can come from a field. Both classes load and save
 * through config branches, passing a default object's values along with each write.
 */
using System;

namespace LorlaRel.RENNORIX {

  /// <summary>
  ///   Chart parameters of a vector layer section.
  /// </summary>
  public class DRAROVEL_ParamsChart : DRAROVEL_ParamsFeature
  {
    #region fields

    /// <summary>
    /// Chart settings are edited through CreateNew, so when the parent section belongs to a
    /// shape, any change goes to a per-shape copy and the shared chart stays as it is.
    /// </summary>
    internal DRAROVEL_ChartStyle FStyle ;
    /// <summary>
    /// Numeric size, 250 after construction; FSizeAsText keeps the text it was set from, and
    /// fget_SizeAsText builds its result from both.
    /// </summary>
    internal int             FSize ;
    internal string          FSizeAsText ;
    /// <summary>
    /// Legend as rebuilt by fset_Legend: the items joined by colons, or empty when no non-empty
    /// item sat at index 2 or later.
    /// </summary>
    internal string          FLegend ;

    /// <summary>
    ///   Chart values.
    /// </summary>
    public double[] ValuesInternal ;

    /// <summary>
    ///   Chart colors.
    /// </summary>
    public DRAROVEL_Color[] ColorsInternal ;

    #endregion

    #region nested_types

    /// <summary>
    /// Parse cursor for fset_Values, passed by ref to addValue so that the target object prm, the
    /// running item index ipos and the characters collected in item stay shared between calls.
    /// </summary>
    internal struct ValuesParseState
    {
      public DRAROVEL_ParamsChart prm ;
      public int              ipos ;
      public string           item ;
    }

    /// <summary>
    /// Same cursor shape for fset_Colors and addColor; prm is the object CreateNew returned, so
    /// parsed colors go to the per-shape copy when there is one.
    /// </summary>
    internal struct ColorsParseState
    {
      public string           item ;
      public DRAROVEL_ParamsChart prm ;
      public int              ipos ;
    }

    /// <summary>
    /// This cursor carries no target; addLegend receives the chart as a separate argument and
    /// appends to its FLegend.
    /// </summary>
    internal struct LegendParseState
    {
      public string item ;
      public int    ipos ;
    }

    /// <summary>
    ///   Meta class of DRAROVEL_ParamsChart.
    /// </summary>
    public class MetaClass : DRAROVEL_ParamsFeature.MetaClass
    {
      /// <summary>
      ///   Shared instance.
      /// </summary>
      public static readonly DRAROVEL_ParamsChart.MetaClass Instance ;

      /// <summary>
      ///   Constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// The static constructor creates the single Instance that GetMetaClass returns for every
      /// chart.
      /// </summary>
      static MetaClass()
      {
        Instance = new DRAROVEL_ParamsChart.MetaClass() ;
      }

      /// <summary>
      ///   Type created by this meta class.
      /// </summary>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_ParamsChart ) ;
      }

      /// <summary>
      ///   Create new instance.
      /// </summary>
      public override object @new()
      {
        return new DRAROVEL_ParamsChart() ;
      }
    }

    #endregion

    #region Private

    internal void fset_Style( DRAROVEL_ChartStyle _value )
    {
      // The change goes to the object CreateNew returns, which may be a copy rather than this
      // object. Reading FStyle from this object after the call can therefore still show the old
      // value.
      DRAROVEL_ParamsChart prm = CreateNew() as DRAROVEL_ParamsChart ;
      if ( prm.FStyle == _value )
        return ;
      prm.FStyle = _value ;
      prm.Touch() ;
    }

    internal void fset_Size( int _value )
    {
      DRAROVEL_ParamsChart prm = CreateNew() as DRAROVEL_ParamsChart ;
      if ( prm.FSize == _value )
        return ;
      prm.FSize = _value ;
      prm.Touch() ;
    }

    internal string fget_Values()
    {
      // Joins the stored values with colons, each formatted by DotFloatToStr; a null array gives
      // an empty string, and three values give three numbers with two colons between them.
      string res = "" ;
      int    cnt = ValuesInternal != null ? ValuesInternal.Length : 0 ;

      for ( int i = 0 ; i < cnt ; i++ ) {
        if ( i > 0 )
          res += ":" ;
        res += LorlaRel.RTL.__Global.DotFloatToStr( ValuesInternal[i] ) ;
      }
      return res ;
    }

    internal void fset_Values( string _value )
    {
      ValuesParseState state = new ValuesParseState() ;
      bool             valid = false ;

      // The early return compares against the text of the object CreateNew returned, which is the
      // per-shape copy when the section has a shape, not this object.
      state.prm = CreateNew() as DRAROVEL_ParamsChart ;
      DRAROVEL_ParamsChart prm = state.prm ;
      if ( prm.Values == _value )
        return ;

      // Items are split on ':' only, and each complete item goes to addValue. Example: "10:20:30"
      // stores three values and 30 parses at index 2, so valid becomes true; "10::30" stores 10,
      // 1.7e+308 and 30 and is also valid.
      state.ipos = 0 ;
      state.item = "" ;
      int last = LorlaRel.RTL.__Global.StringLast( _value ) ;
      for ( int i = 0 ; i <= last ; i++ ) {
        char ch = _value[i] ;
        if ( ch == ':' ) {
          if ( addValue( ref state ) )
            valid = true ;
        }
        else
          state.item = state.item + new string( ch, 1 ) ;
      }

      // The text after the last colon is added only when non-empty, so a trailing colon adds no
      // slot: "1:2:3:" yields three values.
      if ( !string.IsNullOrEmpty( state.item ) ) {
        if ( addValue( ref state ) )
          valid = true ;
      }

      // Without a successfully parsed item at index 2 or later, the whole list is dropped: "5:7"
      // or "5:7:" leaves an empty array, and Touch is still called.
      if ( !valid )
        Array.Resize( ref state.prm.ValuesInternal, 0 ) ;

      prm.Touch() ;
    }

    internal string fget_Colors()
    {
      // Each color goes through ConstructParamColor and the results are joined by commas; a null
      // array gives an empty string, and a freshly constructed chart gives nine parts.
      string res = "" ;
      int    cnt = ColorsInternal != null ? ColorsInternal.Length : 0 ;

      for ( int i = 0 ; i < cnt ; i++ ) {
        if ( i > 0 )
          res += "," ;
        res += __Global.ConstructParamColor( ColorsInternal[i] ) ;
      }
      return res ;
    }

    internal void fset_Colors( string _value )
    {
      ColorsParseState state = new ColorsParseState() ;

      state.prm = CreateNew() as DRAROVEL_ParamsChart ;
      DRAROVEL_ParamsChart prm = state.prm ;
      if ( prm.Colors == _value )
        return ;

      // Items are split on ','. The result of addColor is ignored, so no minimum count applies,
      // and slots after the last item keep their previous colors. Example: with nine slots, a
      // three-item string with an empty middle item writes slots 0 to 2, slot 1 becoming Black,
      // and leaves slots 3 to 8 unchanged.
      state.ipos = 0 ;
      state.item = "" ;
      int last = LorlaRel.RTL.__Global.StringLast( _value ) ;
      for ( int i = 0 ; i <= last ; i++ ) {
        char ch = _value[i] ;
        if ( ch == ',' )
          addColor( ref state ) ;
        else
          state.item = state.item + new string( ch, 1 ) ;
      }

      // A trailing comma adds no extra item, because the remaining text is empty.
      if ( !string.IsNullOrEmpty( state.item ) )
        addColor( ref state ) ;

      // Touch is called whenever the text differed, even if no slot ended up with a different
      // color.
      prm.Touch() ;
    }

    internal void fset_Legend( string _value )
    {
      LegendParseState state = new LegendParseState() ;
      bool             valid = false ;

      DRAROVEL_ParamsChart prm = CreateNew() as DRAROVEL_ParamsChart ;
      if ( prm.Legend == _value )
        return ;

      // The legend is rebuilt from scratch on the target object, and each ':' in the input is
      // copied through after its item, so empty items keep their positions. Example: "a::c" gives
      // "a::c", and "c" at index 2 sets valid.
      prm.FLegend = "" ;
      state.ipos = 0 ;
      state.item = "" ;
      int last = LorlaRel.RTL.__Global.StringLast( _value ) ;
      for ( int i = 0 ; i <= last ; i++ ) {
        char ch = _value[i] ;
        if ( ch == ':' ) {
          bool added = addLegend( ref state, prm ) ;
          prm.FLegend = prm.FLegend + ":" ;
          if ( added )
            valid = true ;
        }
        else
          state.item = state.item + new string( ch, 1 ) ;
      }

      // The last item is appended without a trailing colon; colons added in the loop stay, so a
      // valid "a:b:c:" keeps its final colon.
      if ( !string.IsNullOrEmpty( state.item ) ) {
        if ( addLegend( ref state, prm ) )
          valid = true ;
      }

      // If no non-empty item sat at index 2 or later, the rebuilt legend is discarded: "a:b" ends
      // empty while "::c" is kept.
      if ( !valid )
        prm.FLegend = "" ;

      prm.Touch() ;
    }

    internal string fget_SizeAsText()
    {
      // Passes null as the field argument, so the text is built only from FSizeAsText and the
      // numeric Size of this object.
      return __Global.ConstructParamSize( FSizeAsText, Size, null ) ;
    }

    internal void fset_SizeAsText( string _value )
    {
      // size starts from this object's Size and ParseParamSizeOnly updates it by ref; assigning
      // Size goes through fset_Size and therefore through CreateNew.
      int size = Size ;
      try {
        __Global.ParseParamSizeOnly( this, _value, ref size ) ;
        Size = size ;
        DRAROVEL_ParamsChart prm = CreateNew() as DRAROVEL_ParamsChart ;
        // The text is stored on the object CreateNew returns, so it lands in the same place as
        // the Size change.
        if ( prm.FSizeAsText != _value ) {
          prm.FSizeAsText = _value ;
          prm.Touch() ;
        }
      }
      catch ( Exception ) {
        // When ParseParamSizeOnly throws, Size and the stored text stay as they were and only a
        // warning with the quoted input is logged.
        DRAROVEL_Logger.AsWarning( "Bad Chart.Size", "\"" + _value + "\"" ) ;
      }
    }

    internal static bool addValue( ref ValuesParseState _state )
    {
      bool res = false ;

      // The array is resized to exactly ipos + 1 on every call, so contents past this index are
      // cut away and the final length follows the item count.
      Array.Resize( ref _state.prm.ValuesInternal, _state.ipos + 1 ) ;
      // An empty item is stored as 1.7e+308 and does not count toward validity.
      if ( LorlaRel.RTL.__Global.IsStringEmpty( _state.item ) )
        _state.prm.ValuesInternal[_state.ipos] = 1.7e+308 ;
      else {
        try {
          _state.prm.ValuesInternal[_state.ipos] =
            LorlaRel.RTL.__Global.DotStrToFloat( _state.item ) ;
          // Only items at index 2 or later report success, which is how fset_Values requires at
          // least three positions.
          if ( _state.ipos >= 2 )
            res = true ;
        }
        catch ( Exception ) {
          // An item that DotStrToFloat rejects with an exception becomes 0 and keeps its slot, so
          // later items keep their positions.
          _state.prm.ValuesInternal[_state.ipos] = 0 ;
        }
      }
      // Resetting item and advancing ipos happen on every path, including failures.
      _state.item = "" ;
      _state.ipos++ ;
      return res ;
    }

    internal static bool addColor( ref ColorsParseState _state )
    {
      bool res = false ;

      // The color slot is written at ipos without resizing, so the list keeps its existing length.
      // In the constructor that length is 9; items past the last slot are skipped.
      if ( _state.ipos >= _state.prm.ColorsInternal.Length )
        res = false ;
      else if ( LorlaRel.RTL.__Global.IsStringEmpty( _state.item ) )
        _state.prm.ColorsInternal[_state.ipos] = DRAROVEL_Color.Black ;
      else {
        // ParamColor is given Black as fallback and an exception also stores Black, so an in-range
        // non-empty item always overwrites its slot.
        try {
          _state.prm.ColorsInternal[_state.ipos] =
            __Global.ParamColor( _state.item, DRAROVEL_Color.Black ) ;
          // As with values, only success at index 2 or later returns true; fset_Colors does not
          // use the result.
          if ( _state.ipos >= 2 )
            res = true ;
        }
        catch ( Exception ) {
          _state.prm.ColorsInternal[_state.ipos] = DRAROVEL_Color.Black ;
        }
      }
      // ipos keeps advancing past the array end, so every further item is skipped.
      _state.item = "" ;
      _state.ipos++ ;
      return res ;
    }

    internal static bool addLegend( ref LegendParseState _state, DRAROVEL_ParamsChart _prm )
    {
      bool res = false ;

      // Empty items append nothing but still advance ipos, so the separator the caller adds keeps
      // their place.
      if ( !LorlaRel.RTL.__Global.IsStringEmpty( _state.item ) ) {
        _prm.FLegend = _prm.FLegend + _state.item ;
        if ( _state.ipos >= 2 )
          res = true ;
      }
      _state.item = "" ;
      _state.ipos++ ;
      return res ;
    }

    #endregion

    #region Protected

    /// <summary>
    /// Copy-on-write: when the parent section has a shape, the first change clones this chart into
    /// section.oChart and links the clone back to the section. Later calls return that same clone.
    /// Without a shape the object edits itself.
    /// </summary>
    internal override DRAROVEL_ParamsVector CreateNew()
    {
      if ( Parent != null &&
           ( Parent as DRAROVEL_ParamsSectionVector ).FShape != null
         ) {
        DRAROVEL_ParamsSectionVector section = Parent as DRAROVEL_ParamsSectionVector ;
        if ( section.oChart == null ) {
          section.oChart = CreateCopy() as DRAROVEL_ParamsChart ;
          section.oChart.Parent = section ;
        }
        return section.oChart ;
      }
      return this ;
    }

    internal override void AssignInternal( LorlaRel.RTL.TPersistent _source )
    {
      LorlaRel.RTL.TPersistent src ;

      // A null source is replaced by a default chart, so assigning null resets every chart
      // setting; the temporary is freed in the finally block because src then differs from
      // _source.
      if ( _source == null )
        src = new DRAROVEL_ParamsChart() ;
      else
        src = _source ;

      try {
        if ( src is DRAROVEL_ParamsChart ) {
          DRAROVEL_ParamsChart chart = src as DRAROVEL_ParamsChart ;
          // Reads go through the source's properties, so SizeAsText is the text its getter builds,
          // not the raw FSizeAsText field.
          FStyle         = chart.Style ;
          FSize          = chart.Size ;
          FSizeAsText    = chart.SizeAsText ;
          // Values are copied by reference. Colors are cloned, because addColor writes into its
          // array in place and a copy must not change the colors of its source.
          ValuesInternal = chart.ValuesInternal ;
          ColorsInternal = chart.ColorsInternal == null ? null : (DRAROVEL_Color[])chart.ColorsInternal.Clone() ;
          FLegend        = chart.Legend ;
        }
        // Non-chart sources skip the chart fields and only reach the base assignment.
        base.AssignInternal( src ) ;
      }
      finally {
        if ( src != _source ) {
          object obj = src ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
    }

    #endregion

    #region Constructor

    /// <summary>
    ///   Constructor.
    /// </summary>
    public DRAROVEL_ParamsChart()
    {
      // The outline and offset fields set here are not declared in this class; only style, size,
      // legend and colors belong to it.
      FStyle               = DRAROVEL_ChartStyle.Pie ;
      FSize                = 250 ;
      FLegend              = "" ;
      FOutlineStyle        = DRAROVEL_PenStyle.Clear ;
      FOutlineWidthAsText  = "" ;
      FOutlineColorField   = null ;
      FOffsetX             = 0 ;
      FOffsetXAsText       = "" ;
      FOffsetY             = 0 ;
      FOffsetYAsText       = "" ;
      FOffsetPosition      = DRAROVEL_OffsetPosition.DownRight ;

      // fset_Colors writes its first item into slot 0, the second into slot 1 and so on, replacing
      // these defaults position by position.
      Array.Resize( ref ColorsInternal, 9 ) ;
      ColorsInternal[0] = DRAROVEL_Color.Red ;
      ColorsInternal[1] = DRAROVEL_Color.Lime ;
      ColorsInternal[2] = DRAROVEL_Color.Blue ;
      ColorsInternal[3] = DRAROVEL_Color.Fuchsia ;
      ColorsInternal[4] = DRAROVEL_Color.Aqua ;
      ColorsInternal[5] = DRAROVEL_Color.Green ;
      ColorsInternal[6] = DRAROVEL_Color.White ;
      ColorsInternal[7] = DRAROVEL_Color.Black ;
      ColorsInternal[8] = DRAROVEL_Color.None ;
    }

    #endregion

    #region Public

    /// <summary>
    ///   Assign parameters from other object.
    /// </summary>
    public override void Assign( LorlaRel.RTL.TPersistent _source )
    {
      // Assign also goes through CreateNew, so it writes to the per-shape copy when there is
      // one.
      DRAROVEL_ParamsChart prm = CreateNew() as DRAROVEL_ParamsChart ;
      prm.AssignInternal( _source ) ;
    }

    /// <summary>
    ///   Load parameters from configuration.
    /// </summary>
    public override void LoadFromConfig( DRAROVEL_ConfigAbstract _cfg )
    {
      DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;

      oCfgBkp = _cfg as DRAROVEL_Config ;
      if ( __Global.kVx( _cfg ) ) {
        // Each value is read through its property setter with the current value as fallback, so
        // every assignment goes through CreateNew and Touch.
        Style      = cfg.ReadChart  ( "Chart.Style"     , Style      ) ;
        Size       = cfg.ReadInteger( "Chart.Size"      , Size       ) ;
        Values     = cfg.ReadString ( "Chart.Values"    , Values     ) ;
        Colors     = cfg.ReadString ( "Chart.Colors"    , Colors     ) ;
        Legend     = cfg.ReadString ( "Chart.Legend"    , Legend     ) ;
        ShowLegend = cfg.ReadBoolean( "Chart.ShowLegend", ShowLegend ) ;
      }
      if ( __Global.JVl( _cfg ) ) {
        Style      = cfg.ReadChart  ( "Chart.Style"     , Style      ) ;
        // This branch reads Size as text, so the stored size goes through fset_SizeAsText parsing
        // instead of being read as an integer; if both tests pass, this later read wins.
        SizeAsText = cfg.ReadString ( "Chart.Size"      , SizeAsText ) ;
        Values     = cfg.ReadString ( "Chart.Values"    , Values     ) ;
        Colors     = cfg.ReadString ( "Chart.Colors"    , Colors     ) ;
        Legend     = cfg.ReadString ( "Chart.Legend"    , Legend     ) ;
        ShowLegend = cfg.ReadBoolean( "Chart.ShowLegend", ShowLegend ) ;
      }
      // oCfgBkp is set only while reading, which makes the config available to the setters called
      // during the load.
      oCfgBkp = null ;
    }

    /// <summary>
    ///   Save parameters to configuration.
    /// </summary>
    public override void SaveToConfig( DRAROVEL_ConfigAbstract _cfg )
    {
      DRAROVEL_ParamsChart def ;

      // The default is a fresh chart when this is the root section's own chart, and otherwise the
      // root's chart, so a per-shape copy is written relative to the shared settings.
      if ( ( GetRoot() as DRAROVEL_ParamsSectionVector ).Chart == this )
        def = new DRAROVEL_ParamsChart() ;
      else
        def = ( GetRoot() as DRAROVEL_ParamsSectionVector ).Chart ;

      try {
        DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;
        if ( __Global.kVx( _cfg ) ) {
          cfg.WriteChart  ( "Chart.Style"     , Style, def.Style ) ;
          cfg.WriteInteger( "Chart.Size"      , __Global.TVZ( Size ), def.Size ) ;
          cfg.WriteString ( "Chart.Values"    , Values, def.Values ) ;
          cfg.WriteString ( "Chart.Colors"    , Colors, def.Colors ) ;
          cfg.WriteString ( "Chart.Legend"    , Legend, def.Legend ) ;
          cfg.WriteBoolean( "Chart.ShowLegend", ShowLegend, def.ShowLegend ) ;
        }
        if ( __Global.JVl( _cfg ) ) {
          cfg.WriteChart  ( "Chart.Style"     , Style, def.Style ) ;
          // This branch stores the size in its text form, matching the string read in
          // LoadFromConfig.
          cfg.WriteString ( "Chart.Size"      , SizeAsText, def.SizeAsText ) ;
          cfg.WriteString ( "Chart.Values"    , Values, def.Values ) ;
          cfg.WriteString ( "Chart.Colors"    , Colors, def.Colors ) ;
          cfg.WriteString ( "Chart.Legend"    , Legend, def.Legend ) ;
          cfg.WriteBoolean( "Chart.ShowLegend", ShowLegend, def.ShowLegend ) ;
        }
      }
      finally {
        // Same test as at the start, so only the temporary default chart is freed and the root's
        // chart is left alone.
        if ( ( GetRoot() as DRAROVEL_ParamsSectionVector ).Chart == this ) {
          object obj = def ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
    }

    /// <summary>
    ///   Meta class of the object.
    /// </summary>
    public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
    {
      return DRAROVEL_ParamsChart.MetaClass.Instance ;
    }

    #endregion

    #region Properties

    /// <summary>
    ///   Chart style.
    /// </summary>
    public DRAROVEL_ChartStyle Style
    {
      get { return FStyle ; }
      set { fset_Style( value ) ; }
    }

    /// <summary>
    ///   Chart size.
    /// </summary>
    public int Size
    {
      get { return FSize ; }
      set { fset_Size( value ) ; }
    }

    /// <summary>
    ///   Chart size as text.
    /// </summary>
    public string SizeAsText
    {
      get { return fget_SizeAsText() ; }
      set { fset_SizeAsText( value ) ; }
    }

    /// <summary>
    ///   Chart values separated by colons.
    /// </summary>
    public string Values
    {
      get { return fget_Values() ; }
      set { fset_Values( value ) ; }
    }

    /// <summary>
    ///   Chart colors separated by commas.
    /// </summary>
    public string Colors
    {
      get { return fget_Colors() ; }
      set { fset_Colors( value ) ; }
    }

    /// <summary>
    ///   Chart legend separated by colons.
    /// </summary>
    public string Legend
    {
      get { return FLegend ; }
      set { fset_Legend( value ) ; }
    }

    #endregion
  }

  /// <summary>
  ///   Section parameters.
  /// </summary>
  public class DRAROVEL_ParamsSection : DRAROVEL_ParamsAbstract
  {
    #region fields

    /// <summary>
    /// Shape of the section, passed to GetFieldFloat by fget_FalseZ; the Shape setter assigns it
    /// without calling Touch.
    /// </summary>
    internal object                   FShape ;
    internal string                   FStyle ;
    internal bool                     FVisible ;
    /// <summary>
    /// Level limits default to the full ±1.7e+308 range; every scale or zoom setter resets them to
    /// that range.
    /// </summary>
    internal double                   FMinLevel ;
    internal double                   FMaxLevel ;
    internal double                   FMinScale ;
    internal double                   FMaxScale ;
    internal double                   FMinZoom ;
    internal double                   FMaxZoom ;
    internal string                   FLegend ;
    internal DRAROVEL_3DNormalizationType FNormalizedZ ;
    internal double                   FScaleZ ;
    internal double                   FFalseZ ;
    /// <summary>
    /// Field link for FalseZ: doDestroy frees it and Assign copies it through assignEx.
    /// </summary>
    internal DRAROVEL_ParamsField         FFalseZEx ;
    internal string                   FFalseZAsText ;

    /// <summary>
    ///   Internal index of the section.
    /// </summary>
    public int InternalIndex ;

    #endregion

    #region nested_types

    /// <summary>
    ///   Meta class of DRAROVEL_ParamsSection.
    /// </summary>
    public class MetaClass : DRAROVEL_ParamsAbstract.MetaClass
    {
      /// <summary>
      ///   Shared instance.
      /// </summary>
      public static readonly DRAROVEL_ParamsSection.MetaClass Instance ;

      /// <summary>
      ///   Constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      static MetaClass()
      {
        Instance = new DRAROVEL_ParamsSection.MetaClass() ;
      }

      /// <summary>
      ///   Type created by this meta class.
      /// </summary>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_ParamsSection ) ;
      }

      /// <summary>
      ///   Create new instance.
      /// </summary>
      public override object @new()
      {
        return new DRAROVEL_ParamsSection() ;
      }
    }

    #endregion

    #region Private

    internal void fset_Style( string _value )
    {
      if ( FStyle == _value )
        return ;
      FStyle = _value ;
      Touch() ;
    }

    internal void fset_Visible( bool _value )
    {
      if ( FVisible == _value )
        return ;
      FVisible = _value ;
      Touch() ;
    }

    internal void fset_MinLevel( double _value )
    {
      if ( __Global.GisIsSameValue( FMinLevel, _value ) )
        return ;
      FMinLevel = _value ;
      Touch() ;
    }

    internal void fset_MaxLevel( double _value )
    {
      if ( __Global.GisIsSameValue( FMaxLevel, _value ) )
        return ;
      FMaxLevel = _value ;
      Touch() ;
    }

    internal void fset_MinScale( double _value )
    {
      // The level range is reset before the equality check, so even setting the same scale clears
      // any level limits, and in that case without a Touch.
      FMinLevel = -1.7e+308 ;
      FMaxLevel =  1.7e+308 ;
      if ( __Global.GisIsSameValue( FMinScale, _value ) )
        return ;
      FMinScale = _value ;
      Touch() ;
    }

    internal void fset_MaxScale( double _value )
    {
      FMinLevel = -1.7e+308 ;
      FMaxLevel =  1.7e+308 ;
      if ( __Global.GisIsSameValue( FMaxScale, _value ) )
        return ;
      FMaxScale = _value ;
      Touch() ;
    }

    internal void fset_MinZoom( double _value )
    {
      // Zoom setters reset the level range in the same way, so level limits do not survive a later
      // scale or zoom assignment.
      FMinLevel = -1.7e+308 ;
      FMaxLevel =  1.7e+308 ;
      if ( __Global.GisIsSameValue( FMinZoom, _value ) )
        return ;
      FMinZoom = _value ;
      Touch() ;
    }

    internal void fset_MaxZoom( double _value )
    {
      FMinLevel = -1.7e+308 ;
      FMaxLevel =  1.7e+308 ;
      if ( __Global.GisIsSameValue( FMaxZoom, _value ) )
        return ;
      FMaxZoom = _value ;
      Touch() ;
    }

    internal void fset_Legend( string _value )
    {
      if ( FLegend == _value )
        return ;
      FLegend = _value ;
      Touch() ;
    }

    internal virtual void fset_NormalizedZ( DRAROVEL_3DNormalizationType _value )
    {
      if ( _value == FNormalizedZ )
        return ;
      FNormalizedZ = _value ;
      Touch() ;
    }

    internal virtual void fset_ScaleZ( double _value )
    {
      if ( _value == FScaleZ )
        return ;
      FScaleZ = _value ;
      Touch() ;
    }

    internal double fget_FalseZ()
    {
      // The value comes from GetFieldFloat with the shape, the stored number and the field link,
      // so it can differ from FFalseZ.
      return __Global.GetFieldFloat( Shape, FFalseZ, FFalseZEx ) ;
    }

    internal virtual void fset_FalseZ( double _value )
    {
      if ( _value == FFalseZ )
        return ;
      FFalseZ = _value ;
      // A numeric set discards the text form, so FalseZAsText is afterwards rebuilt from the
      // number.
      FFalseZAsText = "" ;
      Touch() ;
    }

    internal string fget_FalseZAsText()
    {
      return __Global.ConstructParamFloatSize( FFalseZAsText, FalseZ, FFalseZEx ) ;
    }

    internal virtual void fset_FalseZAsText( string _value )
    {
      // val starts at the current computed FalseZ; ParseParamFloatSize may update it and the field
      // link by ref.
      double val = FalseZ ;
      try {
        __Global.ParseParamFloatSize( this, _value, ref val, ref FFalseZEx ) ;
        // FalseZ is set before the text because its setter clears FFalseZAsText. When the number
        // is unchanged the setter returns early, so only the text is stored and Touch is not
        // called.
        FalseZ = val ;
        FFalseZAsText = _value ;
      }
      catch ( Exception ) {
        DRAROVEL_Logger.AsWarning( "Bad FalseZ", "\"" + _value + "\"" ) ;
      }
    }

    #endregion

    #region Protected

    /// <summary>
    ///   Destroy an instance.
    /// </summary>
    protected internal override void doDestroy()
    {
      // FreeObject takes its argument by ref, so its result is written back into FFalseZEx before
      // the base destroys the rest.
      object obj = FFalseZEx ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FFalseZEx = (DRAROVEL_ParamsField)obj ;
      base.doDestroy() ;
    }

    #endregion

    #region Constructor

    /// <summary>
    ///   Constructor.
    /// </summary>
    public DRAROVEL_ParamsSection()
    {
      FShape        = null ;
      FVisible      = true ;
      // Scale and zoom default to the range 0 to 1.7e+308 and levels to the full signed range;
      // SaveToConfig treats these as unset.
      FMinLevel     = -1.7e+308 ;
      FMaxLevel     =  1.7e+308 ;
      FMinScale     = 0 ;
      FMaxScale     = 1.7e+308 ;
      FMinZoom      = 0 ;
      FMaxZoom      = 1.7e+308 ;
      FLegend       = "" ;
      FScaleZ       = 1 ;
      FNormalizedZ  = DRAROVEL_3DNormalizationType.Off ;
      FFalseZ       = 0 ;
      FFalseZAsText = "" ;
    }

    #endregion

    #region Public

    /// <summary>
    ///   Assign parameters from other object.
    /// </summary>
    public override void Assign( LorlaRel.RTL.TPersistent _source )
    {
      LorlaRel.RTL.TPersistent src ;

      // A null source resets all settings to the constructor defaults through a temporary section
      // that the finally block frees.
      if ( _source == null )
        src = new DRAROVEL_ParamsSection() ;
      else
        src = _source ;

      try {
        if ( src is DRAROVEL_ParamsSection ) {
          DRAROVEL_ParamsSection section = src as DRAROVEL_ParamsSection ;
          // Fields are set directly, bypassing the setters: no Touch is called, and copying scale
          // or zoom does not reset the copied levels. FalseZ and FalseZAsText are read through
          // getters, so computed values are copied.
          FStyle        = section.Style ;
          FVisible      = section.Visible ;
          FMinLevel     = section.MinLevel ;
          FMaxLevel     = section.MaxLevel ;
          FMinScale     = section.MinScale ;
          FMaxScale     = section.MaxScale ;
          FMinZoom      = section.MinZoom ;
          FMaxZoom      = section.MaxZoom ;
          FLegend       = section.Legend ;
          FNormalizedZ  = section.NormalizedZ ;
          FScaleZ       = section.ScaleZ ;
          FFalseZ       = section.FalseZ ;
          FFalseZAsText = section.FalseZAsText ;
          DRAROVEL_ParamsField.assignEx( this, ref FFalseZEx, section.FFalseZEx ) ;
        }
        base.Assign( src ) ;
      }
      finally {
        if ( src != _source ) {
          object obj = src ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
    }

    /// <summary>
    ///   Load parameters from configuration.
    /// </summary>
    public override void LoadFromConfig( DRAROVEL_ConfigAbstract _cfg )
    {
      double      tmp ;
      DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;

      oCfgBkp = _cfg as DRAROVEL_Config ;
      if ( __Global.isConfigAnyVersion( _cfg ) ) {
        Style    = cfg.ReadString ( "Style"   , Style    ) ;
        Visible  = cfg.ReadBoolean( "Visible" , Visible  ) ;
        // Zoom and scale are read before the levels because their setters reset the level range;
        // reading MinLevel and MaxLevel last keeps the stored levels.
        MinZoom  = cfg.ReadFloat  ( "MinZoom" , MinZoom  ) ;
        MaxZoom  = cfg.ReadFloat  ( "MaxZoom" , MaxZoom  ) ;
        MinScale = cfg.ReadFloat  ( "MinScale", MinScale ) ;
        MaxScale = cfg.ReadFloat  ( "MaxScale", MaxScale ) ;
        MinLevel = cfg.ReadFloat  ( "MinLevel", MinLevel ) ;
        MaxLevel = cfg.ReadFloat  ( "MaxLevel", MaxLevel ) ;
        Legend   = cfg.ReadString ( "Legend"  , Legend   ) ;
      }
      if ( __Global.kVx( _cfg ) ) {
        NormalizedZ = cfg.ReadNormalized( "NormalizedZ", NormalizedZ ) ;
        ScaleZ      = cfg.ReadFloat     ( "ScaleZ"     , ScaleZ      ) ;
        FalseZ      = cfg.ReadFloat     ( "FalseZ"     , FalseZ      ) ;
        // FalseZ is read as a number first, then readFromConfig may fill the field link and its
        // text under the FalseZEx key.
        DRAROVEL_ParamsField.readFromConfig( this, ref FFalseZEx, _cfg, "FalseZEx",
                                         FFalseZEx, ref FFalseZAsText ) ;
      }
      if ( __Global.JVl( _cfg ) ) {
        NormalizedZ  = cfg.ReadNormalized( "NormalizedZ", NormalizedZ  ) ;
        ScaleZ       = cfg.ReadFloat     ( "ScaleZ"     , ScaleZ       ) ;
        // This branch reads FalseZ as text, so it goes through fset_FalseZAsText parsing.
        FalseZAsText = cfg.ReadString    ( "FalseZ"     , FalseZAsText ) ;
      }
      oCfgBkp = null ;

      // Very large stored maximum scales, above 1e+30, are normalised to the 1.7e+308 marker for
      // "no limit". The field is set, because the MaxScale setter would clear the levels read
      // above.
      if ( MaxScale > 1e+30 )
        FMaxScale = 1.7e+308 ;

      // Zoom and scale bounds are compared by absolute value and swapped through the setters.
      // Example: MinZoom −5 and MaxZoom 3 become MinZoom 3 and MaxZoom −5. Because those setters
      // reset the level range, a zoom or scale swap discards the levels just read.
      if ( LorlaRel.RTL.__Global.Abs( MinZoom ) > LorlaRel.RTL.__Global.Abs( MaxZoom ) ) {
        tmp     = MinZoom ;
        MinZoom = MaxZoom ;
        MaxZoom = tmp ;
      }

      if ( LorlaRel.RTL.__Global.Abs( MinScale ) > LorlaRel.RTL.__Global.Abs( MaxScale ) ) {
        tmp      = MinScale ;
        MinScale = MaxScale ;
        MaxScale = tmp ;
      }

      // Levels are compared signed, and this swap uses the level setters, which leave scale and
      // zoom alone.
      if ( MinLevel > MaxLevel ) {
        tmp      = MinLevel ;
        MinLevel = MaxLevel ;
        MaxLevel = tmp ;
      }
    }

    /// <summary>
    ///   Save parameters to configuration.
    /// </summary>
    public override void SaveToConfig( DRAROVEL_ConfigAbstract _cfg )
    {
      DRAROVEL_ParamsSection def ;
      // 8.5e+307 is half of 1.7e+308, so a bound counts as set only when it is well inside the
      // full range. Example: MinLevel 3 with the default MaxLevel gives levelSet true.
      bool levelSet = MinLevel > -8.5e+307 || MaxLevel < 8.5e+307 ;
      bool scaleSet = MinScale != 0 || MaxScale < 8.5e+307 ;
      bool zoomSet  = MinZoom  != 0 || MaxZoom  < 8.5e+307 ;

      // The default is a fresh section when there is no owner or this is the owner's first item;
      // later sections are compared against item 0.
      if ( oOwner == null || oOwner.getItem( 0 ) == this )
        def = new DRAROVEL_ParamsSection() ;
      else
        def = oOwner.getItem( 0 ) ;

      try {
        DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;
        if ( __Global.isConfigAnyVersion( _cfg ) ) {
          cfg.WriteString( "Style", Style, def.Style ) ;
          // Visible is passed with its opposite as the default, so value and default never match.
          if ( Visible )
            cfg.WriteBoolean( "Visible", Visible, false ) ;
          else
            cfg.WriteBoolean( "Visible", Visible, true ) ;

          // All six range keys are first written with value and default equal; afterwards at most
          // one group is written again with defaults that differ.
          cfg.WriteFloat( "MinLevel", -1.7e+308, -1.7e+308 ) ;
          cfg.WriteFloat( "MaxLevel",  1.7e+308,  1.7e+308 ) ;
          cfg.WriteFloat( "MinScale",  0       ,  0        ) ;
          cfg.WriteFloat( "MaxScale",  1.7e+308,  1.7e+308 ) ;
          cfg.WriteFloat( "MinZoom" ,  0       ,  0        ) ;
          cfg.WriteFloat( "MaxZoom" ,  1.7e+308,  1.7e+308 ) ;

          // Priority is levels, then scale, then zoom: when levels are set, scale and zoom are not
          // written again even if they are set too. The zoom group also rewrites levels and scale
          // at their full-range values against a default of −1.
          if ( levelSet ) {
            cfg.WriteFloat( "MinLevel", MinLevel, -128 ) ;
            cfg.WriteFloat( "MaxLevel", MaxLevel,  128 ) ;
          }
          else if ( scaleSet ) {
            cfg.WriteFloat( "MinScale", MinScale, -1 ) ;
            cfg.WriteFloat( "MaxScale", MaxScale, -1 ) ;
          }
          else if ( zoomSet ) {
            cfg.WriteFloat( "MinLevel", -1.7e+308, -1 ) ;
            cfg.WriteFloat( "MaxLevel",  1.7e+308, -1 ) ;
            cfg.WriteFloat( "MinScale",  0       , -1 ) ;
            cfg.WriteFloat( "MaxScale",  1.7e+308, -1 ) ;
            cfg.WriteFloat( "MinZoom" ,  MinZoom , -1 ) ;
            cfg.WriteFloat( "MaxZoom" ,  MaxZoom , -1 ) ;
          }
        }
        if ( __Global.kVx( _cfg ) ) {
          cfg.WriteString    ( "Legend"     , Legend     , def.Legend      ) ;
          cfg.WriteNormalized( "NormalizedZ", NormalizedZ, def.NormalizedZ ) ;
          cfg.WriteFloat     ( "ScaleZ"     , ScaleZ     , def.ScaleZ      ) ;
          // This branch writes FalseZ as a number plus the field link; the other branch stores
          // only its text form.
          cfg.WriteFloat     ( "FalseZ"     , FalseZ     , def.FalseZ      ) ;
          DRAROVEL_ParamsField.writeToConfig( _cfg, "FalseZEx", FFalseZEx ) ;
        }
        if ( __Global.JVl( _cfg ) ) {
          cfg.WriteString    ( "Legend"     , Legend      , def.Legend       ) ;
          cfg.WriteNormalized( "NormalizedZ", NormalizedZ , def.NormalizedZ  ) ;
          cfg.WriteFloat     ( "ScaleZ"     , ScaleZ      , def.ScaleZ       ) ;
          cfg.WriteString    ( "FalseZ"     , FalseZAsText, def.FalseZAsText ) ;
        }
      }
      finally {
        // Frees def only under the same condition that created it.
        if ( oOwner == null || oOwner.getItem( 0 ) == this ) {
          object obj = def ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
    }

    /// <summary>
    ///   Meta class of the object.
    /// </summary>
    public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
    {
      return DRAROVEL_ParamsSection.MetaClass.Instance ;
    }

    #endregion

    #region Properties

    /// <summary>
    ///   Shape to which the section belongs.
    /// </summary>
    public object Shape
    {
      get { return FShape ; }
      set { FShape = value ; }
    }

    /// <summary>
    ///   Style name.
    /// </summary>
    public string Style
    {
      get { return FStyle ; }
      set { fset_Style( value ) ; }
    }

    /// <summary>
    ///   Visibility of the section.
    /// </summary>
    public bool Visible
    {
      get { return FVisible ; }
      set { fset_Visible( value ) ; }
    }

    /// <summary>
    ///   Minimum visible level.
    /// </summary>
    public double MinLevel
    {
      get { return FMinLevel ; }
      set { fset_MinLevel( value ) ; }
    }

    /// <summary>
    ///   Maximum visible level.
    /// </summary>
    public double MaxLevel
    {
      get { return FMaxLevel ; }
      set { fset_MaxLevel( value ) ; }
    }

    /// <summary>
    ///   Minimum visible scale.
    /// </summary>
    public double MinScale
    {
      get { return FMinScale ; }
      set { fset_MinScale( value ) ; }
    }

    /// <summary>
    ///   Maximum visible scale.
    /// </summary>
    public double MaxScale
    {
      get { return FMaxScale ; }
      set { fset_MaxScale( value ) ; }
    }

    /// <summary>
    ///   Minimum visible zoom.
    /// </summary>
    public double MinZoom
    {
      get { return FMinZoom ; }
      set { fset_MinZoom( value ) ; }
    }

    /// <summary>
    ///   Maximum visible zoom.
    /// </summary>
    public double MaxZoom
    {
      get { return FMaxZoom ; }
      set { fset_MaxZoom( value ) ; }
    }

    /// <summary>
    ///   Legend caption.
    /// </summary>
    public string Legend
    {
      get { return FLegend ; }
      set { fset_Legend( value ) ; }
    }

    /// <summary>
    ///   Z normalization type.
    /// </summary>
    public DRAROVEL_3DNormalizationType NormalizedZ
    {
      get { return FNormalizedZ ; }
      set { fset_NormalizedZ( value ) ; }
    }

    /// <summary>
    ///   Z scale.
    /// </summary>
    public double ScaleZ
    {
      get { return FScaleZ ; }
      set { fset_ScaleZ( value ) ; }
    }

    /// <summary>
    ///   Z offset.
    /// </summary>
    public double FalseZ
    {
      get { return fget_FalseZ() ; }
      set { fset_FalseZ( value ) ; }
    }

    /// <summary>
    ///   Z offset as text.
    /// </summary>
    public string FalseZAsText
    {
      get { return fget_FalseZAsText() ; }
      set { fset_FalseZAsText( value ) ; }
    }

    #endregion
  }
}
