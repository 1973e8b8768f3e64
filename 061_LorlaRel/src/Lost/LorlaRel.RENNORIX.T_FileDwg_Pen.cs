namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Pen (line type) of a drawing entity or layer, written from the DWG reader's callback: a pen
  /// style (Flag Default), by block or by layer.
  /// </summary>
  public class T_FileDwg_Pen
  {
    /// <summary>Kind of the pen.</summary>
    public T_FileDwg_Flag Flag ;

    /// <summary>Pen style (Flag Default).</summary>
    public DRAROVEL_PenStyle Style ;

    /// <summary>Pen of style _style.</summary>
    public T_FileDwg_Pen( DRAROVEL_PenStyle _style )
    {
      Flag  = T_FileDwg_Flag.Default ;
      Style = _style ;
    }

    /// <summary>Pen by _flag (by block or by layer).</summary>
    public T_FileDwg_Pen( T_FileDwg_Flag _flag )
    {
      Flag = _flag ;
    }
  }
}
