/*
 * Holds one legend entry, which is a layer, a hierarchy group or a params section of a viewer, and
 * works out how many rows and features that entry adds to a legend. Layer and group entries keep
 * only names and look up the live objects through the viewer on each read, so Checked, Layer and
 * Group follow the viewer's current state. Params entries keep the section object itself and run
 * CalculateData from their constructor. CheckZoom first decides whether the section is visible at
 * the viewer's current level, scale or zoom. The vector or pixel helpers then add up counts in a
 * LegendItemTotals struct passed by reference, setting the item's render flags and chart fields
 * through it along the way.
 */
namespace LorlaRel.RENNORIX {
  using System ;
  using System.Text ;

  using LorlaRel.RTL ;

  /// <summary>
  /// Data class for DRAROVEL_LegendViewer items.
  /// </summary>
  public class DRAROVEL_LegendItemData
  {
    #region Private fields
      /// <summary>
      /// Viewer used to resolve layer and group names; CheckZoom also reads its level, scale and
      /// zoom from it. CleanData sets it to null, and every constructor then assigns it.
      /// </summary>
      internal IGIS_Viewer    oviewer               ;
      /// <summary>
      /// Root layer name for a sublayer entry. fget_Layer searches under this layer, and IsSubLayer
      /// tests it with IsStringEmpty.
      /// </summary>
      internal String         oroot                 ;
      /// <summary>
      /// Checked state used only for entry types other than Layer and Params; those two read and
      /// write the live layer or section instead. CleanData starts it at true.
      /// </summary>
      internal bool           ochecked              ;
      internal DRAROVEL_LegendItemType otype            ;
      /// <summary>
      /// Holds the params section for Params entries; other entry types leave it null after
      /// CleanData.
      /// </summary>
      internal Object         open                  ;
      internal String         oname                 ;
      internal String         ocaption              ;
      /// <summary>
      /// Row total written by CalculateData. It stays 0 for entries that never run it, and becomes
      /// -1 when a params section fails CheckZoom.
      /// </summary>
      internal int            orows                 ;
      internal int            ofeatures             ;
      internal bool           orendermarker         ;
      internal bool           orenderline           ;
      internal bool           orenderarea           ;
      internal bool           orenderlabel          ;
      /// <summary>
      /// One character per chart slot, built by calcuCharts: '1' for a filled slot and '0' for an
      /// empty one.
      /// </summary>
      internal String         ocharttype            ;
      /// <summary>
      /// Legend captions parsed from the section's Chart.Legend, one per ':'-terminated entry.
      /// </summary>
      internal TList<String>  ochartlegend          ;
    #endregion

    #region Internal fields
    /// <summary>
    /// Dragged by user
    /// </summary>
    public bool IsMoving ;

    /// <summary>
    /// Left position of the node
    /// </summary>
    public int NodeLeft ;

    /// <summary>
    /// Top position of the node
    /// </summary>
    public int NodeTop ;

    /// <summary>
    /// Width of the node
    /// </summary>
    public int NodeWidth ;

    /// <summary>
    /// Height of the node
    /// </summary>
    public int NodeHeight ;
    #endregion

    #region For internal use only
    /// <summary>
    /// Layer entries report the resolved layer's Active flag, or false when the name no longer
    /// resolves. Params entries report the section's Visible flag. Every other type returns the
    /// stored flag.
    /// </summary>
    internal bool fget_Checked()
    {
      DRAROVEL_Layer l ;
      Boolean result = false ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Layer  :
          l = Layer ;
          if ( l != null )
            result = l.Active ;
          break ;

        case DRAROVEL_LegendItemType.Params :
          // This relies on Params items always holding a DRAROVEL_ParamsSection in open, which the
          // params constructor ensures.
          result = ( open as DRAROVEL_ParamsSection ).Visible ;
          break ;

        default :
          result = ochecked ;
          break ;
      }
      return result ;
    }

