namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Written from its callers (the PVL legend pages LegendSectionPage and T_PanelSections):
  ///   the section's zoom levels, kept per section beside the scales, the same way as MinScale
  ///   and MaxScale. They come from and go to the section parameters' MinLevel and MaxLevel.
  ///   A section uses levels when its parameters hold a level range: setting a scale on the
  ///   parameters resets MinLevel and MaxLevel to -1.7e+308 and 1.7e+308, so a section whose
  ///   levels stand at those values uses scales.
  /// </summary>
  public partial class DRAROVEL_ControlLegendFormMVC_Section
  {
    internal LorlaRel.RTL.TList<bool> FUseLevels = new LorlaRel.RTL.TList<bool>( ) ;
    internal LorlaRel.RTL.TList<double> FMinLevel = new LorlaRel.RTL.TList<double>( ) ;
    internal LorlaRel.RTL.TList<double> FMaxLevel = new LorlaRel.RTL.TList<double>( ) ;

    /// <summary>True when the current section is limited by zoom levels, not by scales.</summary>
    public bool UseLevels
    {
      get { return FUseLevels[oParent.SectionIndex] ; }
      set { FUseLevels[oParent.SectionIndex] = value ; }
    }

    /// <summary>Minimum zoom level of the current section.</summary>
    public double MinLevel
    {
      get { return FMinLevel[oParent.SectionIndex] ; }
      set { FMinLevel[oParent.SectionIndex] = value ; }
    }

    /// <summary>Maximum zoom level of the current section.</summary>
    public double MaxLevel
    {
      get { return FMaxLevel[oParent.SectionIndex] ; }
      set { FMaxLevel[oParent.SectionIndex] = value ; }
    }

    /// <summary>Appends the levels of one section read by SectionRead.</summary>
    internal void levelsRead( DRAROVEL_ParamsSection _ps )
    {
      FMinLevel.Add( _ps.MinLevel ) ;
      FMaxLevel.Add( _ps.MaxLevel ) ;
      FUseLevels.Add( ( _ps.MinLevel != -1.7e+308 ) || ( _ps.MaxLevel != 1.7e+308 ) ) ;
    }

    /// <summary>Removes the levels of the current section, as SectionDelete does.</summary>
    internal void levelsDelete( )
    {
      FUseLevels.RemoveAt( oParent.SectionIndex ) ;
      FMinLevel.RemoveAt( oParent.SectionIndex ) ;
      FMaxLevel.RemoveAt( oParent.SectionIndex ) ;
    }

    /// <summary>Moves the levels of section _src to position _dst, as SectionMove does.</summary>
    internal void levelsMove( int _src, int _dst )
    {
      bool b = FUseLevels[_src] ;
      FUseLevels.RemoveAt( _src ) ;
      FUseLevels.Insert( _dst, b ) ;
      double d = FMinLevel[_src] ;
      FMinLevel.RemoveAt( _src ) ;
      FMinLevel.Insert( _dst, d ) ;
      d = FMaxLevel[_src] ;
      FMaxLevel.RemoveAt( _src ) ;
      FMaxLevel.Insert( _dst, d ) ;
    }

    /// <summary>
    ///   Writes the levels of section _index to the live section, after its scales: the scale
    ///   setters reset the levels, so a section that uses levels gets them back here.
    /// </summary>
    internal void levelsWrite( int _index )
    {
      if ( FUseLevels[_index] ) {
        oParent.currentSection.MinLevel = FMinLevel[_index] ;
        oParent.currentSection.MaxLevel = FMaxLevel[_index] ;
      }
    }
  }
}
