using System;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   Legend engine behind the legend control: keeps the tree of layers (or hierarchy groups)
  ///   of the attached viewer, lays it out, draws it through the parent's style calls and
  ///   handles scrolling, selection, activation and dragging.
  /// </summary>
  public class DRAROVEL_Legend : DRAROVEL_BaseObjectDisposable, IGIS_Subscribe
  {
    #region Fields
      private IGIS_LegendParent oParent ;
      private IGIS_Viewer       oViewer ;
      private DRAROVEL_TreeList oNodes ;
      private TList<DRAROVEL_TreeNode> oSelected ;
      private TList<DRAROVEL_TreeNode> oVisible ;
      private bool              bDirty ;
      private int               iUpdateLock ;
      private int               iRowHeight ;
      private int               iFontSize ;
      private int               iMaxWidth ;

      // drag state
      private DRAROVEL_TreeNode oDragNode ;
      private bool              bDragging ;
      private int               iDownX ;
      private int               iDownY ;
      private int               iLastY ;

      private DRAROVEL_LegendIconFactory oIconFactory ;
      private int                        iIconFactorySize ;
      private bool                       bIconFactoryCompact ;
      private DRAROVEL_LegendIconStyle   eIconFactoryStyle ;
    #endregion

    #region Public fields and events
      /// <summary>Size of the expand/collapse marker (at 96 ppi).</summary>
      public int ExpandRectSize = 9 ;
      /// <summary>Size of the check box (at 96 ppi).</summary>
      public int CheckBoxRectSize = 12 ;
      /// <summary>Indent of each tree level (at 96 ppi).</summary>
      public int LevelIndent = 12 ;
      /// <summary>Maximum horizontal scroll position.</summary>
      public int MaxHScroll ;
      /// <summary>Current horizontal scroll position.</summary>
      public int ValHScroll ;
      /// <summary>Distance from the current horizontal position to the right end.</summary>
      public int DifHScroll ;
      /// <summary>Vertical offset of the drawing (zero or negative).</summary>
      public int TopOffset ;
      /// <summary>Total height of the laid-out legend.</summary>
      public int LegendLength ;
      /// <summary>Name used by the print templates.</summary>
      public String InternalName = "" ;
      /// <summary>Renderer used for the layer icons.</summary>
      public DRAROVEL_RendererAbstract Renderer ;
      /// <summary>Dialog options of the layer dialogs.</summary>
      public DRAROVEL_ControlLegendDialogOptions DialogOptions = new DRAROVEL_ControlLegendDialogOptions() ;

      public event DRAROVEL_LayerEvent          LayerParamsChangeEvent ;
      public event DRAROVEL_LayerEvent          LayerActiveChangeEvent ;
      public event DRAROVEL_LayerEvent          LayerSelectEvent ;
      public event DRAROVEL_HierarchyGroupEvent GroupActiveChangeEvent ;
      public event DRAROVEL_HierarchyGroupEvent GroupSelectEvent ;
      public event EventHandler                 OrderChangeEvent ;
    #endregion

    #region Constructor / destructor
      /// <summary>
      ///   Create the engine for a parent control.
      /// </summary>
      public DRAROVEL_Legend( IGIS_LegendParent _parent )
      {
        oParent   = _parent ;
        oSelected = new TList<DRAROVEL_TreeNode>() ;
        oVisible  = new TList<DRAROVEL_TreeNode>() ;
        // The tree list shares oSelected, so node selection lands in this list. FixDataConsistency
        // clears it and hands the same instance to each new tree, so the reference must never be
        // replaced.
        oNodes    = new DRAROVEL_TreeList( oSelected ) ;
        Options   = DRAROVEL_ControlLegendOption.AllowMove   |
                    DRAROVEL_ControlLegendOption.AllowActive |
                    DRAROVEL_ControlLegendOption.AllowExpand |
                    DRAROVEL_ControlLegendOption.AllowParams |
                    DRAROVEL_ControlLegendOption.AllowSelect ;
        Mode      = DRAROVEL_ControlLegendMode.Layers ;
        // At 96 PPI ScaleFactor is 1 and every size is used as given.
        PPI       = 96 ;
        iFontSize = 8 ;
        bDirty    = true ;
      }

      protected internal override void doDestroy()
      {
        // Unsubscribe before dropping the reference, so the viewer stops notifying an engine that
        // is being destroyed.
        if ( oViewer != null )
          oViewer.UnSubscribe( this ) ;
        oViewer = null ;
        if ( oIconFactory != null )
          ( (IDisposable)oIconFactory ).Dispose() ;
        oIconFactory = null ;
        object obj = oNodes ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        oNodes = null ;
        base.doDestroy() ;
      }
    #endregion

    #region Properties
      /// <summary>Attached viewer.</summary>
      public IGIS_Viewer GIS_Viewer
      {
        get { return oViewer ; }
        set
        {
          // Assigning the same viewer again keeps the selection and the scroll position.
          if ( oViewer == value )
            return ;
          if ( oViewer != null )
            oViewer.UnSubscribe( this ) ;
          oViewer = value ;
          // The selection and scroll offset belong to the old tree and are reset. The tree itself
          // is rebuilt at the next update because bDirty is set.
          oSelected.Clear() ;
          TopOffset = 0 ;
          bDirty = true ;
          if ( oViewer == null )
            return ;
          oViewer.Subscribe( this ) ;
          oParent.ControlUpdate() ;
        }
      }

      /// <summary>Layers or hierarchy groups.</summary>
      public DRAROVEL_ControlLegendMode Mode
      {
        get { return eMode ; }
        set { eMode = value ; bDirty = true ; }
      }
      private DRAROVEL_ControlLegendMode eMode ;

      /// <summary>Behaviour options.</summary>
      public DRAROVEL_ControlLegendOption Options
      {
        get { return eOptions ; }
        set { eOptions = value ; bDirty = true ; }
      }
      private DRAROVEL_ControlLegendOption eOptions ;

      /// <summary>If true, layers are listed in drawing order (bottom first).</summary>
      public bool ReverseOrder
      {
        get { return bReverseOrder ; }
        set { bReverseOrder = value ; bDirty = true ; }
      }
      private bool bReverseOrder ;

      /// <summary>If true, icons are drawn at half size.</summary>
      public bool CompactView ;

      /// <summary>Style of the layer icons.</summary>
      public DRAROVEL_LegendIconStyle DrawIconStyle ;

      /// <summary>Resolution of the drawing.</summary>
      public int PPI ;

      /// <summary>PPI relative to 96.</summary>
      public double ScaleFactor
      {
        // This is floating division: PPI 120 gives 1.25.
        get { return PPI / 96.0 ; }
      }

      /// <summary>Selected node.</summary>
      public DRAROVEL_TreeNode SelectedNode
      {
        // The last entry of the selection list counts as the selected node.
        get { return oSelected.Count > 0 ? oSelected[ oSelected.Count - 1 ] : null ; }
        set { selectNode( value ) ; }
      }

      /// <summary>Layer of the selected node.</summary>
      public DRAROVEL_Layer GIS_Layer
      {
        get
        {
          DRAROVEL_TreeNode n = SelectedNode ;
          // A section node has no layer of its own, so the walk climbs to the layer node that owns
          // it.
          while ( n != null && n.Data != null &&
                  n.Data.DataType == DRAROVEL_LegendItemType.Params )
            n = n.Parent ;
          if ( n == null || n.Data == null )
            return null ;
          return n.Data.Layer ;
        }
        set { selectNode( findNode( value, null ) ) ; }
      }

      /// <summary>Layers of the selected nodes.</summary>
      public TObjectList<DRAROVEL_LayerAbstract> GIS_Layers
      {
        get
        {
          TObjectList<DRAROVEL_LayerAbstract> res = new TObjectList<DRAROVEL_LayerAbstract>( false ) ;
          // Nodes whose data carries no layer add nothing to the result.
          for ( int i = 0 ; i < oSelected.Count ; i++ )
            if ( oSelected[i].Data != null && oSelected[i].Data.Layer != null )
              res.Add( oSelected[i].Data.Layer ) ;
          return res ;
        }
        set
        {
          // The previous selection is cleared first. Items that are not DRAROVEL_Layer, or that
          // have no node, are skipped silently.
          oNodes.clearSelected() ;
          if ( value != null )
            for ( int i = 0 ; i < value.Count ; i++ ) {
              DRAROVEL_TreeNode n = findNode( value[i] as DRAROVEL_Layer, null ) ;
              if ( n != null )
                n.Selected = true ;
            }
          oParent.ControlRepaint() ;
        }
      }

      /// <summary>Group of the selected node.</summary>
      public IGIS_HierarchyGroup GIS_Group
      {
        get
        {
          DRAROVEL_TreeNode n = SelectedNode ;
          if ( n == null || n.Data == null || n.Data.DataType != DRAROVEL_LegendItemType.Group )
            return null ;
          return n.Data.Group ;
        }
        set { selectNode( findNode( null, value ) ) ; }
      }
    #endregion

    #region Tree
      /// <summary>
      ///   Marks the tree to be rebuilt from the viewer at the next update.
      /// </summary>
      public void InvalidateItems()
      {
        bDirty = true ;
      }

      /// <summary>
      ///   Rebuilds the tree from the viewer when it is out of date; the selection, kept by
      ///   name, survives the rebuild.
      /// </summary>
      public void FixDataConsistency()
      {
        if ( !bDirty )
          return ;
        // The flag is cleared up front, so the early return for a missing viewer also counts as up
        // to date. The tree then stays empty until something sets the flag again.
        bDirty = false ;

        // The selection is kept by name because the old nodes are discarded. The first node in
        // depth-first order with that name gets selected, so duplicate names resolve to the first.
        String sel = "" ;
        if ( SelectedNode != null && SelectedNode.Data != null )
          sel = SelectedNode.Data.Name ;

        oSelected.Clear() ;
        oNodes = new DRAROVEL_TreeList( oSelected ) ;
        if ( oViewer == null )
          return ;

        // Groups mode falls back to the layer list when the viewer has no hierarchy.
        if ( eMode == DRAROVEL_ControlLegendMode.Groups && oViewer.Hierarchy != null ) {
          for ( int i = 0 ; i < oViewer.Hierarchy.GroupsCount ; i++ )
            addGroup( null, oViewer.Hierarchy[ i ] ) ;
        }
        else {
          TObjectList<DRAROVEL_LayerAbstract> itms = oViewer.Items ;
          for ( int i = 0 ; i < itms.Count ; i++ ) {
            // Items index 0 is the bottom of the drawing order. With Items A, B, C the legend
            // shows C, B, A by default, and A, B, C with ReverseOrder.
            int idx = bReverseOrder ? i : itms.Count - 1 - i ;
            addLayer( null, itms[ idx ] as DRAROVEL_Layer, "" ) ;
          }
        }

        if ( sel != "" )
          for ( int i = 0 ; i < oNodes.Count ; i++ ) {
            DRAROVEL_TreeNode n = findByName( oNodes[i], sel ) ;
            if ( n != null ) {
              n.Selected = true ;
              break ;
            }
          }
      }

      private void addGroup( DRAROVEL_TreeNode _parent, IGIS_HierarchyGroup _group )
      {
        if ( _group == null )
          return ;
        DRAROVEL_TreeNode n = oNodes.AddChild( _parent, _group.Caption ) ;
        n.Data     = new DRAROVEL_LegendItemData( _group, oViewer ) ;
        // Expansion comes from the group's Collapsed flag. setExpanded writes that flag back, so
        // the state survives rebuilds.
        n.Expanded = !_group.Collapsed ;
        for ( int i = 0 ; i < _group.GroupsCount ; i++ )
          addGroup( n, _group[ i ] ) ;
        for ( int i = 0 ; i < _group.LayersCount ; i++ )
          addLayer( n, _group.fget_Layer( i ) as DRAROVEL_Layer, "" ) ;
      }

      private void addLayer( DRAROVEL_TreeNode _parent, DRAROVEL_Layer _layer, String _root )
      {
        if ( _layer == null )
          return ;
        // A hidden layer is left out, together with its sub-layers and sections, unless
        // ShowHiddenLayers is set.
        if ( _layer.HideFromLegend &&
             ( eOptions & DRAROVEL_ControlLegendOption.ShowHiddenLayers ) == 0 )
          return ;

        String caption = _layer.Caption ;
        // The full path replaces the caption only when the path is non-empty.
        if ( ( eOptions & DRAROVEL_ControlLegendOption.ShowLayerFullPath ) != 0 && _layer.Path != "" )
          caption = _layer.Path ;

        DRAROVEL_TreeNode n = oNodes.AddChild( _parent, caption ) ;
        if ( _root == "" )
          n.Data = new DRAROVEL_LegendItemData( _layer, oViewer ) ;
        else
          n.Data = new DRAROVEL_LegendItemData( _layer, _root, oViewer ) ;
        n.Expanded = !_layer.Collapsed ;

        // Sub-layers at every depth carry the top-level layer's name as root: the top-level layer
        // passes its own name, and deeper layers pass on the root they received.
        if ( ( eOptions & DRAROVEL_ControlLegendOption.ShowSubLayers ) != 0 && _layer.SubLayers != null )
          for ( int i = 0 ; i < _layer.SubLayers.Count ; i++ )
            addLayer( n, _layer.SubLayers[ i ] as DRAROVEL_Layer, _root == "" ? _layer.Name : _root ) ;

        // one sub-node per section when the layer draws more than one
        if ( _layer is DRAROVEL_LayerVector && _layer.ParamsList != null && _layer.ParamsList.Count > 1 )
          for ( int i = 0 ; i < _layer.ParamsList.Count ; i++ ) {
            DRAROVEL_ParamsSection sec = _layer.ParamsList[ i ] ;
            // A section with an empty Legend is shown with the layer's caption.
            DRAROVEL_TreeNode s = oNodes.AddChild( n, sec.Legend != "" ? sec.Legend : caption ) ;
            s.Data = new DRAROVEL_LegendItemData( sec, oViewer ) ;
          }
      }

      private DRAROVEL_TreeNode findByName( DRAROVEL_TreeNode _node, String _name )
      {
        // Section nodes are excluded from the match, so a name search finds only layer and group
        // nodes.
        if ( _node.Data != null && _node.Data.DataType != DRAROVEL_LegendItemType.Params &&
             _node.Data.Name == _name )
          return _node ;
        for ( int i = 0 ; i < _node.Count ; i++ ) {
          DRAROVEL_TreeNode n = findByName( _node[i], _name ) ;
          if ( n != null )
            return n ;
        }
        return null ;
      }

      private DRAROVEL_TreeNode findNode( DRAROVEL_Layer _layer, IGIS_HierarchyGroup _group )
      {
        // This may rebuild the tree, so any node held from before the call can be stale
        // afterwards.
        FixDataConsistency() ;
        String name ;
        // The layer wins when both arguments are given; with neither, nothing is searched.
        if ( _layer != null )
          name = _layer.Name ;
        else if ( _group != null )
          name = _group.Name ;
        else
          return null ;
        for ( int i = 0 ; i < oNodes.Count ; i++ ) {
          DRAROVEL_TreeNode n = findByName( oNodes[i], name ) ;
          if ( n != null )
            return n ;
        }
        return null ;
      }

      private void setExpanded( DRAROVEL_TreeNode _node, bool _expanded )
      {
        if ( _node == null || _node.Data == null )
          return ;
        // The state is written back to the layer or group so that the next rebuild, which reads
        // Collapsed, keeps it.
        _node.Expanded = _expanded ;
        if ( _node.Data.DataType == DRAROVEL_LegendItemType.Layer && _node.Data.Layer != null )
          _node.Data.Layer.Collapsed = !_expanded ;
        else if ( _node.Data.DataType == DRAROVEL_LegendItemType.Group && _node.Data.Group != null )
          _node.Data.Group.Collapsed = !_expanded ;
      }

      private void setExpandedDeep( DRAROVEL_TreeNode _node, bool _expanded, bool _deep, bool _layers )
      {
        setExpanded( _node, _expanded ) ;
        if ( !_deep )
          return ;
        // Only group children are descended. Layer children are switched only when _layers is set,
        // and their own sub-nodes are left as they are.
        for ( int i = 0 ; i < _node.Count ; i++ ) {
          DRAROVEL_TreeNode c = _node[i] ;
          if ( c.Data == null )
            continue ;
          if ( c.Data.DataType == DRAROVEL_LegendItemType.Group )
            setExpandedDeep( c, _expanded, _deep, _layers ) ;
          else if ( _layers && c.Data.DataType == DRAROVEL_LegendItemType.Layer )
            setExpanded( c, _expanded ) ;
        }
      }

      public bool IsExpanded( DRAROVEL_Layer _layer )
      {
        DRAROVEL_TreeNode n = findNode( _layer, null ) ;
        return n != null && n.Expanded ;
      }

      public bool IsExpanded( IGIS_HierarchyGroup _group )
      {
        DRAROVEL_TreeNode n = findNode( null, _group ) ;
        return n != null && n.Expanded ;
      }

      public void Expand( DRAROVEL_Layer _layer )
      {
        // A layer without a node is ignored, but the parent is still updated.
        setExpanded( findNode( _layer, null ), true ) ;
        oParent.ControlUpdate() ;
      }

      public void Expand( IGIS_HierarchyGroup _group )
      {
        setExpanded( findNode( null, _group ), true ) ;
        oParent.ControlUpdate() ;
      }

      public void Expand( IGIS_HierarchyGroup _group, bool _deep, bool _layers )
      {
        DRAROVEL_TreeNode n = findNode( null, _group ) ;
        if ( n != null )
          setExpandedDeep( n, true, _deep, _layers ) ;
        oParent.ControlUpdate() ;
      }

      public void Collapse( DRAROVEL_Layer _layer )
      {
        setExpanded( findNode( _layer, null ), false ) ;
        oParent.ControlUpdate() ;
      }

      public void Collapse( IGIS_HierarchyGroup _group )
      {
        setExpanded( findNode( null, _group ), false ) ;
        oParent.ControlUpdate() ;
      }

      public void Collapse( IGIS_HierarchyGroup _group, bool _deep, bool _layers )
      {
        DRAROVEL_TreeNode n = findNode( null, _group ) ;
        if ( n != null )
          setExpandedDeep( n, false, _deep, _layers ) ;
        oParent.ControlUpdate() ;
      }
    #endregion

    #region Layout
      private int scaled( int _size )
      {
        // At 144 PPI ScaleFactor is 1.5, so scaled(12) is 18 and scaled(16) is 24.
        return LorlaRel.RTL.__Global.RoundS( _size * ScaleFactor ) ;
      }

      private int iconSize()
      {
        int s = scaled( 16 ) ;
        // Compact view halves the scaled size: 24 becomes 12 at 144 PPI.
        return CompactView ? s / 2 : s ;
      }

      /// <summary>
      ///   Takes the font size of the parent and recomputes the row height.
      /// </summary>
      public void UpdatePPI( int _fontSize )
      {
        iFontSize = _fontSize ;
        // Setting this to zero makes rowHeight measure again on its next call.
        iRowHeight = 0 ;
      }

      private int rowHeight()
      {
        if ( iRowHeight <= 0 ) {
          Point ext = oParent.ControlStyleGetTextExtent( false, "Wg" ) ;
          // The row is the tallest of text, icon and check box, plus 4 scaled pixels. At 96 PPI
          // with text 13 high, max(13, 16, 12) + 4 gives 20.
          int h = Math.Max( ext.Y, Math.Max( iconSize(), scaled( CheckBoxRectSize ) ) ) ;
          iRowHeight = h + scaled( 4 ) ;
        }
        return iRowHeight ;
      }

      /// <summary>
      /// This is pre-order: a node comes before its children, and children of collapsed nodes are
      /// left out.
      /// </summary>
      private void collectVisible( DRAROVEL_TreeNode _node )
      {
        oVisible.Add( _node ) ;
        if ( _node.Expanded )
          for ( int i = 0 ; i < _node.Count ; i++ )
            collectVisible( _node[i] ) ;
      }

      // lays out the expanded nodes top-down and sets the scroll bars
      private void layout()
      {
        FixDataConsistency() ;
        oVisible.Clear() ;
        for ( int i = 0 ; i < oNodes.Count ; i++ )
          collectVisible( oNodes[i] ) ;

        int rh  = rowHeight() ;
        int top = 0 ;
        iMaxWidth = 0 ;
        for ( int i = 0 ; i < oVisible.Count ; i++ ) {
          DRAROVEL_TreeNode n = oVisible[i] ;
          // Every visible node needs data to hold its geometry, so nodes without data get an empty
          // item.
          if ( n.Data == null )
            n.Data = new DRAROVEL_LegendItemData() ;
          // Each level adds LevelIndent after a 2-pixel margin: at 96 PPI a node at Level 2 starts
          // at 2 + 2 × 12 = 26.
          n.Data.NodeLeft   = scaled( 2 ) + n.Level * scaled( LevelIndent ) ;
          n.Data.NodeTop    = top ;
          n.Data.NodeHeight = rh ;
          n.Data.NodeWidth  = contentWidth( n ) ;
          iMaxWidth = Math.Max( iMaxWidth, n.Data.NodeLeft + n.Data.NodeWidth ) ;
          top += rh ;
        }
        LegendLength = top ;

        // TopOffset is kept within [-maxv, 0]. With LegendLength 500 and a 300-pixel client, maxv
        // is 200 and an offset of -250 becomes -200.
        int maxv = LegendLength - oParent.ControlClientHeight() ;
        if ( maxv < 0 )
          maxv = 0 ;
        if ( -TopOffset > maxv )
          TopOffset = -maxv ;
        if ( TopOffset > 0 )
          TopOffset = 0 ;
        // The scroll bar receives the positive position, which is the negation of TopOffset.
        oParent.ControlSetVScroll( 0, maxv, -TopOffset ) ;

        int maxh = iMaxWidth - oParent.ControlClientWidth() ;
        if ( maxh < 0 )
          maxh = 0 ;
        // A horizontal position beyond the new maximum is pulled back to it.
        if ( ValHScroll > maxh )
          ValHScroll = maxh ;
        oParent.ControlSetHScroll( 0, maxh, ValHScroll ) ;
      }

      private bool hasCheckBox( DRAROVEL_TreeNode _node )
      {
        // This expects Data to be set, which layout guarantees for visible nodes.
        return _node.Data.DataType != DRAROVEL_LegendItemType.Empty ;
      }

      private DRAROVEL_ParamsSectionVector iconParams( DRAROVEL_TreeNode _node )
      {
        DRAROVEL_LegendItemData d = _node.Data ;
        if ( d.DataType == DRAROVEL_LegendItemType.Params )
          return d.Params as DRAROVEL_ParamsSectionVector ;
        // A layer shows its own icon only while it has no visible children; once expanded, its
        // section nodes carry the icons.
        if ( d.DataType == DRAROVEL_LegendItemType.Layer && d.IsVector &&
             !( _node.Count > 0 && _node.Expanded ) && d.Layer != null )
          return ( d.Layer as DRAROVEL_LayerVector ).Params ;
        return null ;
      }

      private int contentWidth( DRAROVEL_TreeNode _node )
      {
        // These widths must add up the same parts that DrawNode draws and MouseDown tests. At 96
        // PPI, a node with check box and icon is 9+4 + 12+4 + 16+4 + 2 = 51 pixels plus the text.
        int w = scaled( ExpandRectSize ) + scaled( 4 ) ;
        if ( hasCheckBox( _node ) )
          w += scaled( CheckBoxRectSize ) + scaled( 4 ) ;
        if ( iconParams( _node ) != null )
          w += iconSize() + scaled( 4 ) ;
        w += oParent.ControlStyleGetTextExtent( _node.Selected, _node.Text ).X + scaled( 2 ) ;
        return w ;
      }

      /// <summary>
      ///   Rectangle of a node on the control (_full: the whole row width).
      /// </summary>
      public Rectangle GetNodeRect( DRAROVEL_TreeNode _node, bool _full )
      {
        if ( _node == null || _node.Data == null )
          return Rectangle.Empty ;
        // The full row spans the wider of the client and the widest node, and does not move with
        // horizontal scrolling. Both sizes are at least 1.
        if ( _full )
          return new Rectangle( 0, _node.Data.NodeTop + TopOffset,
                                Math.Max( 1, Math.Max( oParent.ControlClientWidth(), iMaxWidth ) ),
                                Math.Max( 1, _node.Data.NodeHeight ) ) ;
        return new Rectangle( _node.Data.NodeLeft - ValHScroll, _node.Data.NodeTop + TopOffset,
                              Math.Max( 1, _node.Data.NodeWidth ), Math.Max( 1, _node.Data.NodeHeight ) ) ;
      }

      /// <summary>
      ///   Node under a point of the control, or null.
      /// </summary>
      public DRAROVEL_TreeNode GetNodeAt( int _x, int _y )
      {
        // This uses the geometry of the last layout; before the first layout, oVisible is empty
        // and every point returns null.
        for ( int i = 0 ; i < oVisible.Count ; i++ ) {
          DRAROVEL_TreeNode n = oVisible[i] ;
          int t = n.Data.NodeTop + TopOffset ;
          if ( _y >= t && _y < t + n.Data.NodeHeight )
            return n ;
        }
        return null ;
      }

      /// <summary>
      ///   Insertion bar shown while dragging: above the node, or below the last node.
      /// </summary>
      public Rectangle GetDragBarRect( DRAROVEL_TreeNode _node, int _top )
      {
        int top = _top ;
        if ( _node != null && _node.Data != null )
          top = _node.Data.NodeTop + TopOffset ;
        // The bar is 2 pixels high across the client width. _top places it when there is no node,
        // such as below the last one.
        return new Rectangle( 0, top, oParent.ControlClientWidth(), 2 ) ;
      }
    #endregion

    #region Drawing
      /// <summary>
      ///   Draws all visible nodes through the parent. False if there is nothing to draw.
      /// </summary>
      public bool DrawNodes()
      {
        // A locked engine or viewer draws nothing and returns false, so the caller knows nothing
        // was painted.
        if ( oViewer == null || IsUpdateLocked() )
          return false ;
        // Layout runs on every draw, which also rebuilds the tree when it is dirty.
        layout() ;
        int h = oParent.ControlClientHeight() ;
        for ( int i = 0 ; i < oVisible.Count ; i++ ) {
          DRAROVEL_TreeNode n = oVisible[i] ;
          int t = n.Data.NodeTop + TopOffset ;
          // Rows lying wholly outside the client height are skipped.
          if ( t + n.Data.NodeHeight < 0 || t > h )
            continue ;
          oParent.ControlDrawNode( n ) ;
        }
        return true ;
      }

      /// <summary>
      ///   Draws one node: marker, check box, icon and caption. With _transparentIcons the
      ///   node is drawn at the origin (the drag image).
      /// </summary>
      public void DrawNode( DRAROVEL_TreeNode _node, bool _transparentIcons )
      {
        if ( _node == null || _node.Data == null )
          return ;
        DRAROVEL_LegendItemData d = _node.Data ;
        int rh  = d.NodeHeight ;
        // The drag image is drawn at the top and is not shifted by horizontal scrolling.
        int top = _transparentIcons ? 0 : d.NodeTop + TopOffset ;
        int x   = _transparentIcons ? d.NodeLeft : d.NodeLeft - ValHScroll ;

        // background of the row
        oParent.ControlStyleSetColor( false ) ;
        oParent.ControlStyleDrawRectangle( new Rectangle( 0, top, Math.Max( oParent.ControlClientWidth(), iMaxWidth ), rh ) ) ;

        int e = scaled( ExpandRectSize ) ;
        // The marker space is reserved even without children, so the columns line up and match the
        // hit zones in MouseDown.
        if ( _node.Count > 0 )
          oParent.ControlStyleDrawExpandCollapseMarker( _node.Expanded,
            new Rectangle( x, top + ( rh - e ) / 2, e, e ) ) ;
        x += e + scaled( 4 ) ;

        if ( hasCheckBox( _node ) ) {
          int c = scaled( CheckBoxRectSize ) ;
          // The box is centred vertically: with a row of 20 and a box of 12, it starts 4 below the
          // row top.
          oParent.ControlStyleDrawCheckBox( d.Checked, new Rectangle( x, top + ( rh - c ) / 2, c, c ) ) ;
          x += c + scaled( 4 ) ;
        }

        DRAROVEL_ParamsSectionVector prm = iconParams( _node ) ;
        if ( prm != null ) {
          int s = iconSize() ;
          DRAROVEL_Bitmap bmp = iconBitmap( _node, prm ) ;
          if ( bmp != null )
            oParent.ControlStyleDrawImage( bmp, x, top + ( rh - s ) / 2, _transparentIcons ) ;
          x += s + scaled( 4 ) ;
        }

        Point ext = oParent.ControlStyleGetTextExtent( _node.Selected, _node.Text ) ;
        // The selection highlight covers only the caption, 2 scaled pixels wider than the text.
        Rectangle tr = new Rectangle( x, top, ext.X + scaled( 2 ), rh ) ;
        if ( _node.Selected ) {
          oParent.ControlStyleSetColor( true ) ;
          oParent.ControlStyleDrawRectangle( tr ) ;
        }
        oParent.ControlStyleDrawText( _node.Selected, _node.Text, tr ) ;
      }

      // icon of a section through the kernel's legend icon factory
      private DRAROVEL_Bitmap iconBitmap( DRAROVEL_TreeNode _node, DRAROVEL_ParamsSectionVector _prm )
      {
        // The factory is cached and recreated only when the size, compact flag or style changes.
        // It receives the uncompacted size, with the compact flag passed separately.
        int s = scaled( 16 ) ;
        if ( oIconFactory == null || iIconFactorySize != s ||
             bIconFactoryCompact != CompactView || eIconFactoryStyle != DrawIconStyle ) {
          if ( oIconFactory != null )
            ( (IDisposable)oIconFactory ).Dispose() ;
          oIconFactory        = new DRAROVEL_LegendIconFactory( s, CompactView, DrawIconStyle ) ;
          iIconFactorySize    = s ;
          bIconFactoryCompact = CompactView ;
          eIconFactoryStyle   = DrawIconStyle ;
        }
        // A null Renderer leaves the factory's current renderer in place.
        if ( Renderer != null )
          oIconFactory.Renderer = Renderer ;

        DRAROVEL_LegendItemData d = _node.Data ;
        // Layer nodes always get a marker icon. A section gets the area icon in preference to the
        // line icon when both apply.
        if ( d.DataType == DRAROVEL_LegendItemType.Params && d.RenderArea )
          oIconFactory.IconType = DRAROVEL_LegendIconType.Area ;
        else if ( d.DataType == DRAROVEL_LegendItemType.Params && d.RenderLine )
          oIconFactory.IconType = DRAROVEL_LegendIconType.Line ;
        else
          oIconFactory.IconType = DRAROVEL_LegendIconType.Marker ;
        oIconFactory.SetParams( _prm ) ;
        return oIconFactory.GetBitmap() ;
      }
    #endregion

    #region Update and scrolling
      /// <summary>True while the engine or its viewer is locked.</summary>
      public bool IsUpdateLocked()
      {
        // DoUpdate raises the count around its rebuild, so a draw requested meanwhile returns at
        // once.
        return iUpdateLock > 0 || ( oViewer != null && oViewer.IsLocked ) ;
      }

      /// <summary>
      ///   Brings the tree up to date and repaints (a new renderer drops the cached icons).
      /// </summary>
      public void DoUpdate( bool _newRenderer )
      {
        // The cached icons belong to the old renderer and are dropped; the next icon request
        // recreates the factory.
        if ( _newRenderer && oIconFactory != null ) {
          ( (IDisposable)oIconFactory ).Dispose() ;
          oIconFactory = null ;
        }
        iUpdateLock++ ;
        try {
          // This forces a rebuild even when nothing marked the tree dirty.
          bDirty = true ;
          FixDataConsistency() ;
        }
        finally {
          iUpdateLock-- ;
        }
        // The row height is measured again after the update, which picks up font changes.
        iRowHeight = 0 ;
        oParent.ControlRepaint() ;
      }

      /// <summary>The parent changed its size.</summary>
      public void Resize()
      {
        if ( oViewer == null )
          return ;
        layout() ;
        oParent.ControlRepaint() ;
      }

      private void scrollTo( int _offset )
      {
        int maxv = Math.Max( 0, LegendLength - oParent.ControlClientHeight() ) ;
        // pos is the distance scrolled from the top, clamped to [0, maxv]. An unchanged position
        // returns without a repaint.
        int pos  = Math.Max( 0, Math.Min( maxv, _offset ) ) ;
        if ( pos == -TopOffset )
          return ;
        TopOffset = -pos ;
        oParent.ControlSetVScrollPosition( pos ) ;
        oParent.ControlRepaint() ;
      }

      // scrolls so that the node is fully visible
      private void ensureVisible( DRAROVEL_TreeNode _node )
      {
        if ( _node == null || _node.Data == null )
          return ;
        int t = _node.Data.NodeTop ;
        int h = oParent.ControlClientHeight() ;
        // This scrolls only as far as needed: up to the node's top, or down until its bottom meets
        // the client bottom.
        if ( t < -TopOffset )
          scrollTo( t ) ;
        else if ( t + _node.Data.NodeHeight > -TopOffset + h )
          scrollTo( t + _node.Data.NodeHeight - h ) ;
      }

      /// <summary>Scrolls by the wheel (three rows per notch).</summary>
      public void MouseWheel( int _delta )
      {
        // Integer division applies: each 120 of delta is three rows, so a delta under 120 scrolls
        // nothing and 240 scrolls six rows. A positive delta scrolls toward the top.
        scrollTo( -TopOffset - _delta / 120 * 3 * rowHeight() ) ;
      }
    #endregion

    #region Selection and order
      private void selectNode( DRAROVEL_TreeNode _node )
      {
        // Reselecting the only selected node does nothing and raises no event again.
        if ( _node == SelectedNode && oSelected.Count <= 1 )
          return ;
        oNodes.clearSelected() ;
        if ( _node == null ) {
          oParent.ControlRepaint() ;
          return ;
        }
        _node.Selected = true ;
        ensureVisible( _node ) ;
        oParent.ControlRepaint() ;

        if ( _node.Data == null )
          return ;
        // The events fire after the repaint. A section node raises the layer event for its owning
        // layer, through GIS_Layer.
        if ( _node.Data.DataType == DRAROVEL_LegendItemType.Group ) {
          if ( GroupSelectEvent != null )
            GroupSelectEvent( this, new DRAROVEL_HierarchyGroupEventArgs( _node.Data.Group ) ) ;
        }
        else if ( GIS_Layer != null && LayerSelectEvent != null )
          LayerSelectEvent( this, new DRAROVEL_LayerEventArgs( GIS_Layer ) ) ;
      }

      /// <summary>
      ///   Moves the selection by _delta visible rows (clamped to the list).
      /// </summary>
      public void DoSelect( int _delta )
      {
        if ( ( eOptions & DRAROVEL_ControlLegendOption.AllowSelect ) == 0 || oVisible.Count == 0 )
          return ;
        // With nothing selected idx is -1, so a delta of 1 selects the first row. The result is
        // clamped to the visible rows.
        int idx = SelectedNode != null ? oVisible.IndexOf( SelectedNode ) : -1 ;
        idx = Math.Max( 0, Math.Min( oVisible.Count - 1, idx + _delta ) ) ;
        selectNode( oVisible[ idx ] ) ;
      }

      /// <summary>
      ///   Moves the selected layer by _delta places in the legend order.
      /// </summary>
      public void DoMove( int _delta )
      {
        if ( ( eOptions & DRAROVEL_ControlLegendOption.AllowMove ) == 0 )
          return ;
        DRAROVEL_TreeNode n = SelectedNode ;
        // Only top-level layer nodes move; nodes under groups or layers stay where they are.
        if ( n == null || n.Data == null || n.Data.DataType != DRAROVEL_LegendItemType.Layer || n.Parent != null )
          return ;
        DRAROVEL_Layer la = n.Data.Layer ;
        if ( la == null )
          return ;
        // The target index is clamped to the top-level nodes.
        int dst = Math.Max( 0, Math.Min( oNodes.Count - 1, n.Index + _delta ) ) ;
        moveLayerTo( la, oNodes[ dst ] ) ;
      }

      // puts a layer at the legend place of the target node
      private void moveLayerTo( DRAROVEL_Layer _layer, DRAROVEL_TreeNode _target )
      {
        if ( _target == null || _target.Data == null || _target.Data.Layer == null ||
             _target.Data.Layer == _layer )
          return ;
        // The layer takes the target's ZOrder. The tree is marked dirty so that the next rebuild
        // shows the new order.
        _layer.ZOrder = _target.Data.Layer.ZOrder ;
        bDirty = true ;
        if ( OrderChangeEvent != null )
          OrderChangeEvent( this, EventArgs.Empty ) ;
        oViewer.InvalidateWholeMap() ;
        oParent.ControlUpdate() ;
      }

      // switches the check box of a node
      private void toggleChecked( DRAROVEL_TreeNode _node )
      {
        if ( ( eOptions & DRAROVEL_ControlLegendOption.AllowActive ) == 0 )
          return ;
        DRAROVEL_LegendItemData d = _node.Data ;
        // The flag is flipped first. For a layer, only the event reports the change, whereas a
        // group's Active is set here directly.
        d.Checked = !d.Checked ;
        switch ( d.DataType ) {
          case DRAROVEL_LegendItemType.Layer :
            if ( LayerActiveChangeEvent != null && d.Layer != null )
              LayerActiveChangeEvent( this, new DRAROVEL_LayerEventArgs( d.Layer ) ) ;
            break ;
          case DRAROVEL_LegendItemType.Group :
            if ( d.Group != null )
              d.Group.Active = d.Checked ;
            if ( GroupActiveChangeEvent != null )
              GroupActiveChangeEvent( this, new DRAROVEL_HierarchyGroupEventArgs( d.Group ) ) ;
            break ;
          case DRAROVEL_LegendItemType.Params :
            DRAROVEL_TreeNode p = _node.Parent ;
            if ( LayerParamsChangeEvent != null && p != null && p.Data != null && p.Data.Layer != null )
              LayerParamsChangeEvent( this, new DRAROVEL_LayerEventArgs( p.Data.Layer ) ) ;
            break ;
        }
        // The whole map is invalidated on every change, then the node is drawn and the control
        // repainted.
        if ( oViewer != null )
          oViewer.InvalidateWholeMap() ;
        oParent.ControlDrawNode( _node ) ;
        oParent.ControlRepaint() ;
      }
    #endregion

    #region Mouse and touch
      /// <summary>
      ///   Press on the legend: the marker expands/collapses, the check box switches, anything
      ///   else selects the node and may start a drag. _handled tells if the marker or the
      ///   check box took the press.
      /// </summary>
      public void MouseDown( int _x, int _y, bool _touch, bool _ctrl, bool _shift, ref bool _handled )
      {
        DRAROVEL_TreeNode n = GetNodeAt( _x, _y ) ;
        // Any earlier drag state is dropped on every press.
        oDragNode = null ;
        bDragging = false ;
        if ( n == null )
          return ;

        int x = n.Data.NodeLeft - ValHScroll ;
        // The hit zones follow DrawNode: the marker zone includes its 4-pixel gap, and the check
        // box zone follows it. At 96 PPI the marker zone takes 13 pixels from the node's left.
        int e = scaled( ExpandRectSize ) + scaled( 4 ) ;
        // The marker zone applies only to nodes with children; on other nodes the press goes on to
        // the check box test.
        if ( n.Count > 0 && _x >= x && _x < x + e ) {
          if ( ( eOptions & DRAROVEL_ControlLegendOption.AllowExpand ) != 0 ) {
            setExpanded( n, !n.Expanded ) ;
            oParent.ControlUpdate() ;
          }
          // The press counts as handled even when expanding is not allowed.
          _handled = true ;
          return ;
        }
        x += e ;
        int c = scaled( CheckBoxRectSize ) + scaled( 4 ) ;
        if ( hasCheckBox( n ) && _x >= x && _x < x + c ) {
          toggleChecked( n ) ;
          _handled = true ;
          return ;
        }

        if ( ( eOptions & DRAROVEL_ControlLegendOption.AllowSelect ) != 0 )
          selectNode( n ) ;
        // Touch presses never start a drag, because a moving finger scrolls instead. Only
        // top-level layer nodes can be dragged.
        if ( !_touch && ( eOptions & DRAROVEL_ControlLegendOption.AllowMove ) != 0 &&
             n.Parent == null && n.Data.DataType == DRAROVEL_LegendItemType.Layer ) {
          oDragNode = n ;
          iDownX = _x ;
          iDownY = _y ;
        }
      }

      /// <summary>
      ///   Mouse move: drags the pressed layer node with an insertion bar.
      /// </summary>
      public void MouseMove( int _x, int _y, bool _left )
      {
        if ( oDragNode == null || !_left )
          return ;
        if ( !bDragging ) {
          // Dragging starts only after 4 scaled pixels of vertical movement; horizontal movement
          // alone never starts it.
          if ( Math.Abs( _y - iDownY ) < scaled( 4 ) )
            return ;
          bDragging = true ;
          oParent.ControlDragPrepareNode( oDragNode ) ;
        }
        DRAROVEL_TreeNode target = GetNodeAt( _x, _y ) ;
        // A child under the pointer is replaced by its top-level ancestor, since only top-level
        // order can change.
        if ( target != null && target.Parent != null )
          while ( target.Parent != null )
            target = target.Parent ;
        oParent.ControlDragCreateTemporaryContext() ;
        oParent.ControlDrawFromCache() ;
        oParent.ControlDragDrawBar( target, LegendLength + TopOffset ) ;
        // This keeps the pointer's offset within the row: if the press was 7 pixels below the row
        // top, the image is drawn 7 pixels above the pointer, at half opacity.
        oParent.ControlDragDrawNode( 0, _y - ( iDownY - ( oDragNode.Data.NodeTop + TopOffset ) ), 0.5f ) ;
        oParent.ControlDragRenderTemporaryContext() ;
        iLastY = _y ;
      }

      /// <summary>
      ///   Release: a drag drops the layer at the node under the pointer.
      /// </summary>
      public void MouseUp( int _x, int _y )
      {
        DRAROVEL_TreeNode n = oDragNode ;
        bool dragged = bDragging ;
        // Drag state is reset before anything else, so a failure below leaves no drag pending.
        oDragNode = null ;
        bDragging = false ;
        if ( !dragged )
          return ;
        oParent.ControlDragFreeNode() ;
        DRAROVEL_TreeNode target = GetNodeAt( _x, _y ) ;
        // A miss above the content (y below TopOffset, which is at most 0) drops at the first
        // node; any other miss drops at the last.
        if ( target == null && oNodes.Count > 0 )
          target = _y < TopOffset ? oNodes[ 0 ] : oNodes[ oNodes.Count - 1 ] ;
        while ( target != null && target.Parent != null )
          target = target.Parent ;
        // Dropping a node on itself only repaints.
        if ( target != null && target != n )
          moveLayerTo( n.Data.Layer, target ) ;
        else
          oParent.ControlRepaint() ;
      }

      /// <summary>Pointer left the control: a drag in progress is dropped.</summary>
      public void MouseLeave()
      {
        if ( bDragging )
          oParent.ControlDragFreeNode() ;
        oDragNode = null ;
        bDragging = false ;
        oParent.ControlRepaint() ;
      }

      public void TouchDown( int _x, int _y, ref bool _handled )
      {
        MouseDown( _x, _y, true, false, false, ref _handled ) ;
        // This records the start for TouchMove. MouseDown with _touch set never starts a drag.
        iLastY = _y ;
      }

      /// <summary>A moving finger scrolls the legend.</summary>
      public void TouchMove( int _x, int _y, bool _moved )
      {
        if ( !_moved )
          return ;
        // The content follows the finger: moving down by 30 pixels lowers the scroll position by
        // 30.
        scrollTo( -TopOffset - ( _y - iLastY ) ) ;
        iLastY = _y ;
      }

      public void TouchUp( int _x, int _y )
      {
        MouseUp( _x, _y ) ;
      }

      /// <summary>A single tap ends any drag state.</summary>
      public void TapSimple( bool _left )
      {
        oDragNode = null ;
        bDragging = false ;
      }

      /// <summary>
      ///   A double tap on a layer asks for its dialog (_doubled) when params may be edited.
      /// </summary>
      public void TapDouble( bool _left, ref bool _doubled )
      {
        // This only sets _doubled; nothing is opened here.
        _doubled = _left && GIS_Layer != null &&
                   ( eOptions & DRAROVEL_ControlLegendOption.AllowParams ) != 0 ;
      }

      /// <summary>A long tap expands or collapses the selected node.</summary>
      public void TapLong( bool _left )
      {
        DRAROVEL_TreeNode n = SelectedNode ;
        if ( !_left || n == null || n.Count == 0 ||
             ( eOptions & DRAROVEL_ControlLegendOption.AllowExpand ) == 0 )
          return ;
        setExpanded( n, !n.Expanded ) ;
        oParent.ControlUpdate() ;
      }
    #endregion

    #region IGIS_Subscribe
      /// <summary>
      ///   Viewer notifications: a closing viewer is dropped, a repaint refreshes the legend.
      /// </summary>
      public void SubscribedEvent( Object _sender, int _event, Object _context )
      {
        switch ( _event ) {
          case 0 :            // viewer closes
            oViewer = null ;
            oSelected.Clear() ;
            bDirty = true ;
            break ;
          case 1 :            // viewer painted
            // Every viewer paint marks the tree dirty, so the next draw rebuilds it.
            bDirty = true ;
            oParent.ControlSubscribedUpdate() ;
            break ;
        }
      }
    #endregion
  }
}
