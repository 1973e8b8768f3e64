/*
 * Static holders, each with one public static field for a renderer vertex, vertex array, tile-info
 * array, tracking-layer array, object or object array. Every piece of code in the process reads
 * and writes the same slot, and a value stays until something overwrites it.
 */
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.WinForms
{
internal static class T_ColorVertexVar
	{
		#region fields
		public static DRAROVEL_Renderer3DColorVertex Vertex ;
		#endregion fields
	}

internal static class T_TextureVertexVar
	{
		#region fields
		public static DRAROVEL_Renderer3DTextureVertex Vertex ;
		#endregion fields
	}

internal static class T_TextureVertexArrayVar
	{
		#region fields
		/// <summary>
		/// Holds the array reference itself, so changes made through it are seen by every other
		/// holder of that reference.
		/// </summary>
		public static DRAROVEL_Renderer3DTextureVertex[] Vertices ;
		#endregion fields
	}

internal static class T_VectorTileInfoVar
	{
		#region fields
		public static DRAROVEL_Renderer3DVectorTileInfo[] Tiles ;
		#endregion fields
	}

internal static class T_TrackingLayerInfoVar
	{
		#region fields
		public static DRAROVEL_Renderer3DTrackingLayerInfo[] Layers ;
		#endregion fields
	}

/// <summary>
/// Static slot holding one DRAROVEL_Object shared by every user of this class.
/// </summary>
internal static class T_ObjectVar
	{
		#region fields
		public static DRAROVEL_Object Item ;
		#endregion fields
	}

internal static class T_ObjectArrayVar
	{
		#region fields
		public static DRAROVEL_Object[] Items ;
		#endregion fields
	}
}
