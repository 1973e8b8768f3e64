/*
 * Keeps a cache of tile sublayers for one web tile layer and reads WMTS capabilities XML sections
 * into plain objects. Each tile is keyed by "level:col:row", or by its URL when the level is
 * negative. Each tile sits both in a dictionary and in a doubly linked most-recently-used list,
 * and most public methods guard both under a critical section. A drawing pass calls BeginPrepare,
 * then Prepare for each needed tile, then EndPrepare, which trims the cache. After that,
 * getBitmapData paints Ready tiles and calls Run, which starts fetches within a thread budget. The
 * WMTS reader classes share a base with helpers that turn missing nodes or attributes into empty
 * strings or Unassigned values.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Every cached tile lives in oCacheSublayers and is also linked through its Prev/Next fields;
  /// oFirstLRU is the most recently prepared tile and oLastLRU is the next candidate for eviction.
  /// </summary>
  internal class T_visibleTiles : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Entries are added to and removed from this dictionary together with the LRU list, so both
    /// always hold the same set of sublayers.
    /// </summary>
    internal TDictionary<String, T_subLayer> oCacheSublayers;
    internal T_subLayer oFirstLRU;
    internal T_subLayer oLastLRU;
    internal DRAROVEL_LayerWebTiles oLayer;
    /// <summary>
    /// Entered by BeginPrepare, EndPrepare, Reset, Run, Retry, getBitmapData and Locate around
    /// their reads and writes of the cache.
    /// </summary>
    internal TCriticalSection oLock;

    /// <summary>
    /// Pushes the item at the head in constant time and resets its Prev. The item must not be
    /// linked already, which is why Prepare unlinks an existing tile first. On an empty list the
    /// item becomes both head and tail.
    /// </summary>
    internal void addLRU( T_subLayer _item )
    {
      _item.Prev = null;
      _item.Next = oFirstLRU;

      if ( oFirstLRU != null )
        oFirstLRU.Prev = _item;

      oFirstLRU = _item;

      if ( oLastLRU == null )
        oLastLRU = _item;
    }

    /// <summary>
    /// Patches the neighbours around the item and moves the head or tail pointer when the item was
    /// at an end. For example, removing B from A&lt;-&gt;B&lt;-&gt;C leaves A&lt;-&gt;C, and
    /// removing the only item sets both ends to null. The item's own Prev/Next are left as they
    /// were, so it must be relinked with addLRU or freed.
    /// </summary>
    internal void removeLRU( T_subLayer _item )
    {
      if ( _item.Prev != null ) _item.Prev.Next = _item.Next;
                           else oFirstLRU       = _item.Next;
      if ( _item.Next != null ) _item.Next.Prev = _item.Prev;
                           else oLastLRU        = _item.Prev;
    }

    public T_visibleTiles()
    {
      oCacheSublayers = new TDictionary<String, T_subLayer>();
      oLock = new TCriticalSection();
    }

    /// <summary>
    /// Frees every sublayer, then the dictionary and the lock, before the base destructor runs.
    /// </summary>
    protected internal override void doDestroy()
    {
      if ( oCacheSublayers != null )
      {
        var e = oCacheSublayers.GetEnumerator();
        try
        {
          while ( e.MoveNext() )
          {
            KeyValuePair<String, T_subLayer> k = e.Current;
            // Polls every 100 ms until the tile leaves Busy, so no Busy sublayer is freed; a tile
            // that stays Busy blocks destruction.
            while ( k.Value.State == T_subLayer.T_state.Busy )
              LorlaRel.RTL.__Global.Sleep( 100 );
            LorlaRel.RTL.__Global.FreeObjectNotNil( k.Value );
          }
        }
        finally
        {
          e.Dispose();
        }
      }

      // FreeObject takes an object by ref, so the field is copied out and the result written back
      // into the typed field.
      object obj = oCacheSublayers;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      oCacheSublayers = (TDictionary<String, T_subLayer>)obj;
      obj = oLock;
      LorlaRel.RTL.__Global.FreeObject( ref obj );
      oLock = (TCriticalSection)obj;
      base.doDestroy();
    }

    /// <summary>
    /// With _batch false, every tile is marked unused; Prepare then sets Used again only on tiles
    /// requested in this pass, and getBitmapData paints only Used tiles. With _batch true the flags
    /// are left as they are.
    /// </summary>
    public void BeginPrepare( bool _batch )
    {
      oLock.Enter();
      try
      {
        if ( !_batch && oCacheSublayers != null )
        {
          foreach ( var l in oCacheSublayers )
            l.Value.Used = false;
        }
      }
      finally
      {
        oLock.Leave();
      }
    }

    /// <summary>
    /// Trims the cache from the LRU tail until it holds at most three times _cnt entries. For
    /// example, with _cnt 10 and 35 cached tiles, five tail tiles are freed to reach 30.
    /// </summary>
    public void EndPrepare( bool _batch, int _cnt )
    {
      oLock.Enter();

      try
      {
        if ( !_batch )
        {
          while ( oCacheSublayers.Count > _cnt * 3 )
          {
            // A Busy tail stops trimming for this pass instead of skipping ahead, so the cache can
            // stay above the limit until that tile finishes.
            if ( oLastLRU.State == T_subLayer.T_state.Busy )
              break;
            // The uid and the item are saved before unlinking and freeing, so the dictionary entry
            // can still be removed by key afterwards.
            var uid = oLastLRU.Uid;
            var lItem = oLastLRU;
            removeLRU( oLastLRU );
            LorlaRel.RTL.__Global.FreeObjectNotNil( lItem );
            oCacheSublayers.Remove( uid );
          }
        }
      }
      finally
      {
        oLock.Leave();
      }
    }

    /// <summary>
    /// Registers or refreshes one tile for the current pass; unlike the other public methods it
    /// does not enter oLock itself.
    /// </summary>
    public void Prepare( int _level, int _col, int _row, String _url, DRAROVEL_Extent _ext, bool _priority )
    {
      T_subLayer lsub;
      String suid;

      // For example, level 3, column 5, row 7 gives the key "3:5:7", while any negative level keys
      // the tile by _url alone.
      if ( _level < 0 ) suid = _url;
                   else suid = LorlaRel.RTL.__Global.IntToStr( _level ) + ":" +
                               LorlaRel.RTL.__Global.IntToStr( _col ) + ":" +
                               LorlaRel.RTL.__Global.IntToStr( _row );

      // A cached tile is marked used and undrawn so the next getBitmapData paints it again, then
      // moved to the head of the LRU list.
      if ( oCacheSublayers.TryGetValue( suid, out lsub ) )
      {
        lsub.Used = true;
        lsub.Drawn = false;
        removeLRU( lsub );
        addLRU( lsub );
      }
      else
      {
        lsub = new T_subLayer();
        lsub.Uid    = suid;
        lsub.Url    = _url;
        lsub.Level  = _level;
        lsub.Col    = _col;
        lsub.Row    = _row;
        lsub.Parent = oLayer;
        lsub.Extent = _ext;
        lsub.Layer  = null;
        lsub.Drawn  = false;
        lsub.Used   = true;
        // Query marks a tile that has not been started yet; Run starts such tiles and Reset
        // discards them.
        lsub.State  = T_subLayer.T_state.Query;

        oCacheSublayers.Add( lsub.Uid, lsub );
        addLRU( lsub );

        // Only priority tiles start immediately; the rest wait for Run to start them within its
        // thread budget.
        if ( _priority )
          lsub.Start();
      }
    }

    /// <summary>
    /// Discards every tile still in Query and marks all others undrawn so they are painted again.
    /// </summary>
    public void Reset()
    {
      oLock.Enter();
      try
      {
        // Keys are gathered here and removed after the loop, so the dictionary is not changed
        // while it is enumerated.
        TList<String> lst = new TList<String>();
        try
        {
          if ( oCacheSublayers != null )
          {
            foreach ( var p in oCacheSublayers )
            {
              var l2 = p;
              if ( l2.Value.State == T_subLayer.T_state.Query )
              {
                removeLRU( l2.Value );
                LorlaRel.RTL.__Global.FreeObjectNotNil( l2.Value );
                lst.Add( l2.Key );
              }
              else
                l2.Value.Drawn = false;
            }
          }

          if ( lst != null )
          {
            foreach ( var l in lst )
              oCacheSublayers.Remove( l );
          }
        }
        finally
        {
          object obj = lst;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
          lst = (TList<String>)obj;
        }
      }
      finally
      {
        oLock.Leave();
      }
    }

    /// <summary>
    /// The budget is the URL count times iMaxThreads minus the tiles already Busy. For example, 2
    /// URLs with 4 threads and 3 Busy tiles leaves 5. Up to that many Query or Fault tiles are
    /// started in dictionary order, limited to _level unless _level is negative.
    /// </summary>
    public void Run( int _level )
    {
      int a;
      int b;

      oLock.Enter();
      try
      {
        a = 0;
        if ( oCacheSublayers != null )
        {
          foreach ( var d in oCacheSublayers )
            if ( d.Value.State == T_subLayer.T_state.Busy ) a++;
        }

        b = ( oLayer.lstUrl.Count * oLayer.iMaxThreads ) - a;
        if ( oCacheSublayers != null )
        {
          foreach ( var l in oCacheSublayers )
          {
            // Checked before each entry, so the method returns as soon as the budget is spent, and
            // at once if it started at zero or less; the finally block still releases the lock.
            if ( b <= 0 ) return;
            if ( _level >= 0 )
              if ( _level != l.Value.Level ) continue;

            if ( l.Value.State == T_subLayer.T_state.Query )
            {
              b--;
              l.Value.Start();
            }
            else if ( l.Value.State == T_subLayer.T_state.Fault )
            {
              b--;
              l.Value.Start();
            }
          }
        }
      }
      finally
      {
        oLock.Leave();
      }
    }

    /// <summary>
    /// Only changes Fault tiles back to Query and starts nothing; a later Run picks them up.
    /// </summary>
    public void Retry()
    {
      oLock.Enter();
      try
      {
        if ( oCacheSublayers != null )
        {
          foreach ( var l in oCacheSublayers )
            if ( l.Value.State == T_subLayer.T_state.Fault ) l.Value.State = T_subLayer.T_state.Query;
        }
      }
      finally
      {
        oLock.Leave();
      }
    }

    /// <summary>
    /// Paints each Ready, used tile at _level that overlaps _extent into _bitmap, then marks it
    /// Drawn so it is not painted twice until Prepare or Reset clears the flag. The result is true
    /// when no matching undrawn tile is still loading. Tiles in Fault or Timeout do not count as
    /// loading. When any tile is still loading, the lock is released, Run starts more fetches and
    /// false is returned so the caller can ask again.
    /// </summary>
    public virtual bool getBitmapData(
      DRAROVEL_Extent _extent,
      int[] _bitmap,
      int _width,
      int _height,
      int _level
    )
    {
      T_subLayer l;
      DRAROVEL_Extent e;
      bool result;

      oLock.Enter();
      try
      {
        // Any matching tile that is neither Drawn, Fault, Timeout nor Ready turns this to false.
        result = true;
        e = _extent;
        if ( oCacheSublayers != null )
        {
          foreach ( var d in oCacheSublayers )
          {
            l = d.Value;
            if ( l.Level != _level ) continue;
            if ( !__Global.GisIsCommonExtent( l.Extent, e ) ) continue;
            if ( l.Drawn ) continue;
            if ( l.State == T_subLayer.T_state.Fault ) continue;
            if ( l.State == T_subLayer.T_state.Timeout ) continue;

            if ( l.State == T_subLayer.T_state.Ready )
            {
              if ( !l.Drawn )
                if ( ( l.Layer != null ) && l.Used )
                {
                  // The tile layer takes the parent's Params and CS before every draw, so changes
                  // made on the parent reach tiles that are already cached.
                  l.Layer.Params.Assign( (TPersistent)l.Parent.Params );
                  l.Layer.CS = l.Parent.CS;

                  // Checked against the tile layer's own extent, which can differ from the Extent
                  // stored on the sublayer.
                  if ( __Global.GisIsCommonExtent( _extent, l.Layer.Extent ) )
                  {
                    l.Layer.ApplyAntialiasSettings( l.Parent.Antialias, l.Parent.AntialiasFilter );
                    l.Layer.AssignedParentLayerInternal( l.Parent );
                    l.Layer.GetRawBitmap( _extent, _bitmap, _width, _height );

                    // One non-progressive tile clears the parent's Progressive flag; this method
                    // never sets it back to true.
                    if ( !l.Layer.Progressive )
                      l.Parent.Progressive = false;
                  }
                }

              l.Drawn = true;
            }
            else
              result = false;
          }
        }
        if ( result )
          return result;
      }
      finally
      {
        oLock.Leave();
      }

      // Reached only when some tile is still loading; Run enters the lock itself.
      Run( _level );
      return result;
    }

    /// <summary>
    /// Starts pending fetches, then visits the tiles at _level whose extent contains the point.
    /// Each visited tile is waited on until it finishes, then its layer is asked for the values.
    /// The first tile whose layer returns true ends the search, and false is returned when none
    /// does.
    /// </summary>
    public bool Locate(
      DRAROVEL_Point _ptg,
      ref DRAROVEL_Color _rgbMapped,
      ref double[] _nativesVals,
      ref bool _transparency,
      int _level
    )
    {
      T_subLayer l;
      bool r;

      oLock.Enter();
      try
      {
        r = false;
        // Called before the scan so tiles covering the point are already being fetched when the
        // wait loop below reaches them.
        Run( _level );

        if ( oCacheSublayers != null )
        {
          foreach ( var l1 in oCacheSublayers )
          {
            l = l1.Value;
            if ( l.Level != _level ) continue;

            if ( !__Global.GisIsPointInsideExtent( _ptg, l.Extent ) )
              continue;

            // This waits until the tile reaches Ready, Fault or Timeout, calling Run again on each
            // pass while the lock is held.
            while ( ( l.State != T_subLayer.T_state.Ready ) &&
                    ( l.State != T_subLayer.T_state.Fault ) &&
                    ( l.State != T_subLayer.T_state.Timeout ) )
              Run( _level );

            // A tile that finished without a Layer has nothing to query and is skipped.
            if ( l.Layer == null ) continue;

            r = l.Layer.Locate( _ptg, ref _rgbMapped, ref _nativesVals, ref _transparency );
            // Stops at the first hit, so overlapping tiles later in dictionary order are not
            // consulted.
            if ( r ) break;
          }
        }
      }
      finally
      {
        oLock.Leave();
      }
      return r;
    }
  }

  /// <summary>
  /// Base for the WMTS section readers, giving them null-tolerant lookups of child text and
  /// attributes.
  /// </summary>
  internal class TWMTS_MetadataReader
  {
    /// <summary>
    /// A null node gives null, while a missing child or a child that is not a text element gives an
    /// empty string, so callers can tell an absent parent from an absent value.
    /// </summary>
    protected internal String getVal( IXMLNode _node, String _key )
    {
      if ( _node == null ) return null;

      var oNode = _node.ChildNodes.FindNode( _key );
      if ( ( oNode != null ) && oNode.IsTextElement )
        return oNode.Text;
      else
        return "";
    }

    /// <summary>
    /// Looks up the attribute on the child named _name. It returns an Unassigned value when the
    /// child or the attribute is missing, which callers convert with VarToString, VarToDouble or
    /// VarToInt32.
    /// </summary>
    protected internal object getAttr( IXMLNode _node, String _name, String _key )
    {
      object result = LorlaRel.RTL.__Global.Unassigned();
      var oNodeCaption = _node.ChildNodes.FindNode( _name );
      if ( oNodeCaption == null ) return result;

      var oNodeAttr = oNodeCaption.AttributeNodes.FindNode( _key );
      if ( oNodeAttr != null )
        result = oNodeAttr.Text;
      return result;
    }

    /// <summary>
    /// Same lookup on the node itself; a null node also yields Unassigned.
    /// </summary>
    protected internal object getAttr( IXMLNode _node, String _key )
    {
      object result = LorlaRel.RTL.__Global.Unassigned();
      if ( _node == null ) return result;

      var oNodeAttr = _node.AttributeNodes.FindNode( _key );
      if ( oNodeAttr != null )
        result = oNodeAttr.Text;
      return result;
    }
  }

  /// <summary>
  ///   WMTS service identification metadata section.
  /// </summary>
  internal class TWMTS_ServiceIdentification : TWMTS_MetadataReader
  {
    internal String FTitle;
    internal String FAbstract;
    internal String FServiceType;
    internal String FServiceTypeVersion;

    /// <summary>
    /// Reads four text children; each missing child leaves its field as an empty string.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      FTitle = getVal( _node, "ows:Title" );
      FAbstract = getVal( _node, "ows:Abstract" );
      FServiceType = getVal( _node, "ows:ServiceType" );
      FServiceTypeVersion = getVal( _node, "ows:ServiceTypeVersion" );
    }

    /// <summary>
    ///   Title of the service.
    /// </summary>
    public String Title { get { return FTitle; } }
    /// <summary>
    ///   Abstract of the service.
    /// </summary>
    public String Abstract { get { return FAbstract; } }
    /// <summary>
    ///   Type of the service (usually formatted as OGC:WMTS).
    /// </summary>
    public String ServiceType { get { return FServiceType; } }
    /// <summary>
    ///   WMTS version number (usually formatted as 1.0.0).
    /// </summary>
    public String ServiceTypeVersion { get { return FServiceTypeVersion; } }
  }

  /// <summary>
  ///   WMTS contact metadata section.
  /// </summary>
  internal class TWMTS_ServiceProvider : TWMTS_MetadataReader
  {
    internal String FProviderName;
    internal String FProviderSite;
    internal String FServiceContact;

    /// <summary>
    /// ProviderSite comes from the xlink:href attribute of a child node rather than from its text.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      FProviderName = getVal( _node, "ows:ProviderName" );
      FProviderSite = LorlaRel.RTL.__Global.VarToString( getAttr( _node, "ows:ProviderSite", "xlink:href" ) );
      // When there is no ServiceContact child, getVal receives null and FServiceContact becomes
      // null rather than empty.
      FServiceContact = getVal( _node.ChildNodes.FindNode( "ows:ServiceContact" ), "ows:IndividualName" );
    }
  }

  /// <summary>
  ///   WMTS operation used to connect to service.
  /// </summary>
  internal class TWMTS_Operation
  {
    internal String FXlinkHref;
    internal String FEncoding;

    public String XlinkHref { get { return FXlinkHref; } set { FXlinkHref = value; } }
    public String Encoding { get { return FEncoding; } set { FEncoding = value; } }
  }

  /// <summary>
  ///   List of the operations used to connect to service.
  /// </summary>
  internal class TWMTS_OperationsMetadata : TWMTS_MetadataReader
  {
    internal TDictionary<String, TList<TWMTS_Operation>> FOperations;

    public TWMTS_OperationsMetadata()
    {
      // Operation names are matched ignoring case, so "GetTile" and "gettile" reach the same list.
      FOperations = new TDictionary<String, TList<TWMTS_Operation>>( (IEqualityComparer<String>)StringComparer.OrdinalIgnoreCase );
    }

    /// <summary>
    /// For each ows:Operation child, the name attribute keys a list of its HTTP endpoints under
    /// ows:DCP/ows:HTTP. Each endpoint carries an href attribute and an encoding taken from
    /// Constraint/AllowedValues/Value.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      for ( int i = 0; i <= _node.ChildNodes.Count - 1; i++ )
      {
        var oNode = _node.ChildNodes[i];
        if ( oNode.NodeName == "ows:Operation" )
        {
          var val = LorlaRel.RTL.__Global.VarToString( getAttr( oNode, "name" ) );
          var oNode2 = oNode.ChildNodes["ows:DCP"].ChildNodes["ows:HTTP"];
          TList<TWMTS_Operation> lst = new TList<TWMTS_Operation>();

          for ( int j = 0; j <= oNode2.ChildNodes.Count - 1; j++ )
          {
            var oNode3 = oNode2.ChildNodes[j];
            // Skips children that are not elements, such as whitespace text, before reading
            // endpoint details.
            if ( oNode3.NodeType != TXMLNodeType.ntElement ) continue;

            TWMTS_Operation op = new TWMTS_Operation();
            try
            {
              op.XlinkHref = LorlaRel.RTL.__Global.VarToString( getAttr( oNode3, "xlink:href" ) );
              // A missing step in this path raises inside the try, and the catch below drops that
              // endpoint while keeping the rest.
              op.Encoding = oNode3.ChildNodes["ows:Constraint"].ChildNodes["ows:AllowedValues"].ChildNodes["ows:Value"].Text;
              lst.Add( op );
            }
            catch ( Exception )
            {
              // The failed operation is freed and not added, so the list holds only endpoints that
              // had all three nodes.
              object obj = op;
              LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
          }

          FOperations.Add( val, lst );
        }
      }
    }

    /// <summary>
    ///   List of the operations used to connect to service.
    /// </summary>
    public TDictionary<String, TList<TWMTS_Operation>> Operations { get { return FOperations; } }
  }

  /// <summary>
  ///   WMTS dimensions within layer.
  /// </summary>
  internal class TWMTS_Dimension : TWMTS_MetadataReader
  {
    internal String      FIdentifier   ;
    internal String      FTitle        ;
    internal String      FAbstract     ;
    internal String      FUOM          ;
    internal String      FUnitSymbol   ;
    internal String      FDefaultValue ;
    internal bool        FCurrent      ;
    internal TStringList FValues       ;

    public TWMTS_Dimension()
    {
      FValues = new TStringList();
    }

    /// <summary>
    /// Node names are matched exactly, prefix included, and unknown children are ignored. Every
    /// Value child is appended, while a repeated single-valued child overwrites the earlier one.
    /// Only the exact text "true" sets Current.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      for ( int i = 0; i <= _node.ChildNodes.Count - 1; i++ )
      {
        var oNode = _node.ChildNodes[i];
        if ( oNode.NodeName == "ows:Identifier" )
            FIdentifier = oNode.Text;
        else if ( oNode.NodeName == "ows:Title" )
          FTitle = oNode.Text;
        else if ( oNode.NodeName == "ows:Abstract" )
          FAbstract = oNode.Text;
        else if ( oNode.NodeName == "Default" )
          FDefaultValue = oNode.Text;
        else if ( oNode.NodeName == "UOM" )
          FUOM = oNode.Text;
        else if ( oNode.NodeName == "unitSymbol" )
          FUnitSymbol = oNode.Text;
        else if ( oNode.NodeName == "current" )
          FCurrent = oNode.Text == "true";
        else if ( oNode.NodeName == "Value" )
          FValues.Add( oNode.Text );
      }
    }

    /// <summary>
    ///   Indetifier of the dimension.
    /// </summary>
    public String Identifier { get { return FIdentifier; } }
    /// <summary>
    ///   Title of the dimension.
    /// </summary>
    public String Title { get { return FTitle; } }
    /// <summary>
    ///   Abstract of the dimension.
    /// </summary>
    public String Abstract { get { return FAbstract; } }
    /// <summary>
    ///   Unit.
    /// </summary>
    public String UOM { get { return FUOM; } }
    /// <summary>
    ///   Unit symbol.
    /// </summary>
    public String UnitSymbol { get { return FUnitSymbol; } }
    /// <summary>
    ///   Default value.
    /// </summary>
    public String DefaultValue { get { return FDefaultValue; } }
    /// <summary>
    ///   Dimension current.
    /// </summary>
    public bool Current { get { return FCurrent; } }
    /// <summary>
    ///   Dimension values.
    /// </summary>
    public TStringList Values { get { return FValues; } }
  }

  /// <summary>
  ///   WMTS legend metadata.
  /// </summary>
  internal class TWMTS_LegendURL : TWMTS_MetadataReader
  {
    internal String FFormat     ;
    internal String FHref       ;
    internal double FMinScale   ;
    internal double FMaxScale   ;
    internal int    FWidth      ;
    internal int    FHeight     ;

    /// <summary>
    /// Unlike the other readers there is no early return; the getAttr overload used here yields
    /// Unassigned for a null node.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      FFormat = LorlaRel.RTL.__Global.VarToString( getAttr( _node, "format" ) );
      FHref = LorlaRel.RTL.__Global.VarToString( getAttr( _node, "xlink:href" ) );
      FMinScale = LorlaRel.RTL.__Global.VarToDouble( getAttr( _node, "minScale" ) );
      FMaxScale = LorlaRel.RTL.__Global.VarToDouble( getAttr( _node, "maxScale" ) );
      FWidth = LorlaRel.RTL.__Global.VarToInt32( getAttr( _node, "width" ) );
      FHeight = LorlaRel.RTL.__Global.VarToInt32( getAttr( _node, "height" ) );
    }

    /// <summary>
    ///   URL to the legend item image.
    /// </summary>
    public String Href { get { return FHref; } }
  }

  /// <summary>
  ///   WMTS style functionality.
  /// </summary>
  internal class TWMTS_Style : TWMTS_MetadataReader
  {
    internal String                  FIdentifier ;
    internal String                  FTitle      ;
    internal String                  FAbstract   ;
    internal bool                    FIsDefault  ;
    internal TList<TWMTS_LegendURL>  FLegendURLs ;

    public TWMTS_Style()
    {
      FLegendURLs = new TList<TWMTS_LegendURL>();
    }

    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      // Only the exact attribute text "true" marks the default style; a missing attribute or
      // "TRUE" gives false.
      FIsDefault = LorlaRel.RTL.__Global.VarToString( getAttr( _node, "isDefault" ) ) == "true";

      for ( int i = 0; i <= _node.ChildNodes.Count - 1; i++ )
      {
        var oNode = _node.ChildNodes[i];
        if ( oNode.NodeName == "ows:Identifier" )
            FIdentifier = oNode.Text;
        else if ( oNode.NodeName == "ows:Title" )
          FTitle = oNode.Text;
        else if ( oNode.NodeName == "ows:Abstract" )
          FAbstract = oNode.Text;
        else if ( oNode.NodeName == "LegendURL" )
        {
          TWMTS_LegendURL l = new TWMTS_LegendURL();
          try
          {
            l.Read( oNode );
            FLegendURLs.Add( l );
          }
          catch ( Exception )
          {
            object obj = l;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            l = (TWMTS_LegendURL)obj;
          }
          // If reading the legend fails, it is freed and not added to the list.
        }
      }
    }

    /// <summary>
    ///   Style identifier.
    /// </summary>
    public String Identifier { get { return FIdentifier; } }
    /// <summary>
    ///   Style title.
    /// </summary>
    public String Title { get { return FTitle; } }
    /// <summary>
    ///   Style abstract.
    /// </summary>
    public String Abstract { get { return FAbstract; } }
    /// <summary>
    ///   Default style.
    /// </summary>
    public bool IsDefault { get { return FIsDefault; } }
    /// <summary>
    ///   Style legedn URLs.
    /// </summary>
    public TList<TWMTS_LegendURL> LegendURLs { get { return FLegendURLs; } }
  }

  /// <summary>
  ///   WMTS tile matrix limits metadata.
  /// </summary>
  internal class TWMTS_TileMatrixLimits : TWMTS_MetadataReader
  {
    internal String FTileMatrix;
    internal int FMinTileRow, FMaxTileRow, FMinTileCol, FMaxTileCol;

    /// <summary>
    /// Fields for rows and columns stay 0 when their child is absent, and StrToInt parses the text
    /// of those present.
    /// </summary>
    public void Read( IXMLNode _node )
    {
      if ( _node == null ) return;

      // Children are scanned in document order, so a repeated element overwrites the value read
      // earlier.
      for ( int i = 0; i <= _node.ChildNodes.Count - 1; i++ )
      {
        var oNode = _node.ChildNodes[i];
        if ( oNode.NodeName == "TileMatrix" )
            FTileMatrix = oNode.Text;
        else if ( oNode.NodeName == "MinTileRow" )
          FMinTileRow = LorlaRel.RTL.__Global.StrToInt( oNode.Text );
        else if ( oNode.NodeName == "MaxTileRow" )
          FMaxTileRow = LorlaRel.RTL.__Global.StrToInt( oNode.Text );
        else if ( oNode.NodeName == "MinTileCol" )
          FMinTileCol = LorlaRel.RTL.__Global.StrToInt( oNode.Text );
        else if ( oNode.NodeName == "MaxTileCol" )
          FMaxTileCol = LorlaRel.RTL.__Global.StrToInt( oNode.Text );
      }
    }

    /// <summary>
    ///   Tile matrix index.
    /// </summary>
    public String TileMatrix { get { return FTileMatrix; } }
    /// <summary>
    ///   Extent MinTileRow.
    /// </summary>
    public int MinTileRow { get { return FMinTileRow; } }
    /// <summary>
    ///   Extent MaxTileRow.
    /// </summary>
    public int MaxTileRow { get { return FMaxTileRow; } }
    /// <summary>
    ///   Extent MinTileCol.
    /// </summary>
    public int MinTileCol { get { return FMinTileCol; } }
    /// <summary>
    ///   Extent MaxTileCol.
    /// </summary>
    public int MaxTileCol { get { return FMaxTileCol; } }
  }
}
