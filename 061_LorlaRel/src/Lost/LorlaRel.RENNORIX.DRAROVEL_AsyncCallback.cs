namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Procedure called upon completion of an asynchronous open (OpenAsync, OpenExAsync of the
  /// viewers), with the result of the operation.
  /// </summary>
  public delegate void DRAROVEL_AsyncCallback( IGIS_AsyncResult _result ) ;
}
