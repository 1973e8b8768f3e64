namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Style of a drawing entity or layer (their Style), written from the DWG reader's callback,
  /// which sets its colour, pen and width.
  /// </summary>
  public class T_FileDwg_Style
  {
    /// <summary>Colour; by layer, by block, direct or a reference to a stored colour.</summary>
    public T_FileDwg_Color Color ;

    /// <summary>Pen (line type).</summary>
    public T_FileDwg_Pen Pen ;

    /// <summary>Line width.</summary>
    public T_FileDwg_Width Width ;
  }
}
