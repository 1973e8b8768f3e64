namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// The constructors of the bitmap viewer, written from their callers (its meta class, the
	/// legend form and the legend panels): it stands on no form, so it builds a context of its
	/// own, which takes the first registered platform.
	/// </summary>
	public partial class DRAROVEL_PvlViewerBmp
	{
		/// <summary>
		/// Viewer without a size.
		/// </summary>
		public DRAROVEL_PvlViewerBmp()
			: base( new DRAROVEL_PvlContext() )
		{
		}

		/// <summary>
		/// Viewer of the given bitmap size.
		/// </summary>
		/// <param name="_width">bitmap width</param>
		/// <param name="_height">bitmap height</param>
		public DRAROVEL_PvlViewerBmp( int _width, int _height )
			: this()
		{
			SetSize( _width, _height );
		}
	}
}
