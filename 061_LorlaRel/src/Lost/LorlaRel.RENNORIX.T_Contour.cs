using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Contour of the vertex/edge topology: the owner that T_ContourPart.SetOwner gives to its vertices
  /// (T_Vertex.Owner), which T_Vertex compares to tell vertices of different contours apart. No file
  /// calls a member of its own.
  /// </summary>
  public class T_Contour : DRAROVEL_Object
  {
  }
}
