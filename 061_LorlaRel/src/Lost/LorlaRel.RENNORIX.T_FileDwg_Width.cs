namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Line width of a drawing entity or layer, written from the DWG reader's callback: a width in
  /// hundredths of a millimetre (Flag Default), by block, by layer, or the drawing's default.
  /// </summary>
  public class T_FileDwg_Width
  {
    /// <summary>Kind of the width.</summary>
    public T_FileDwg_Flag Flag ;

    /// <summary>Width in hundredths of a millimetre (Flag Default with a value).</summary>
    public double Value ;

    /// <summary>Width _value.</summary>
    public T_FileDwg_Width( int _value ) : this( (double)_value )
    {
    }

    /// <summary>Width _value.</summary>
    public T_FileDwg_Width( double _value )
    {
      Flag  = T_FileDwg_Flag.Default ;
      Value = _value ;
    }

    /// <summary>Width by _flag (by block, by layer, or the default).</summary>
    public T_FileDwg_Width( T_FileDwg_Flag _flag )
    {
      Flag = _flag ;
    }
  }
}
