namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Result of an asynchronous operation (written from DRAROVEL_AsyncResult, which implements it,
  /// and its callers): HTTP code, error message (empty when there is none) and attached data.
  /// Since version 10.0.2.4.
  /// </summary>
  public interface IGIS_AsyncResult
  {
    int fget_Code();
    void fset_Code( int _value );
    string fget_Message();
    void fset_Message( string _value );
    IGIS_AsyncData fget_Data();
    void fset_Data( IGIS_AsyncData _value );

    /// <summary>HTTP code of the operation.</summary>
    int Code { get; set; }
    /// <summary>Error message; empty when there is no error.</summary>
    string Message { get; set; }
    /// <summary>Attached data.</summary>
    IGIS_AsyncData Data { get; set; }
  }
}
