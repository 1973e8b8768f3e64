using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using C1.Win.Interop;
using C1.Util.DX.DirectWrite;
using Color = System.Drawing.Color;
using Point = C1.Win.Interop.Point;
using Size = C1.Win.Interop.Size;
using Rect = C1.Win.Interop.Rect;
using Matrix = C1.Win.Interop.Matrix;

namespace C1.Win.BeldaTor.Util
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1Background // __xamldoc
	{
		Color GetColor();
		C1Brush GetBrush();
		C1Image GetImage();
		IImageAlign GetImageAlign();
	}


	#region Text related interfaces

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1TextFormat // __xamldoc
	{
		IC1FontFaceProvider Font { get; set; }
		string FontName { get; }
		C1FontWeight FontWeight { get; }
		C1FontStyle FontStyle { get; }
		C1FontStretch FontStretch { get; }
		float FontSize { get; }
		CultureInfo Culture { get; }
		/// <summary>
		/// Null means the direction is not set here and is inherited or found from the text.
		/// </summary>
		bool? RightToLeft { get; }
		C1TextDecoration TextDecoration { get; }
		Color BackColor { get; }
		C1Brush Brush { get; }
		Color ForeColor { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1TextRange // __xamldoc __xamlname:TextRangeInfo
	{
		/// <summary>
		/// GetFontFacePtr returns the font for the text range
		/// </summary>
		/// <returns>pointer to the IDWriteFontFace corresponding to the font for the given text range</returns>
		IntPtr GetFontFacePtr();

		/// <summary>
		/// GetFontFace returns the font for the text range
		/// </summary>
		/// <returns>font for the given text range</returns>
		FontFace GetFontFace();

		/// <summary>
		/// IsSideways
		/// </summary>
		/// <returns>flag for sideways alignment</returns>
		bool IsSideways { get; }

		/// <summary>
		/// BidiLevel
		/// </summary>
		byte BidiLevel { get; }

		/// <summary>
		/// The offset is measured from the top of the range's line box, in the units the layout
		/// uses.
		/// </summary>
		double GetBaseLineOffset();

		// DirectWrite wrappers

		/// <summary>
		/// FontEmSize
		/// </summary>
		/// <returns>float value of the font size associated with the given text range</returns>
		float FontEmSize { get; } // __context {C1Win1000Element}

		/// <summary>
		/// FontFamilyName
		/// </summary>
		/// <returns>font family associated with the given text range</returns>
		string DWFontFamilyName { get; }

		/// <summary>
		/// Font style: Normal, Italic or Oblique
		/// </summary>
		C1FontStyle DWFontStyle { get; }

		/// <summary>
		/// Font weight: Thin, Light, Normal, Bold, Black etc
		/// </summary>
		C1FontWeight DWFontWeight { get; }

		/// <summary>
		/// Font stretch
		/// </summary>
		C1FontStretch DWFontStretch { get; }

		// GDI+ wrappers

		/// <summary>
		/// GdiFamilyName
		/// </summary>
		/// <returns>font family associated with the given text range converted to GDI+ equvalent</returns>
		string GdiFontName { get; }

		/// <summary>
		/// Converted to GDI font style: Regular, Italic, Bold or Combination
		/// </summary>
		System.Drawing.FontStyle GdiFontStyle { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1DXTextLayoutOwner
	{
		Factory Factory { get; }
		string DefaultFont { get; }
		/// <summary>
		/// Fonts to try, in order, when DefaultFont lacks a glyph; may be empty.
		/// </summary>
		string[] FallbackFonts { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1FontFaceProvider
	{
		FontFace GetFontFace();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1TextMeasurementContext
	{
		C1TextLayout CreateTextLayout();
		C1TextLayout TextLayout { get; }
		/// <summary>
		/// Used to convert between pixels and layout units; at 96 dpi one pixel is one Display
		/// unit.
		/// </summary>
		double DpiX { get; }
		double DpiY { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1TextSelectionBuilder
	{
		IC1TextMeasurementContext TextMeasurementContext { get; }
		/// <summary>
		/// Fragment size in pixels; all the Rect arguments below use the same pixel space.
		/// </summary>
		Size FragmentSizePx { get; }

		bool ContainsChar(Rect rectPx);


		/// <summary>
		/// Passed by ref so a large coordinate struct is not copied on every test.
		/// </summary>
		bool Contains(ref C1TextBlockCoords tbcPx);
		bool IntersectsWith(ref C1TextBlockCoords tbcPx);
		/// <summary>
		/// Bounds are relative to the fragment content area, not to the page.
		/// </summary>
		void AddTextBlock(String text, Rect boundsInFragmentContentAreaPx);

		void AddHighlight(object highlightInfo);
	}
	#endregion Text related interfaces

	#region Graphics interfaces

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IEmbeddedFont
	{
		/// <summary>
		/// Raw font file bytes in the format given by Format.
		/// </summary>
		byte[] Data { get; }
		EmbeddedFontFormat Format { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public interface INativeImage : IDisposable
	{
		Size GetSize();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public interface IPath : IDisposable
	{
		/// <summary>
		/// The returned sink must be closed and disposed before the path is used for bounds or
		/// drawing.
		/// </summary>
		IPathSink Open();
		/// <summary>
		/// Bounds are taken after applying matrix, so the identity matrix gives untransformed
		/// bounds.
		/// </summary>
		Rect GetBounds(Matrix matrix);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public interface IPathSink : IDisposable
	{
		void SetFillMode(FillMode fillMode);
		/// <summary>
		/// Each figure opens with BeginFigure and ends with EndFigure before the next one starts.
		/// </summary>
		void BeginFigure(Point point, FigureBegin figureBegin);
		void EndFigure(FigureEnd figureEnd);
		void AddArc(ArcSegment arcSegment);
		void AddLine(Point pointTo);
		/// <summary>
		/// Cubic curve from the current point, with p1 and p2 as control points.
		/// </summary>
		void AddBeizer(Point p1, Point p2, Point endPoint);
		/// <summary>
		/// Quadratic curve from the current point, with p1 as control point and p2 as end point.
		/// </summary>
		void AddQuadraticBeizer(Point p1, Point p2);
		void Close();
	}

	#endregion Graphics interfaces
}
