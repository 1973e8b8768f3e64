using System;
using System.Text;

using Rtl = LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Parameter forms of the GeoPackage append and update commands, written from their caller
  ///   DRAROVEL_LayerSqlGpkgAdoNet (sqlTableAppend, sqlTableOpenWrite): the same columns as
  ///   prepareAppendCommand and prepareUpdateCommand, with each value given as a provider
  ///   parameter (safeParam) and the parameters created on table slot 0 under the names that the
  ///   setters use (the UID column, the geometry column, the canonical field names).
  /// </summary>
  public abstract partial class DRAROVEL_LayerSqlGpkgAbstract
  {
    /// <summary>
    ///   Fields put in the SET list by the last prepareUpdateParams, so that macroUpdateParams
    ///   creates the same parameters.
    /// </summary>
    private Rtl.TList<int> updateParamFields ;

    /// <summary>
    ///   Insert command with one parameter per column: UID, geometry, then each saved field.
    /// </summary>
    /// <param name="_table">
    ///   table name
    /// </param>
    /// <returns>
    ///   SQL command
    /// </returns>
    protected internal String prepareAppendParams(
      String _table
    )
    {
      StringBuilder values = new StringBuilder() ;

      values.Append( safeParam( getCmdGEOUID( 0 ) ) ) ;
      values.Append( ',' ) ;
      values.Append( safeParam( getCmdGEOMETRY() ) ) ;

      StringBuilder fields = new StringBuilder( getCmd( 54 ) ) ;
      for ( int i = 0 ; i < Fields.Count ; i++ )
      {
        DRAROVEL_FieldInfo fi = FieldInfo( i ) ;
        if ( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
          continue ;

        fields.Append( ',' ) ;
        fields.Append( fi.ExportName ) ;
        values.Append( ',' ) ;
        values.Append( safeParam( __Global.GisCanonicalSQLName( fi.ExportName ) ) ) ;
      }

      return Rtl.__Global.Format( getCmd( 56 ), _table, fields.ToString(), values.ToString() ) ;
    }

    /// <summary>
    ///   Creates the parameters of the command from prepareAppendParams, in its column order.
    /// </summary>
    protected internal void macroAppendParams()
    {
      oGisDb.sqlTableCreateParam( 0, safeParam( getCmdGEOUID( 0 ) ),
                                  DRAROVEL_DataType.LargeInt, DRAROVEL_SubDataType.Unknown, 8 ) ;
      oGisDb.sqlTableCreateParam( 0, safeParam( getCmdGEOMETRY() ),
                                  DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1 ) ;

      for ( int i = 0 ; i < Fields.Count ; i++ )
      {
        if ( ( DRAROVEL_FieldInfoFlags.Saved & FieldInfo( i ).Flags ) == 0 )
          continue ;
        createFieldParam( i ) ;
      }
    }

    /// <summary>
    ///   Update command with one parameter per changed column and the UID parameter in the
    ///   WHERE clause; the geometry is left out when _skipGeom is set.
    /// </summary>
    /// <param name="_table">
    ///   table name
    /// </param>
    /// <param name="_column">
    ///   UID column name
    /// </param>
    /// <param name="_shp">
    ///   shape to be saved
    /// </param>
    /// <param name="_skipGeom">
    ///   if true skip geometry save
    /// </param>
    /// <returns>
    ///   SQL command
    /// </returns>
    protected internal String prepareUpdateParams(
      String         _table,
      String         _column,
      DRAROVEL_Shape _shp,
      bool           _skipGeom
    )
    {
      StringBuilder fields = new StringBuilder() ;
      updateParamFields = new Rtl.TList<int>() ;

      if ( !_skipGeom )
      {
        fields.Append( getCmdGEOMETRY() ) ;
        fields.Append( '=' ) ;
        fields.Append( safeParam( getCmdGEOMETRY() ) ) ;
      }

      for ( int i = 0 ; i < Fields.Count ; i++ )
      {
        DRAROVEL_FieldInfo fi = FieldInfo( i ) ;
        if ( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
          continue ;

        if ( !_shp.IsFieldModifiedEx( i ) )
          continue ;

        if ( fields.Length > 0 )
          fields.Append( ',' ) ;

        fields.Append( safeName( fi.ExportName ) ) ;
        fields.Append( '=' ) ;
        fields.Append( safeParam( __Global.GisCanonicalSQLName( fi.ExportName ) ) ) ;
        updateParamFields.Add( i ) ;
      }

      return Rtl.__Global.Format( "UPDATE %s SET %s WHERE %s=%s",
                                  new object[] { _table, fields.ToString(),
                                                 _column, safeParam( _column ) } ) ;
    }

    /// <summary>
    ///   Creates the parameters of the command from the last prepareUpdateParams: the geometry
    ///   (unless _skipGeom), the changed fields, then the UID of the WHERE clause.
    /// </summary>
    /// <param name="_skipGeom">
    ///   if true the geometry is not in the command
    /// </param>
    protected internal void macroUpdateParams(
      bool _skipGeom
    )
    {
      if ( !_skipGeom )
        oGisDb.sqlTableCreateParam( 0, safeParam( getCmdGEOMETRY() ),
                                    DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1 ) ;

      if ( updateParamFields != null )
        for ( int j = 0 ; j < updateParamFields.Count ; j++ )
          createFieldParam( updateParamFields[ j ] ) ;

      oGisDb.sqlTableCreateParam( 0, safeParam( getCmdGEOUID( 0 ) ),
                                  DRAROVEL_DataType.LargeInt, DRAROVEL_SubDataType.Unknown, 8 ) ;
    }

    /// <summary>
    ///   Creates the parameter of field _idx on table slot 0, typed as the SQL layers type their
    ///   field parameters.
    /// </summary>
    private void createFieldParam(
      int _idx
    )
    {
      DRAROVEL_FieldInfo fi = FieldInfo( _idx ) ;
      DRAROVEL_DataType fieldType ;
      switch ( fi.FieldType )
      {
        case DRAROVEL_FieldType.Number :
          if ( fi.NewDecimal == 0 )
            fieldType = ( fi.Width <= 9 ) ? DRAROVEL_DataType.Integer : DRAROVEL_DataType.LargeInt ;
          else
            fieldType = DRAROVEL_DataType.Float ;
          break ;
        case DRAROVEL_FieldType.Float :
          fieldType = DRAROVEL_DataType.Float ;
          break ;
        case DRAROVEL_FieldType.Boolean :
          fieldType = DRAROVEL_DataType.Boolean ;
          break ;
        case DRAROVEL_FieldType.Date :
          fieldType = DRAROVEL_DataType.DateTime ;
          break ;
        default :
          fieldType = DRAROVEL_DataType.String ;
          break ;
      }

      oGisDb.sqlTableCreateParam( 0, safeParam( __Global.GisCanonicalSQLName( fi.ExportName ) ),
                                  fieldType, DRAROVEL_SubDataType.Unknown, fi.Width ) ;
    }
  }
}
