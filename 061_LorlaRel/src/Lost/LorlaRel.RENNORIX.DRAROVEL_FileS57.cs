namespace LorlaRel.RENNORIX
{
  using System;

  using LorlaRel.RTL;

  /// <summary>
  ///   S-57 file: runs T_S57Reader over the file and hands its features to the owning layer
  ///   through the On* events; object classes and attributes are named from T_S57Metadata.
  ///   Written from the callers (DRAROVEL_LayerS57 and T_S57Reader).
  /// </summary>
  internal class DRAROVEL_FileS57 : DRAROVEL_ObjectDisposable
  {
    internal String               FPath ;
    internal T_S57Metadata        FMetadata ;
    internal T_ExecNewShapeEvent  FOnNewShape ;
    internal T_ExecEndShapeEvent  FOnEndShape ;
    internal T_ExecAddPartEvent   FOnAddPart ;
    internal T_ExecAddCoordEvent  FOnAddCoord ;
    internal T_ExecAddAttrEvent   FOnAddAttr ;
    internal T_ExecSetLayerEvent  FOnSetLayer ;
    /// <summary>Set by testLayer: the current object is not read.</summary>
    internal bool                 FSkipObject ;

    public DRAROVEL_FileS57( String _path )
    {
      FPath = _path ;
      FMetadata = new T_S57Metadata() ;
    }

    protected internal override void doDestroy()
    {
      object obj = FMetadata ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FMetadata = (T_S57Metadata)obj ;
      base.doDestroy() ;
    }

    /// <summary>Use native S-57 drawing.</summary>
    public bool UseS57Draw { get ; set ; }

    /// <summary>Only the object class of this acronym is read (all when empty).</summary>
    public String LayerName { get ; set ; }

    public T_ExecNewShapeEvent OnNewShape { get { return FOnNewShape ; } set { FOnNewShape = value ; } }
    public T_ExecEndShapeEvent OnEndShape { get { return FOnEndShape ; } set { FOnEndShape = value ; } }
    public T_ExecAddPartEvent  OnAddPart  { get { return FOnAddPart  ; } set { FOnAddPart  = value ; } }
    public T_ExecAddCoordEvent OnAddCoord { get { return FOnAddCoord ; } set { FOnAddCoord = value ; } }
    public T_ExecAddAttrEvent  OnAddAttr  { get { return FOnAddAttr  ; } set { FOnAddAttr  = value ; } }
    public T_ExecSetLayerEvent OnSetLayer { get { return FOnSetLayer ; } set { FOnSetLayer = value ; } }

    /// <summary>Reads the whole file; raises when it is not an S-57 file.</summary>
    public void ParseS57()
    {
      T_S57Reader reader = new T_S57Reader( FPath, this ) ;
      try
      {
        if ( !reader.Open() )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), FPath, 0 ) ;
        reader.BuildFeatures() ;
        reader.Close() ;
      }
      finally
      {
        object obj = reader ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>Marks objects of class _objl to be skipped (unknown class, or not LayerName).</summary>
    internal void testLayer( int _objl )
    {
      T_S57ObjectClass oc ;

      if ( !FMetadata.lstOC.TryGetValue( _objl, out oc ) )
        FSkipObject = true ;
      else
        FSkipObject = !LorlaRel.RTL.__Global.IsStringEmpty( LayerName ) && ( oc.ac != LayerName ) ;
    }

    /// <summary>Makes the sublayer of class _objl the current one.</summary>
    internal void prepareLayer( int _objl )
    {
      T_S57ObjectClass oc ;

      if ( FMetadata.lstOC.TryGetValue( _objl, out oc ) && ( FOnSetLayer != null ) )
        FOnSetLayer( oc.ac, oc.oc, oc.gt ) ;
    }

    /// <summary>Display priority of class _objl (0 when unknown).</summary>
    internal int getLayerPriority( int _objl )
    {
      T_S57ObjectClass oc ;

      if ( FMetadata.lstOC.TryGetValue( _objl, out oc ) )
        return oc.dp ;
      return 0 ;
    }

    /// <summary>Acronym and type of attribute _id; false when the code is unknown.</summary>
    internal bool findAttrName( int _id, out String _name, out char _type )
    {
      T_S57Attr at ;

      if ( FMetadata.lstAT.TryGetValue( _id, out at ) ) {
        _name = at.an ;
        _type = at.at ;
        return true ;
      }
      _name = "" ;
      _type = ' ' ;
      return false ;
    }

    /// <summary>
    ///   Declares the primitive of an object of class _objl before its attributes. The routine is
    ///   lost (nothing tells what it wrote); it raises EGIS_Exception naming it.
    /// </summary>
    internal void addAttrPrim( int _objl )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_FileS57.addAttrPrim", "", 0 ) ;
    }
  }
}
