namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Axis convention of the 3D renderer (the value kept in renderer3D). OpenGLZ is 1: the
  /// renderer parts keep Y as is only for renderer3D 1 and negate it for every other one.
  /// </summary>
  public enum DRAROVEL_Renderer3DType : int
  {
    DirectX = 0,
    OpenGLZ = 1,
    OpenGLX = 2,
    OpenGLY = 3
  }
}
