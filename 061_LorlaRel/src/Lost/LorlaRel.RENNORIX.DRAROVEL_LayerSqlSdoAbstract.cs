namespace LorlaRel.RENNORIX
{
  using System ;

  /// <summary>
  ///   Abstract SQL layer of the Oracle Spatial SDO_GEOMETRY data type, written from its callers
  ///   DRAROVEL_LayerSqlSdoOci and DRAROVEL_LayerSqlSdoAdoNet: a driver layer prepares the insert
  ///   and update commands (macroPrepareAppendCmd, macroPrepareUpdateCmd) on its database object
  ///   and hands the rest of the work to macroTableAppend and macroTableUpdate; it reads the
  ///   geometry column (JqMJ) of a cursor into that cursor's SDO geometry (sqlQueryGetGeometryObj)
  ///   and writes an SDO geometry to a table parameter (sqlTableSetGeometry), by default as the
  ///   database object gives and takes it. The layer's SQL commands and the building of those
  ///   commands are lost: preparing the command list, which the layer does when it connects,
  ///   raises, and so do the members that need the commands.
  /// </summary>
  public abstract class DRAROVEL_LayerSqlSdoAbstract : DRAROVEL_LayerVectorSqlAbstract
  {
    /// <summary>
    ///   State of one cursor.
    /// </summary>
    public struct T_cursorSql_LayerSqlSdo
    {
      /// <summary>
      ///   True while the cursor is open.
      /// </summary>
      public bool curInUse ;

      /// <summary>
      ///   SDO geometry of the current record.
      /// </summary>
      public DRAROVEL_SdoGeometry sdoGeometry ;
    }

    /// <summary>
    ///   Cursors (one per cursor id).
    /// </summary>
    protected internal T_cursorSql_LayerSqlSdo[] cursorSql ;

    /// <summary>
    ///   Name of the geometry column.
    /// </summary>
    protected internal String JqMJ ;

    private EGIS_Exception lost( String _member )
    {
      return new EGIS_Exception(
        "DRAROVEL_LayerSqlSdoAbstract." + _member +
        " is lost: the Oracle Spatial layer's SQL commands are not in this build",
        Path, 0 ) ;
    }

    /// <summary>
    ///   Opens a cursor with its own SDO geometry, as the GeoMedia SDO layer opens its cursors.
    /// </summary>
    protected internal override int cursorOpen()
    {
      int newId ;

      lockThread() ;
      try
      {
        newId = base.cursorOpen() ;
        int curSize = ( cursorSql != null ) ? cursorSql.Length : 0 ;
        if ( newId >= curSize )
          Array.Resize( ref cursorSql, newId + 1 ) ;
        cursorSql[ newId ].curInUse = true ;
        cursorSql[ newId ].sdoGeometry = new DRAROVEL_SdoGeometry() ;

        if ( newId > 1 )
          oGisDb.cursorOpen( newId ) ;
      }
      finally
      {
        unlockThread() ;
      }

      return newId ;
    }

    /// <summary>
    ///   Closes a cursor; closed cursors at the end of the list are dropped.
    /// </summary>
    protected internal override void cursorClose(
      int _cursor
    )
    {
      lockThread() ;
      try
      {
        cursorSql[ _cursor ].curInUse = false ;
        cursorSql[ _cursor ].sdoGeometry = null ;

        for ( int i = cursorSql.Length - 1 ; i >= 0 ; i-- )
        {
          if ( cursorSql[ i ].curInUse )
            break ;
          Array.Resize( ref cursorSql, i ) ;
        }

        if ( ( 0 < _cursor ) && ( oGisDb != null ) )
          oGisDb.cursorClose( _cursor ) ;
        base.cursorClose( _cursor ) ;
      }
      finally
      {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    protected internal override void prepareCommandList()
    {
      throw lost( "prepareCommandList" ) ;
    }

    /// <summary>
    ///   Insert command for table _table.
    /// </summary>
    protected internal String macroPrepareAppendCmd(
      String _table
    )
    {
      throw lost( "macroPrepareAppendCmd" ) ;
    }

    /// <summary>
    ///   Update command of shape _shp for table _table, keyed by column _uidCol.
    /// </summary>
    protected internal String macroPrepareUpdateCmd(
      DRAROVEL_Shape _shp,
      bool           _skipFields,
      bool           _skipGeom,
      String         _table,
      String         _uidCol
    )
    {
      throw lost( "macroPrepareUpdateCmd" ) ;
    }

    /// <summary>
    ///   Sets up the insert prepared by the driver layer on table slot _id.
    /// </summary>
    protected internal virtual void macroTableAppend(
      int    _id,
      String _table
    )
    {
      throw lost( "macroTableAppend" ) ;
    }

    /// <summary>
    ///   Sets up the update prepared by the driver layer on table slot _id.
    /// </summary>
    protected internal virtual void macroTableUpdate(
      int            _id,
      DRAROVEL_Shape _shp,
      bool           _skipFields,
      bool           _skipGeom,
      String         _table,
      String         _uidCol
    )
    {
      throw lost( "macroTableUpdate" ) ;
    }

    /// <summary>
    ///   SDO geometry of the current record of cursor _cursor; null for none. The database
    ///   object gives it as it reads it (the OCI one as DRAROVEL_SdoGeometry); a driver whose
    ///   provider gives another form converts it.
    /// </summary>
    protected internal virtual Object sqlQueryGetGeometryObj(
      int _cursor
    )
    {
      return oGisDb.sqlQueryGetGeomObj( JqMJ, _cursor ) ;
    }

    /// <summary>
    ///   Sets the geometry parameter _name of table slot _id to the SDO geometry _data, as the
    ///   database object takes it; a driver whose provider wants another form converts it.
    /// </summary>
    protected internal virtual void sqlTableSetGeometry(
      int    _id,
      String _name,
      Object _data
    )
    {
      oGisDb.sqlTableSetGeometry( _id, _name, _data ) ;
    }

    /// <summary>
    ///   Metaclass of DRAROVEL_LayerSqlSdoAbstract.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
    {
      /// <summary>
      ///   Shared instance.
      /// </summary>
      public new static readonly MetaClass Instance = new MetaClass() ;

      protected internal MetaClass()
      {
      }

      /// <inheritdoc/>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_LayerSqlSdoAbstract ) ;
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // The class is abstract; derived metaclasses create the instances.
        throw new Exception( "abstract method" ) ;
      }
    }
  }
}
