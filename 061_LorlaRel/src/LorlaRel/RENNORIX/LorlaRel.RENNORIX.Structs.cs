using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#if !COMPACT_FRAMEWORK
using System.Data;
#if GIS_PDK
using System.Management;
#endif
#endif

using _DataSet_ = System.Data.DataSet;
using _DataTable_ = System.Data.DataTable;
using Internal;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// A structure of renderer's 2D vertex mesh.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  public   struct DRAROVEL_Renderer3DColorVertex
  {
    /// <summary>
    /// Vertex position.
    /// </summary>
    public global::SharpDX.Vector3 P;
    /// <summary>
    /// Vertex normal vector (SIC! Two letters only ;-).
    /// </summary>
    public global::SharpDX.Vector3 N;
    /// <summary>
    /// Vertex color (ARGB).
    /// </summary>
    public uint Color;
    /// <summary>
    /// Texture U coordinate - unused, must be zero!.
    /// </summary>
    public float Tu;
    /// <summary>
    /// Texture V coordinate - unused, must be zero!.
    /// </summary>
    public float Tv;
  }

  /// <summary>
  /// A structure of renderer's 2D textured vertex mesh.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  public   struct DRAROVEL_Renderer3DTextureVertex
  {
    /// <summary>
    /// Vertex position.
    /// </summary>
    public global::SharpDX.Vector3 P;
    /// <summary>
    /// Vertex normal vector (SIC! Two letters only ;-).
    /// </summary>
    public global::SharpDX.Vector3 N;
    /// <summary>
    /// Vertex color (ARGB).
    /// </summary>
    public uint Color;
    /// <summary>
    /// Texture U coordinate.
    /// </summary>
    public float Tu;
    /// <summary>
    /// Texture V coordinate.
    /// </summary>
    public float Tv;
  }
}
