namespace LorlaRel.RENNORIX {



  /// <summary>
  /// Legend callback event.
  /// </summary>
  public delegate void DRAROVEL_ControlLegendCallbackEvent(object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e);

  /// <summary>
  /// Editor point change event.
  /// </summary>
  public delegate void DRAROVEL_EditorPointChangeEvent(object _sender, DRAROVEL_EditorPointChangeEventArgs _e);

  /// <summary>
  /// Editor point move event.
  /// </summary>
  public delegate void DRAROVEL_EditorPointMoveEvent(object _sender, DRAROVEL_EditorPointMoveEventArgs _e);

  /// <summary>
  /// Editor snap point event.
  /// </summary>
  public delegate void DRAROVEL_EditorSnapPointEvent(object _sender, DRAROVEL_EditorSnapPointEventArgs _e);

  /// <summary>
  /// CADRG frame reading event.
  /// </summary>
  public delegate void DRAROVEL_FileCADRG_ReadFrameEvent(object _sender, ref DRAROVEL_FileCADRG_SimpleFrame _frame, ref bool _eof);
}
