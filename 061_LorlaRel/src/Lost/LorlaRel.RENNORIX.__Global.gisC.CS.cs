namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Written only under the lock taken in CSDatumNameList, so at most one list is ever built.
    /// </summary>
    private static global::Internal.DatumNameList csDatumNameList = null ;
    private static global::Internal.GeographicNameList csGeographicNameList = null ;

    /// <summary>
    /// List of the known datum names, read by EPSG code.
    /// </summary>
    internal static global::Internal.DatumNameList CSDatumNameList()
    {
      DRAROVEL_ThreadClass conn ;
      // Checked before and after taking the lock. Later callers skip locking once the list exists,
      // and two racing callers never build two lists.
      if ( csDatumNameList == null ) {
        conn = new DRAROVEL_ThreadClass() ;
        try {
          conn.LockThread() ;
          try {
            if ( csDatumNameList == null )
              csDatumNameList = new global::Internal.DatumNameList() ;
          } finally {
            conn.UnlockThread() ;
          }
        } finally {
          // FreeObject takes a ref object, so the lock object passes through a local. It is freed
          // even when locking or building throws.
          object obj = conn ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      return csDatumNameList ;
    }

    /// <summary>
    /// List of the known geographic coordinate system names, read by EPSG code.
    /// </summary>
    internal static global::Internal.GeographicNameList CSGeographicNameList()
    {
      DRAROVEL_ThreadClass conn ;
      // Same double check as CSDatumNameList, guarding a separate field.
      if ( csGeographicNameList == null ) {
        conn = new DRAROVEL_ThreadClass() ;
        try {
          conn.LockThread() ;
          try {
            if ( csGeographicNameList == null )
              csGeographicNameList = new global::Internal.GeographicNameList() ;
          } finally {
            conn.UnlockThread() ;
          }
        } finally {
          object obj = conn ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      return csGeographicNameList ;
    }
  }
}
