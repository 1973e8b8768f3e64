// Names and texts of the SQL layer support that __Global.SqlAndUrlParams.cs reads and that are lost from
// the tree: the section names of a layer's SQL connection file (GIS_INI_LAYER_HEADER,
// GIS_INI_LAYERSQL_CONNECTOR), the common-files folder of SQL dialects, the dialect names and
// their SQL templates (GIS_SQL_DIALECT_*), the Jet provider connection strings and the prefix of
// joined field names. Their values are not rebuilt here: reading any of them raises the kernel's
// own error, so the routines that need them (opening an SQL layer's connection file, choosing a
// dialect, creating an MS Jet file, naming a joined field) are refused.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Message of the error raised where a lost SQL layer name or text would be read.
    /// </summary>
    internal const string SQL_NAMES_MISSING =
      "The SQL layer names and dialect texts are not available in this build" ;

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_INI_LAYER_HEADER
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_INI_LAYER_HEADER", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_INI_LAYERSQL_CONNECTOR
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_INI_LAYERSQL_CONNECTOR", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_COMMONFILES_SQLDIALECT
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_COMMONFILES_SQLDIALECT", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_MSJET
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_MSJET", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_MSJET
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_MSJET", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_MSSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_MSSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_MSSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_MSSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_MSSQLCE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_MSSQLCE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_MSSQLCE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_MSSQLCE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_INTERBASE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_INTERBASE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_INTERBASE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_INTERBASE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_MYSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_MYSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_MYSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_MYSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_DB2
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_DB2", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_DB2
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_DB2", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_ORACLE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_ORACLE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_ORACLE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_ORACLE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_INFORMIX
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_INFORMIX", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_INFORMIX
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_INFORMIX", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_ADVANTAGE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_ADVANTAGE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_ADVANTAGE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_ADVANTAGE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_SAPDB
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_SAPDB", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_SAPDB
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_SAPDB", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_POSTGRESQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_POSTGRESQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_POSTGRESQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_POSTGRESQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_BLACKFISHSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_BLACKFISHSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_BLACKFISHSQL
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_BLACKFISHSQL", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_SQLITE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_SQLITE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_SQLITE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_SQLITE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_SYBASE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_SYBASE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_SYBASE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_SYBASE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_NAME_INTERSYSTEMS
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_NAME_INTERSYSTEMS", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_SQL_DIALECT_INTERSYSTEMS
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_SQL_DIALECT_INTERSYSTEMS", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string FILE_JET_PROVIDER_CREATE
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "FILE_JET_PROVIDER_CREATE", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string FILE_JET_PROVIDER
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "FILE_JET_PROVIDER", 0 ) ; }
    }

    /// <summary>Lost SQL layer name or text; raises.</summary>
    public static string GIS_FIELD_JOINPREFIX
    {
      get { throw new EGIS_Exception( SQL_NAMES_MISSING, "GIS_FIELD_JOINPREFIX", 0 ) ; }
    }
  }
}
