namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Colour of a drawing entity or layer, written from the DWG reader's callback: a direct
  /// colour (Flag Default), by block, by layer, or a reference to a colour that the model keeps
  /// under a handle (T_FileDwg_Model.FindColor).
  /// </summary>
  public class T_FileDwg_Color
  {
    /// <summary>Kind of the colour.</summary>
    public T_FileDwg_Flag Flag ;

    /// <summary>Direct colour (Flag Default).</summary>
    public DRAROVEL_Color Color ;

    /// <summary>Handle of the referenced colour (Flag ByReference).</summary>
    public uint Reference ;

    /// <summary>Direct colour _color.</summary>
    public T_FileDwg_Color( DRAROVEL_Color _color )
    {
      Flag  = T_FileDwg_Flag.Default ;
      Color = _color ;
    }

    /// <summary>Direct colour of red _r, green _g and blue _b.</summary>
    public T_FileDwg_Color( byte _r, byte _g, byte _b ) : this( DRAROVEL_Color.FromRGB( _r, _g, _b ) )
    {
    }

    /// <summary>Colour by _flag (by block or by layer).</summary>
    public T_FileDwg_Color( T_FileDwg_Flag _flag )
    {
      Flag = _flag ;
    }

    /// <summary>Colour by _flag with value _reference (the handle of a stored colour for ByReference).</summary>
    public T_FileDwg_Color( T_FileDwg_Flag _flag, uint _reference )
    {
      Flag      = _flag ;
      Reference = _reference ;
    }
  }
}