    /// <summary>
    /// Writes to the same place fget_Checked reads, so each entry type keeps one source of truth
    /// for its checked state.
    /// </summary>
    internal  void fset_Checked( bool _value )
    {
      DRAROVEL_Layer l ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Layer  :
          l = Layer ;
          if ( l != null )
          {
            // An exception from setting Active is not passed on; the code falls back to setting
            // Active to false.
            try {
              l.Active = _value ;
            }
            catch {
              l.Active = false ;
            }
          }
          break ;

        case DRAROVEL_LegendItemType.Params :
          ( open as DRAROVEL_ParamsSection ).Visible = _value ;
          break ;

        default :
          ochecked = _value ;
          break ;
      }
    }

    internal  DRAROVEL_LegendItemType fget_DataType()
    {
      return otype ;
    }

    /// <summary>
    /// Resolves the layer by name on every call and returns null for non-Layer entries. For a
    /// sublayer whose name resolves, a match found under the root layer takes precedence, with the
    /// top-level match as fallback. When the name does not resolve, only the search under the root
    /// is tried, and a missing root gives null.
    /// </summary>
    internal  DRAROVEL_Layer fget_Layer()
    {
      DRAROVEL_Layer lres ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Layer  :
          DRAROVEL_Layer l = ( oviewer.Get( oname ) as DRAROVEL_Layer ) ;
          if ( l != null )
          {
            if ( IsSubLayer )
            {
              lres = FindSubLayer( ( oviewer.Get( oroot ) as DRAROVEL_Layer ) ) ;
              if ( lres == null )
                lres = l ;
            }
            else
              lres = l ;
          }
          else
            lres = FindSubLayer( ( oviewer.Get( oroot ) as DRAROVEL_Layer ) ) ;
          break ;
        default :
          lres = null ;
          break ;
      }
      return lres ;
    }

    /// <summary>
    /// Looks the group up in the viewer's hierarchy by name on every call. The cast yields null if
    /// the found object is not a DRAROVEL_HierarchyGroup, and non-Group entries always get null.
    /// </summary>
    internal  DRAROVEL_HierarchyGroup fget_Group()
    {
      DRAROVEL_HierarchyGroup result ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Group  :
          result = (oviewer.Hierarchy[ oname ] as DRAROVEL_HierarchyGroup);
          break ;

        default :
          result = null ;
          break ;
      }
      return result ;
    }

    internal  DRAROVEL_ParamsSection fget_Params()
    {
      DRAROVEL_ParamsSection result ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Params  :
          result = open as DRAROVEL_ParamsSection ;
          break ;

        default :
          result = null ;
          break ;
      }
      return result ;
    }

    /// <summary>
    /// Layer entries test the resolved layer's class, Params entries test the stored section's
    /// class, and all other types report false. CalculateData uses this result to choose between
    /// the vector and pixel helpers.
    /// </summary>
    internal  bool fget_IsVector()
    {
      DRAROVEL_Layer l ;
      Boolean result = false ;

      switch ( DataType )
      {
        case DRAROVEL_LegendItemType.Layer  :
          l = Layer ;
          if ( ( l != null ) && ( l is DRAROVEL_LayerVector ) )
            result = true ;
          break ;

        case DRAROVEL_LegendItemType.Params :
          if ( ( open != null ) && ( open is DRAROVEL_ParamsSectionVector ) )
            result = true ;
          break ;

        default :
        break;
      }
      return result;
    }

    internal  bool fget_IsSubLayer()
    {
      return !LorlaRel.RTL.__Global.IsStringEmpty( oroot ) ;
    }

    internal  int fget_RowCount()
    {
      return orows ;
    }

    internal  int fget_FeatureCount()
    {
      return ofeatures ;
    }

    /// <summary>
    /// True when at least one of the four flags set by calcuMarkers, calcuLines, calcuAreas or
    /// calcuLabels is on. calcuForVector reads it to decide whether to add a legend caption row.
    /// </summary>
    internal  bool fget_Render()
    {
      return orendermarker || orenderline || orenderarea || orenderlabel ;
    }

    internal  bool fget_RenderMarker()
    {
      return orendermarker ;
    }

    internal  bool fget_RenderLine()
    {
      return orenderline ;
    }

    internal  bool fget_RenderArea()
    {
      return orenderarea ;
    }

    internal  bool fget_RenderLabel()
    {
      return orenderlabel ;
    }

    internal  String fget_ChartMap()
    {
      return ocharttype ;
    }

    internal  String fget_Name()
    {
      return oname ;
    }

    internal  String fget_Caption()
    {
      return ocaption ;
    }

    /// <summary>
    /// Find a sublayer with given name using recursion
    /// </summary>
    /// <param name="_layer">
    /// root layer to start
    /// </param>
    /// <returns>
    /// Found layer, or null
    /// </returns>
    internal  DRAROVEL_Layer FindSubLayer( DRAROVEL_Layer _layer )
    {
      DRAROVEL_Layer tmp ;
      DRAROVEL_Layer found ;
      DRAROVEL_Layer result = null ;

      // Depth-first search that matches each sublayer's Name against this item's oname, not
      // against a parameter. A child is tested before its own descendants are searched, so the
      // first match in list order wins. A null layer or a null SubLayers list gives null.
      if ( _layer != null && _layer.SubLayers != null )
        for ( int i = 0 ; i <= _layer.SubLayers.Count - 1 ; ++i)
        {
          tmp = ( _layer.SubLayers[ i ] as DRAROVEL_Layer ) ;

          // Each entry is cast and then used at once, so every SubLayers element must be a
          // DRAROVEL_Layer.
          if ( tmp.Name == oname )
          {
            result = tmp ;
            break ;
          }
          else
          {
            found = FindSubLayer( tmp ) ;

            if (found != null)
            {
              result = found ;
              break ;
            }
          }
        }
      return result ;
    }

    /// <summary>
    /// Resets the item to the empty state that all five constructors start from before filling in
    /// their own fields. Fields not assigned here keep their default values on a new object.
    /// </summary>
    internal void CleanData()
    {
      oviewer      = null  ;
      oname        = ""    ;

      oroot         = ""    ;
      ochecked      = true  ;
      otype         = DRAROVEL_LegendItemType.Empty ;
      open          = null  ;
      orows         = 0     ;
      ofeatures     = 0     ;
      IsMoving      = false ;

      NodeHeight    = 0     ;
    }

    /// <summary>
    /// Row count starts at -1 and feature count at 0 before the helpers add to them. Example: a
    /// vector section whose only shown legend is a plain marker gives fea 1 and rdr 0, so cnt
    /// becomes -1+2 = 1. The item ends with orows 1 and ofeatures 1.
    /// </summary>
    internal void CalculateData()
    {
      LegendItemTotals t = new LegendItemTotals() ;

      t.jf          = this ;
      t.cnt         = -1 ;
      t.fea         =  0 ;

      // A section that is hidden at the current view skips both helpers, leaving orows at -1 and
      // ofeatures at 0.
      if (CheckZoom( ref t ))
      {
        if (IsVector)
          calcuForVector( ref t ) ;
        else
          calcuForPixel( ref t ) ;
      }

      // The counts are only written back at the end, because the calcu helpers work on the LegendItemTotals
      // copy passed by reference.
      orows         = t.cnt ;
      ofeatures     = t.fea ;
    }
      
    /// <summary>
    /// Marks markers as render-driven only if at least one of size, color, outline width or outline
    /// color equals -268435455 or DRAROVEL_Color.RenderColor, and the section also has a non-empty
    /// render expression and a non-zero Zones or ZonesEx. A render-driven marker adds the absolute
    /// zone counts to rdr and two rows per zone to cnt; otherwise it counts as one plain feature.
    /// Example: Zones 3 and ZonesEx -2 add 5 to rdr and 10 to cnt.
    /// </summary>
    internal static  void calcuMarkers( ref LegendItemTotals _t )
    {
      // When the marker legend is hidden, nothing is counted and orendermarker keeps its earlier
      // value.
      if (!_t.secv.Marker.ShowLegend)
        return ;

      bool def ;
      DRAROVEL_ParamsMarker p1 ;

      p1 = _t.secv.Marker ;
      def = false ;

      def = def || ( p1.Size == -268435455 ) ;
      def = def || ( p1.Color == DRAROVEL_Color.RenderColor ) ;
      def = def || ( p1.OutlineWidth == -268435455 ) ;
      def = def || ( p1.OutlineColor == DRAROVEL_Color.RenderColor ) ;
      def =  ( def && ( _t.secv.Render.Expression != "" ) &&
               ( ( _t.secv.Render.Zones != 0 ) || ( _t.secv.Render.ZonesEx != 0 ) ) );
      if (def)
      {
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx) ;
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones) ;

        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx);
        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones);
      }
      else
        _t.fea = _t.fea + 1 ;

      _t.jf.orendermarker = def ;
    }

    /// <summary>
    /// Same rule as calcuMarkers, tested on line width, color, outline width and outline color; the
    /// result is stored as orenderline.
    /// </summary>
    internal static  void calcuLines( ref LegendItemTotals _t )
    {
      if (!_t.secv.Line.ShowLegend)
        return ;

      bool def ;
      DRAROVEL_ParamsLine p1 ;

      p1 = _t.secv.Line ;
      def = false ;

      def = def || ( p1.Width == -268435455 ) ;
      def = def || ( p1.Color == DRAROVEL_Color.RenderColor ) ;
      def = def || ( p1.OutlineWidth == -268435455 ) ;
      def = def || ( p1.OutlineColor == DRAROVEL_Color.RenderColor ) ;
      def =  ( def && ( _t.secv.Render.Expression != "" ) &&
               ( ( _t.secv.Render.Zones != 0 ) || ( _t.secv.Render.ZonesEx != 0 ) ) );
      if (def)
      {
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx) ;
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones) ;

        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx);
        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones);
      }
      else
        _t.fea = _t.fea + 1 ;

      _t.jf.orenderline = def ;
    }

    /// <summary>
    /// Same rule as calcuMarkers, but areas have no size or width test, only color and the two
    /// outline values; the result is stored as orenderarea.
    /// </summary>
    internal static  void calcuAreas( ref LegendItemTotals _t )
    {
      if (!_t.secv.Area.ShowLegend)
        return ;

      bool def ;
      DRAROVEL_ParamsArea p1 ;

      p1 = _t.secv.Area ;
      def = false ;

      def = def || ( p1.Color == DRAROVEL_Color.RenderColor ) ;
      def = def || ( p1.OutlineWidth == -268435455 ) ;
      def = def || ( p1.OutlineColor == DRAROVEL_Color.RenderColor ) ;
      def =  ( def && ( _t.secv.Render.Expression != "" ) &&
               ( ( _t.secv.Render.Zones != 0 ) || ( _t.secv.Render.ZonesEx != 0 ) ) );
      if (def)
      {
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx) ;
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones) ;

        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx);
        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones);
      }
      else
        _t.fea = _t.fea + 1 ;
      
      _t.jf.orenderarea = def ;
    }

    /// <summary>
    /// Same rule as calcuMarkers, tested on label color, font color and the two outline values; the
    /// result is stored as orenderlabel.
    /// </summary>
    internal static  void calcuLabels( ref LegendItemTotals _t )
    {
      if (!_t.secv.Labels.ShowLegend)
        return ;

      bool def ;
      DRAROVEL_ParamsLabel p1 ;

      p1 = _t.secv.Labels ;
      def = false ;

      def = def || ( p1.Color == DRAROVEL_Color.RenderColor ) ;
      def = def || ( p1.FontColor == DRAROVEL_Color.RenderColor ) ;
      def = def || ( p1.OutlineWidth == -268435455 ) ;
      def = def || ( p1.OutlineColor == DRAROVEL_Color.RenderColor ) ;
      def =  ( def && ( _t.secv.Render.Expression != "" ) &&
               ( ( _t.secv.Render.Zones != 0 ) || ( _t.secv.Render.ZonesEx != 0 ) ) );
      if (def)
      {
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx) ;
        _t.rdr = _t.rdr + LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones) ;

        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.ZonesEx);
        _t.cnt = _t.cnt + 2 * LorlaRel.RTL.__Global.Abs(_t.secv.Render.Zones);
      }
      else
        _t.fea = _t.fea + 1 ;

      _t.jf.orenderlabel = def ;
    }

    /// <summary>
    /// Parses the section's Render.Chart into ocharttype and its Chart.Legend into ochartlegend. If
    /// the chart legend is hidden or Render.Chart is empty, it returns before touching either
    /// field.
    /// </summary>
    internal static  void calcuCharts( ref LegendItemTotals _t )
    {
      int i ;
      int j ;
      StringBuilder s ;
      bool def ;

      if (!_t.secv.Chart.ShowLegend)
        return ;

      if (LorlaRel.RTL.__Global.IsStringEmpty(_t.secv.Render.Chart))
        return;

      _t.jf.ochartlegend = new  TList<String>();

      def            = true ;
      _t.jf.ocharttype = "" ;
      j              = LorlaRel.RTL.__Global.StringLast( _t.secv.Render.Chart ) ;

      // def is true at the start and after each ':'. A ':' met while def is still true adds an
      // empty slot '0'. The first other character after a separator adds a filled slot '1' plus
      // two features and two rows. Example: "a::b" gives "101" and adds 4 to both fea and cnt.
      for ( i = 0 ; i <= j ; ++i )
      {
        switch ( _t.secv.Render.Chart[i] )
        {
          case ':' :
            if (def)
              _t.jf.ocharttype = _t.jf.ocharttype + "0" ;
            
            def = true;
            break;

          default :
            if ( def )
            {
              _t.jf.ocharttype = _t.jf.ocharttype + "1";
              _t.fea        = _t.fea + 2 ;
              _t.cnt        = _t.cnt + 2 ;
              def           = false ;
            }
            break;
        }
      }

      s = new StringBuilder();
      try
      {
      def            = true ;
      j              = LorlaRel.RTL.__Global.StringLast( _t.secv.Chart.Legend ) ;

      // Each ':' closes one entry: it adds an empty string if no characters came since the last
      // separator, and the collected text otherwise. Characters after the last ':' are not added.
      // Example: "x::y:" adds "x", "", "y".
      for ( i = 0 ; i <= j ; ++i )
      {
        switch ( _t.secv.Chart.Legend[i] )
        {
          case ':' :
            if ( def )
              _t.jf.ochartlegend.Add( "" ) ;
            else
              _t.jf.ochartlegend.Add( s.ToString() ) ;
            
            def = true;
            break;

          default :
            if ( def )
            {
              def = false;
              // s is cleared only when a new entry starts, so the previous entry's text stays in
              // it until then.
              s.Length = 0;
            }
           s.Append( _t.secv.Chart.Legend[i] );
            break;
        }
      }
      }
      finally
      {
        object o = s ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      }
    }

    /// <summary>
    /// Runs the four per-kind helpers, which share rdr (zone counts) and fea (plain features), and
    /// then turns these into rows. If no kind is render-driven but plain features exist, they share
    /// two rows together; otherwise each plain feature gets two rows. rdr is then added into fea,
    /// charts add their own counts, and the section Legend adds one more row.
    /// </summary>
    internal  static void calcuForVector( ref LegendItemTotals _t )
    {
      // The cast relies on CalculateData calling this only after IsVector has confirmed a vector
      // section.
      _t.secv     = ( _t.jf.open as DRAROVEL_ParamsSectionVector );
      _t.rdr      = 0;

      calcuMarkers( ref _t ) ;
      calcuLines( ref _t ) ;
      calcuAreas( ref _t ) ;
      calcuLabels( ref _t ) ;

      // Example: plain marker and plain line give fea 2 and rdr 0, so cnt = -1+2 = 1. A marker
      // driven by Zones 3 plus a plain line give cnt -1+6 = 5 and rdr 3; this branch then makes
      // cnt 7, and fea becomes 1+3 = 4.
      if ( ( _t.rdr == 0 ) && ( _t.fea > 0 ) )
        _t.cnt      = _t.cnt + 2;
      else
        _t.cnt      = _t.cnt + 2 * _t.fea;

      _t.fea      = _t.fea + _t.rdr ;

      calcuCharts( ref _t ) ;

      // Render reads the flags the helpers above have just set, so this test must follow them.
      if ( !String.IsNullOrEmpty( _t.secv.Legend ) && ( ( _t.fea > 1 ) || _t.jf.Render ) )
        _t.cnt  = _t.cnt + 1 ;
    }

    /// <summary>
    /// Counts rows for a pixel section. With a legend image, cnt is replaced by the image height
    /// divided by 16, so a height of 80 gives 5. Otherwise each altitude map zone whose tokenized
    /// form has at least four tokens adds one row to the starting -1, so three such zones give 2.
    /// </summary>
    internal static  void calcuForPixel( ref LegendItemTotals _t )
    {
      DRAROVEL_Tokenizer tok ;
      DRAROVEL_ParamsSectionPixel ps ;
      DRAROVEL_ParamsPixel p ;
      int i ;

      ps = _t.jf.open as DRAROVEL_ParamsSectionPixel;
      // This assumes every non-vector Params item holds a DRAROVEL_ParamsSectionPixel.
      p  = ( _t.jf.open as DRAROVEL_ParamsSectionPixel ).Pixel ;

      // A hidden pixel legend returns before fea is set, so the item keeps orows -1 and ofeatures
      // 0.
      if (!p.ShowLegend)
        return ;

      if ( p.LegendImage != null )
        _t.cnt = p.LegendImage.Height / 16 ;
      else
      {
        tok = new DRAROVEL_Tokenizer() ;

        try
        {
          for ( i = 0 ; i < p.AltitudeMapZones.Count ; i++ )
          {
            tok.ExecuteEx( p.AltitudeMapZones[i] ) ;
            if ( tok.Result.Count >= 4 )
              _t.cnt      = _t.cnt + 1 ;
          }
        }
        finally
        {
          // The tokenizer is released in finally so that it is freed even if a zone fails to
          // tokenize.
          object o = tok ;
          LorlaRel.RTL.__Global.FreeObject( ref o ) ;
        }
      }

      _t.fea = 1;
    }

    /// <summary>
    /// Picks one of three visibility tests, depending on which limits the section sets. Level
    /// limits take precedence over scale limits, and zoom limits apply only when neither is set.
    /// Returns true only when the viewer's current state falls inside the chosen range.
    /// </summary>
    internal  static bool CheckZoom( ref LegendItemTotals _t )
    {
        DRAROVEL_ParamsSection  p ;
        Double              v ;
        Double              mmin;
        Double              mmax;
        Int32               d ;
        Int32               dmin;
        Int32               dmax;
        Boolean              result ;

        result = false ;
        p      = ( _t.jf.open as DRAROVEL_ParamsSection ) ;

        if ( ( p.MinLevel > -8.5e+307 ) || ( p.MaxLevel < 8.5e+307 ) )
        {
          // The level is snapped to steps of 0.001 with RoundS. It must satisfy MinLevel <= v <
          // MaxLevel, and a value that GisIsSameValue judges equal to MaxLevel is also rejected.
          v = LorlaRel.RTL.__Global.RoundS( _t.jf.oviewer.Level / 0.001) * 0.001;
          if (v < p.MinLevel)
            return result ;

          if (v > p.MaxLevel)
            return result;

          if (__Global.GisIsSameValue(v, p.MaxLevel))
            return result ;
        }
        else if ( ( p.MinScale > 0 ) || ( p.MaxScale < 8.5e+307 ) )
        {
          v       = _t.jf.oviewer.ScaleAsFloat ;
          mmin    = p.MinScale ;
          mmax    = p.MaxScale ;

          // A scale of 0 means no limit: Int32.MaxValue stands in for a missing minimum and 0 for a
          // missing maximum. Scales are compared
          // as rounded denominators, so a larger d is a smaller scale. For example, MinScale
          // 1/10000 gives dmin 10000.
          if ( __Global.GisIsSameValue(mmin, 0) )
            dmin = Int32.MaxValue ;
          else
            dmin = (Int32)LorlaRel.RTL.__Global.RoundS( 1 / mmin ) ;

          if ( __Global.GisIsSameValue(mmax, 0) )
            dmax = 0 ;
          else
            dmax = (Int32)LorlaRel.RTL.__Global.RoundS( 1 / mmax ) ;

          // Example: viewer scale 1/5000 gives d 5000, and MinScale 1/10000 with MaxScale 1/1000
          // give dmin 10000 and dmax 1000. Since 1000 < 5000 <= 10000, the section stays visible.
          d       = (Int32)LorlaRel.RTL.__Global.RoundS( 1 / v ) ;

          // The section is shown only while dmax < d <= dmin. A zero MaxScale makes dmax 0 and so
          // sets no upper limit.
          if ( d > dmin )
            return result ;

          if ( d <= dmax )
            return result ;
        }
        else
        {
          // A negative MinZoom or MaxZoom is compared by its absolute value against Zoom; a
          // non-negative one is compared against ZoomEx. The section is visible only when the
          // value is at or above the minimum and below the maximum.
          v = p.MinZoom;
          if (v < 0)
          {
            if (_t.jf.oviewer.Zoom < LorlaRel.RTL.__Global.Abs(v))
              return result;
          }
          else
          {
            if (_t.jf.oviewer.ZoomEx < v)
              return result ;
          }

          v = p.MaxZoom;
          if (v < 0)
          {
            if (_t.jf.oviewer.Zoom >= LorlaRel.RTL.__Global.Abs(v))
              return result;
          }
          else
          {
            if (_t.jf.oviewer.ZoomEx >= v)
              return result;
          }
        }
        result = true ;
        return result ;
    }
    #endregion
    /// <summary>
    /// Accumulator passed by reference through the static helpers so they all update one shared set
    /// of counts. jf points back to the item whose render flags and chart fields the helpers set,
    /// and secv is filled only by calcuForVector.
    /// </summary>
    internal struct LegendItemTotals {

      public DRAROVEL_ParamsSectionVector secv ;
      /// <summary>
      /// Sum of the absolute Zones and ZonesEx counts from each render-driven kind.
      /// </summary>
      public int                      rdr  ;
      /// <summary>
      /// Row count, starting at -1 in CalculateData.
      /// </summary>
      public int                      cnt  ;
      /// <summary>
      /// Feature count; calcuForVector later adds rdr to it.
      /// </summary>
      public int                      fea  ;

      #region fields for alias support

      public DRAROVEL_LegendItemData jf;
      #endregion
    };

    #region Properties

    /// <summary>
    /// State of the legend data item
    /// </summary>
    public bool Checked {
      get { return fget_Checked() ;  }
      set { fset_Checked( value )   ; }
    }

    /// <summary>
    /// Type of the legend data item
    /// </summary>
    public DRAROVEL_LegendItemType DataType {
      get { return fget_DataType() ;  }
    }

    /// <summary>
    /// Layer if data is a layer type
    /// </summary>
    public DRAROVEL_Layer Layer {
      get { return fget_Layer() ;  }
    }

    /// <summary>
    /// Group if data is a group type
    /// </summary>
    public DRAROVEL_HierarchyGroup Group {
      get { return fget_Group() ;  }
    }

    /// <summary>
    /// Params section if data is a params type
    /// </summary>
    public DRAROVEL_ParamsSection Params {
      get { return fget_Params() ;  }
    }

    /// <summary>
    /// True if layer is a DRAROVEL_LayerVector descendant
    /// </summary>
    public bool IsVector {
      get { return fget_IsVector() ;  }
    }

    /// <summary>
    /// True if layer is a sublayer of another layer
    /// </summary>
    public bool IsSubLayer {
      get { return fget_IsSubLayer() ;  }
    }

    /// <summary>
    /// Number of rows to be included in child legend viewer
    /// </summary>
    public int RowCount {
      get { return fget_RowCount() ;  }
    }

    /// <summary>
    /// Number of features to be included in child legend viewer
    /// </summary>
    public int FeatureCount {
      get { return fget_FeatureCount() ;  }
    }

    /// <summary>
    /// True if already has legend data
    /// </summary>
    public bool Render {
      get { return fget_Render() ;  }
    }

    /// <summary>
    /// True if already has legend data for marker
    /// </summary>
    public bool RenderMarker {
      get { return fget_RenderMarker() ;  }
    }

    /// <summary>
    /// True if already has legend data for line
    /// </summary>
    public bool RenderLine {
      get { return fget_RenderLine() ;  }
    }

    /// <summary>
    /// True if already has legend data for area
    /// </summary>
    public bool RenderArea {
      get { return fget_RenderArea() ;  }
    }

    /// <summary>
    /// True if already has legend data for label
    /// </summary>
    public bool RenderLabel {
      get { return fget_RenderLabel() ;  }
    }

    /// <summary>
    /// Charting/Mapping symbols
    /// </summary>
    public String ChartMap {
      get { return fget_ChartMap() ;  }
    }

    /// <summary>
    /// Name of basic object, depending on type, could be
    /// - DRAROVEL_Layer.Name
    /// - DRAROVEL_HierarchyGroup.Name
    /// - params.Name
    /// </summary>
    public String Name {
      get { return fget_Name() ;  }
    }

    /// <summary>
    /// Caption of basic object, depending on type, could be
    /// - DRAROVEL_Layer.Caption
    /// - DRAROVEL_HierarchyGroup.Caption
    /// - params.Caption
    /// </summary>
    public String Caption {
      get { return fget_Caption() ;  }
    }

    /// <summary>
    ///  Charting/Mapping symbols legend
    /// </summary>
    public TList<String> ChartLegend {
      // Null until calcuCharts runs with a shown chart legend and a non-empty Render.Chart.
      get { return ochartlegend;  }
    }
    #endregion // Properties

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public DRAROVEL_LegendItemData (
    ) {
      CleanData() ;
      otype    = DRAROVEL_LegendItemType.Empty ;
    }

    /// <summary>
    /// Layer constructor.
    /// </summary>
    /// <param name="_layer">Layer</param>
    /// <param name="_viewer">viewer</param>
    public DRAROVEL_LegendItemData (
          DRAROVEL_Layer _layer  ,
          IGIS_Viewer _viewer
          ) {
      CleanData() ;
      otype    = DRAROVEL_LegendItemType.Layer   ;
      oviewer  = _viewer ;
      // Only the layer's name and caption are kept; fget_Layer finds the layer again through the
      // viewer whenever it is read.
      oname    = _layer.Name ;
      ocaption = _layer.Caption ;
    }

    /// <summary>
    /// Layer constructor.
    /// </summary>
    /// <param name="_layer">Layer</param>
    /// <param name="_rootLayer">root Layer name</param>
    /// <param name="_viewer">viewer</param>
    public DRAROVEL_LegendItemData (
          DRAROVEL_Layer _layer ,
          String    _rootLayer ,
          IGIS_Viewer _viewer
          ) {
      CleanData() ;
      otype    = DRAROVEL_LegendItemType.Layer   ;
      oviewer  = _viewer ;
      // A root name that is not empty per IsStringEmpty makes IsSubLayer true, so fget_Layer also
      // searches under this root layer.
      oroot    = _rootLayer ;
      oname    = _layer.Name ;
      ocaption = _layer.Caption ;
    }

    /// <summary>
    /// Hierarchy constructor.
    /// </summary>
    /// <param name="_group">Group</param>
    /// <param name="_viewer">viewer</param>
    public DRAROVEL_LegendItemData (
          IGIS_HierarchyGroup _group ,
          IGIS_Viewer _viewer
          ) {
      CleanData() ;
      otype    = DRAROVEL_LegendItemType.Group   ;
      oname    = _group.Name ;
      ocaption = _group.Caption ;
      oviewer  = _viewer ;
    }

    /// <summary>
    /// Params constructor.
    /// </summary>
    /// <param name="_param">Params</param>
    /// <param name="_viewer">viewer</param>
    public DRAROVEL_LegendItemData (
          DRAROVEL_ParamsSection _param ,
          IGIS_Viewer _viewer
          ) {
      CleanData() ;
      otype     = DRAROVEL_LegendItemType.Params ;
      // The section and the viewer must both be set before CalculateData runs, because CheckZoom
      // and the helpers read open, and CheckZoom also reads the viewer's level, scale and zoom.
      open        = (Object)_param ;
      oviewer    = _viewer ;

      CalculateData() ;
    }
    #endregion // Constructors
  }
}
