using System.Drawing;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591
namespace C1.Win.BeldaTor {

	/// <summary>
	/// Represents a highlighted range together with its highlight attributes.
	/// </summary>
	public class C1FragmentHighlight {
		/// <summary>
		/// The range is kept untyped; this class only pairs it with the attributes and never looks
		/// inside it.
		/// </summary>
		object _range;
		C1HighlightAttrs _attrs;
		public C1FragmentHighlight(object range, C1HighlightAttrs attrs) {
			_range = range; _attrs = attrs;
		}
		public object Range { get { return _range; } }
		public C1HighlightAttrs Attrs { get { return _attrs; } }
	}

	#region ** struct C1HighlightAttrs
	/// <summary>
	/// Represents highlight attributes.
	/// </summary>
	/// <seealso cref="C1FragmentHighlight"/>
	public struct C1HighlightAttrs {
		/// <summary>
		/// A default instance of this struct has both colors set to Color.Empty.
		/// </summary>
		private Color _backColor, _foreColor;

		/// <summary>
		/// Gets or sets the background color of the highlight area.
		/// </summary>
		public Color BackColor { get { return _backColor; } set { _backColor = value; } }
		/// <summary>
		/// Gets or sets the foreground color for the characters in the highlight area.
		/// </summary>
		public Color ForeColor { get { return _foreColor; } set { _foreColor = value; } }
	}
	#endregion
}
#pragma warning restore 1591
