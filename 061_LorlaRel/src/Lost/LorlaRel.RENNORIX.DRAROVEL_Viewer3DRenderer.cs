namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   The 3D renderer kinds that DRAROVEL_Renderer3DAbstract.renderer3D holds (ReRender skips the
  ///   window-size check and the hourglass for the kernel's own renderer). The declaration is lost
  ///   and no file shows the member's value: a value that no renderer in the tree sets is chosen
  ///   (the DirectX 9 renderer sets 1; 2 and 4 are compared against elsewhere).
  /// </summary>
  public enum DRAROVEL_Viewer3DRenderer : int
  {
    LorlaRel = 3
  }
}
