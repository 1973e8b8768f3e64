namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Field types of a TIFF tag entry (the VarType of a tag), as the TIFF format numbers them.
  /// </summary>
  public enum DRAROVEL_FileTIFFVarTypes {
    /// <summary>16 bits unsigned integer.</summary>
    SHORT = 3,
    /// <summary>32 bits unsigned integer.</summary>
    LONG = 4
  }
}
