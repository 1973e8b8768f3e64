using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

#pragma warning disable 1591
namespace C1.Win.BeldaTor {
	/// <summary>
	///		<para>Represents rendering attributes for a DrawText operation. </para>
	///	</summary>
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct DrawAttrs {
		private Color _fillColor;

		/// <summary>
		///		<para>Gets or sets a color to fill the area imposed by the text
		///		operation during drawing (or the second color in case of gradient fill).</para>
		///	</summary>
		public Color FillColor { get { return _fillColor; } set { _fillColor = value; } }

		/// <summary>
		/// These are presets with a transparent and a white fill. A plain new DrawAttrs() has an
		/// empty fill color, not the Default one.
		/// </summary>
		public readonly static DrawAttrs Default = new DrawAttrs { FillColor = Interop.C1Colors.Transparent };
		public readonly static DrawAttrs Whiten = new DrawAttrs { FillColor = Interop.C1Colors.White };
	}
}
#pragma warning restore 1591
