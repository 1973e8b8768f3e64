using System.Collections.Generic;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   Base of the pages of the WinForms legend dialog (DRAROVEL_ControlLegendForm): a
  ///   scrolling panel of the dialog with the caption its tree node shows, as its twin
  ///   T_scrollablePanel; a plain page has no preview and reads and writes nothing.
  /// </summary>
  internal class DRAROVEL_ControlLegendPanel : Panel
  {
    /// <summary>Dialog the page belongs to.</summary>
    protected internal DRAROVEL_ControlLegendForm oParentWindow ;
    /// <summary>Caption of the page's tree node.</summary>
    protected internal string FCaption = "" ;

    public DRAROVEL_ControlLegendPanel( DRAROVEL_ControlLegendForm _pwnd ) : base()
    {
      AutoScroll  = true ;
      oParentWindow = _pwnd ;
      BorderStyle = BorderStyle.None ;
    }

    /// <summary>Caption of the page's tree node.</summary>
    public virtual string getButtonCaption()
    {
      return FCaption ;
    }

    /// <summary>Sets the caption of the page's tree node.</summary>
    public virtual void setItemCaption( string _caption )
    {
      FCaption = _caption ;
    }

    /// <summary>Does the page show the preview viewer?</summary>
    public virtual bool isPreview()
    {
      return false ;
    }

    public virtual void Read()
    {
    }

    public virtual void Write()
    {
    }

    public virtual void PreparePreview( IGIS_Viewer _viewer )
    {
    }

    public virtual void UpdatePreview()
    {
    }
  }

  /// <summary>
  ///   The "General" page of the legend dialog. Its editor controls are lost: reading,
  ///   writing or refreshing it raises.
  /// </summary>
  internal class DRAROVEL_ControlLegendEditorGeneral : DRAROVEL_ControlLegendPanel
  {
    public DRAROVEL_ControlLegendEditorGeneral( DRAROVEL_ControlLegendForm _pwnd ) : base( _pwnd )
    {
      FCaption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GENERAL ) ;
    }

    /// <summary>Editor of the layer's parameters on the page (lost).</summary>
    public DRAROVEL_ControlLegendPanel paramsEditor
    {
      get { throw new EGIS_Exception( "lost: the parameters editor of the legend dialog's General page", "", 0 ) ; }
    }

    public void refreshEditor()
    {
      throw new EGIS_Exception( "lost: DRAROVEL_ControlLegendEditorGeneral.refreshEditor", "", 0 ) ;
    }

    public override void Read()
    {
      throw new EGIS_Exception( "lost: DRAROVEL_ControlLegendEditorGeneral.Read", "", 0 ) ;
    }

    public override void Write()
    {
      throw new EGIS_Exception( "lost: DRAROVEL_ControlLegendEditorGeneral.Write", "", 0 ) ;
    }
  }

  /// <summary>
  ///   The "Sections" page of the legend dialog. Its editor controls are lost: refreshing it
  ///   raises.
  /// </summary>
  internal class DRAROVEL_ControlLegendEditorSections : DRAROVEL_ControlLegendPanel
  {
    public DRAROVEL_ControlLegendEditorSections( DRAROVEL_ControlLegendForm _pwnd ) : base( _pwnd )
    {
      FCaption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTIONS ) ;
    }

    public void refreshEditor()
    {
      throw new EGIS_Exception( "lost: DRAROVEL_ControlLegendEditorSections.refreshEditor", "", 0 ) ;
    }
  }

  /// <summary>
  ///   An item page of a section that picks a field from a list (lost).
  /// </summary>
  internal class DRAROVEL_ControlLegendShapeStreamedCB : DRAROVEL_ControlLegendPanel
  {
    public DRAROVEL_ControlLegendShapeStreamedCB( DRAROVEL_ControlLegendForm _pwnd ) : base( _pwnd )
    {
    }

    public void getFieldList()
    {
      throw new EGIS_Exception( "lost: DRAROVEL_ControlLegendShapeStreamedCB.getFieldList", "", 0 ) ;
    }
  }

  /// <summary>
  ///   The item pages of the section selected in the dialog's MVC (cLFMVC.SectionIndex), as
  ///   its twin T_sectionContainer holds its pages: refreshItems reads every page,
  ///   updatePrevious writes every page back, getPanel finds a page by its caption. The pages
  ///   themselves are lost: createItems raises.
  /// </summary>
  internal class DRAROVEL_ControlLegendShapeStreamedList
  {
    private DRAROVEL_ControlLegendForm oParentWindow ;
    private List<DRAROVEL_ControlLegendPanel> lstItems = new List<DRAROVEL_ControlLegendPanel>() ;

    public DRAROVEL_ControlLegendShapeStreamedList( DRAROVEL_ControlLegendForm _pwnd )
    {
      oParentWindow = _pwnd ;
    }

    public int Count
    {
      get { return lstItems.Count ; }
    }

    public DRAROVEL_ControlLegendPanel this[ int _i ]
    {
      get { return lstItems[ _i ] ; }
    }

    /// <summary>Builds the item pages of the selected section (lost).</summary>
    public void createItems()
    {
      throw new EGIS_Exception( "lost: the item pages of the legend dialog's sections (DRAROVEL_ControlLegendShapeStreamedList.createItems)", "", 0 ) ;
    }

    /// <summary>Every page reads the selected section.</summary>
    public void refreshItems()
    {
      for ( int i = 0 ; i < lstItems.Count ; i++ )
        lstItems[ i ].Read() ;
    }

    /// <summary>Every page writes its values back into the section being left.</summary>
    public void updatePrevious()
    {
      for ( int i = 0 ; i < lstItems.Count ; i++ )
        lstItems[ i ].Write() ;
    }

    /// <summary>The page whose caption is the given text, or null.</summary>
    public DRAROVEL_ControlLegendPanel getPanel( string _caption )
    {
      for ( int i = 0 ; i < lstItems.Count ; i++ )
        if ( lstItems[ i ].getButtonCaption() == _caption )
          return lstItems[ i ] ;
      return null ;
    }
  }
}
