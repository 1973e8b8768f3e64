using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.SkiaSharp
{
	// ==================================================================================
	// ==================================================================================
	/// <summary>
	/// Internal renderer class.
	/// </summary>
	public class Unit_GisRendererSkiaSharp
	{
		// ----------------------------------------------------------------------------
		/// <summary>
		/// Registers the SkiaSharp renderer.
		/// </summary>
		public static void SelfRegisterRenderer()
		{
			// Registers under this exact name; renderer lookup by name must use the same string.
			LorlaRel.RENNORIX.__Global.RegisterRenderer(
				"DRAROVEL_RendererSkiaSharp",
				DRAROVEL_RendererSkiaSharp.MetaClass.Instance
			);
		}
	}

	// ==================================================================================
	// ==================================================================================
	/// <summary>
	/// Class to recover internal offscreen renderer model.
	/// </summary>
	public class DRAROVEL_SkiaObject
	{
		// ..............................................................................
		/// <summary>
		/// Internal Canvas object.
		/// </summary>
		public global::SkiaSharp.SKCanvas Canvas;
		// ..............................................................................
		/// <summary>
		/// Internal Surface object.
		/// </summary>
		public global::SkiaSharp.SKSurface Surface;

		// ..............................................................................
		/// <summary>
		/// Internal DRAROVEL_Bitmap object.
		/// </summary>
		public DRAROVEL_Bitmap Bitmap;

		// ..............................................................................
		/// <summary>
		/// If True, Bitmap is managed by this class.
		/// </summary>
		public bool ownsBitmap;
	};

} // namespace LorlaRel.RENNORIX.SkiaSharp
