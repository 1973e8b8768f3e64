using System;
using System.Collections.Generic;

namespace C1.Chart
{
	/// <summary>How a string drawn into a rectangle breaks its lines.</summary>
	public enum TextWrapping
	{
		None,
		Wrap,
		NoWrap,
		Truncate
	}

	/// <summary>
	/// The drawing surface that the chart renderers paint on. Colours, brushes and fonts are passed as
	/// objects, so each engine (GDI+, SVG) takes its own kinds.
	/// </summary>
	public interface IRenderEngine
	{
		void SetStroke(object stroke);
		void SetFill(object fill);
		void SetStrokeThickness(double thickness);
		void SetStrokePattern(double[] pattern);
		void SetFont(object font);
		object SetOpacity(object fill, double value);
		void SetClipRect(_Rect? clipRect);

		void DrawLine(double x1, double y1, double x2, double y2);
		void DrawLines(double[] x, double[] y);
		void DrawRect(double x, double y, double w, double h);
		void DrawEllipse(double cx, double cy, double rx, double ry);
		void DrawPolygon(double[] x, double[] y);
		void DrawImage(object image, double x, double y, double w, double h);
		void DrawPieSegment(double cx, double cy, double r, double startAngle, double sweepAngle);
		void DrawDonutSegment(double cx, double cy, double rOuter, double rInner, double startAngle, double sweepAngle);

		void DrawString(string text, _Point loc);
		void DrawStringRotated(string text, _Point loc, _Point center, double angle);
		_Size MeasureString(string text);
	}

	/// <summary>An engine that also measures and draws text laid out in a box.</summary>
	public interface IRenderEngine2 : IRenderEngine
	{
		_Size MeasureString(string text, _Size layoutSize);
		void DrawString(string text, _Rect rect, TextWrapping wrapping = TextWrapping.None);
	}

	/// <summary>Marks an engine that can fill areas with image textures.</summary>
	public interface IImageRenderEngine
	{
	}

	/// <summary>An engine that paints on a GDI+ surface.</summary>
	public interface IGdiRenderEngine
	{
		System.Drawing.Graphics Graphics { get; }
	}
}
