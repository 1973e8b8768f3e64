namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Layer of an imported drawing (T_FileDwg_Model.Layers, by name), written from its callers:
  /// its name, the style its entities take by layer, whether it is shown (not frozen) and the
  /// map layer that stands for it once one is made.
  /// </summary>
  public class T_FileDwg_Layer
  {
    /// <summary>Name of the layer; the key in the model.</summary>
    public string Name ;

    /// <summary>Style of the layer.</summary>
    public T_FileDwg_Style Style = new T_FileDwg_Style() ;

    /// <summary>Shown: the layer is not frozen.</summary>
    public bool Visible = true ;

    /// <summary>Map layer that stands for this one; null until one is made.</summary>
    public DRAROVEL_Layer NativeLayer ;
  }
}
