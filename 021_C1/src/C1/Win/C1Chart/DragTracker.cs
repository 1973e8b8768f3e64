/*
 * Draws temporary line overlays on a Windows Forms control during a drag and erases them from a
 * saved image of the control. It also defines the chart's fixed three-axis collection, a plain
 * list copy of it, and the arguments of an axis scroll event. DragTracker captures the control
 * once when built and queues polylines. CommitOverlay then alternates between two actions: it
 * paints the queued lines over a copy of that image, then restores the covered pixels from it.
 * Lines are drawn through GDI on a memory device context so a raster operation mode can apply to
 * them.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class DragTracker : IDisposable
{
	private Control control;

	private Graphics controlGraphics;

	/// <summary>
	/// Image of the control taken at construction and never refreshed here. It serves as the
	/// background under new lines and as the source for erasing them.
	/// </summary>
	private Bitmap snapshot;

	/// <summary>
	/// Area covered by the overlay now on screen, in control pixels. Empty means nothing is shown.
	/// While it is non-empty, new polylines are ignored.
	/// </summary>
	private Rectangle dirtyRect = Rectangle.Empty;

	private List<Point[]> polylines;

	[DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetROP2")]
	private static extern int SetROP2(IntPtr hdc, int mode);

	[DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "MoveToEx")]
	private static extern bool MoveToEx(IntPtr hdc, int x, int y, IntPtr previousPoint);

	[DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LineTo")]
	private static extern bool LineTo(IntPtr hdc, int x, int y);

	[DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC", SetLastError = true)]
	private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

	[DllImport("gdi32.dll", EntryPoint = "SelectObject")]
	public static extern IntPtr SelectObject([In] IntPtr hdc, [In] IntPtr gdiObject);

	[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
	private static extern bool DeleteObject(IntPtr gdiObject);

	[DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
	private static extern bool DeleteDC(IntPtr hdc);

	[DllImport("gdi32.dll", EntryPoint = "SetGraphicsMode")]
	public static extern int SetGraphicsMode(IntPtr hdc, int mode);

	public DragTracker(Control target)
	{
		control = target;
		controlGraphics = control.CreateGraphics();
		controlGraphics.SmoothingMode = SmoothingMode.AntiAlias;
		// The bitmap matches the control's size, so snapshot pixels line up with control pixels
		// when dirtyRect is copied between them.
		snapshot = new Bitmap(target.Width, target.Height, controlGraphics);
		control.DrawToBitmap(snapshot, target.DisplayRectangle);
	}

	~DragTracker()
	{
		Dispose();
	}

	public bool HasDirtyRegion
	{
		get
		{
			return !dirtyRect.IsEmpty;
		}
	}

	public void Dispose()
	{
		if (controlGraphics != null)
		{
			Graphics graphics = controlGraphics;
			controlGraphics = null;
			graphics.Dispose();
		}
		if (snapshot != null)
		{
			Bitmap bitmap = snapshot;
			snapshot = null;
			bitmap.Dispose();
		}
		ClearPolylines();
	}

	public void ClearPolylines()
	{
		if (polylines != null)
		{
			List<Point[]> list = polylines;
			polylines = null;
			// The field is nulled before clearing, so the next AddPolyline starts a new list.
			list.Clear();
		}
	}

	private Point[] RoundPoints(PointF[] points)
	{
		Point[] array = new Point[points.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = Point.Round(points[i]);
		}
		return array;
	}

	public void AddPolyline(Point[] points)
	{
		// Polylines are queued only while no overlay is shown, so lines added between drawing and
		// erasing are dropped.
		if (dirtyRect.IsEmpty)
		{
			if (polylines == null)
			{
				polylines = new List<Point[]>();
			}
			polylines.Add(points);
		}
	}

	public void AddFloatPolyline(PointF[] points)
	{
		if (dirtyRect.IsEmpty)
		{
			AddPolyline(RoundPoints(points));
		}
	}

	public void CommitOverlay()
	{
		// A commit after a drawn overlay erases it by copying the snapshot pixels under dirtyRect
		// back onto the control.
		if (!dirtyRect.IsEmpty)
		{
			controlGraphics.DrawImage(snapshot, dirtyRect, dirtyRect, GraphicsUnit.Pixel);
			dirtyRect = Rectangle.Empty;
			return;
		}
		if (polylines == null || polylines.Count == 0)
		{
			return;
		}
		int minX = int.MaxValue;
		int maxX = int.MinValue;
		int minY = int.MaxValue;
		int maxY = int.MinValue;
		foreach (Point[] item in polylines)
		{
			for (int i = 0; i < item.Length; i++)
			{
				if (item[i].X < minX)
				{
					minX = item[i].X;
				}
				if (item[i].X > maxX)
				{
					maxX = item[i].X;
				}
				if (item[i].Y < minY)
				{
					minY = item[i].Y;
				}
				if (item[i].Y > maxY)
				{
					maxY = item[i].Y;
				}
			}
		}
		// Reached when every queued array is empty, so no bounds were found.
		if (minX == int.MaxValue && maxX == int.MinValue && minY == int.MaxValue && maxY == int.MinValue)
		{
			return;
		}
		int width = maxX - minX;
		int height = maxY - minY;
		// For example, points (10,20) and (30,25) give a 20 by 5 span and dirtyRect (9,19,22,7),
		// with one spare pixel on each side. If all points fall on one pixel, nothing is drawn and
		// the queue is kept.
		if (minX != maxX || minY != maxY)
		{
			dirtyRect = new Rectangle(minX - 1, minY - 1, width + 2, height + 2);
			using (Bitmap bitmap = new Bitmap(dirtyRect.Width, dirtyRect.Height, controlGraphics))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					// The background comes from the snapshot, not the screen, so an earlier
					// overlay does not show through.
					graphics.DrawImage(snapshot, new Rectangle(Point.Empty, dirtyRect.Size), dirtyRect, GraphicsUnit.Pixel);
					// The offset moves control coordinates into the small bitmap, whose origin is
					// dirtyRect's top-left corner.
					DrawPolylines(graphics, bitmap, polylines, new Point(-dirtyRect.X, -dirtyRect.Y));
				}
				controlGraphics.DrawImage(bitmap, dirtyRect, new Rectangle(Point.Empty, dirtyRect.Size), GraphicsUnit.Pixel);
			}
			// The queue is emptied only after drawing, leaving dirtyRect set so the next commit
			// erases.
			ClearPolylines();
		}
	}

	public static void DrawPolylines(Graphics graphics, Bitmap bitmap, List<Point[]> lines, Point offset)
	{
		IntPtr graphicsHdc = graphics.GetHdc();
		// The Graphics handle is released right after the memory DC is made, because GDI+ drawing
		// on that Graphics is blocked while the handle is held.
		IntPtr hdc = CreateCompatibleDC(graphicsHdc);
		graphics.ReleaseHdc(graphicsHdc);
		// GetHbitmap makes a separate GDI copy. Lines go onto that copy, which is then converted
		// back and painted over the whole of graphics.
		IntPtr hbitmap = bitmap.GetHbitmap();
		IntPtr oldBitmap = SelectObject(hdc, hbitmap);
		// The previous raster operation mode is kept so it can be restored before the GDI bitmap
		// is deselected.
		int oldMode = SetROP2(hdc, 10);
		SetGraphicsMode(hdc, 2);
		foreach (Point[] item in lines)
		{
			// Each polyline moves to its first point, then draws a segment to each following
			// point.
			Point point = item[0];
			point.Offset(offset);
			MoveToEx(hdc, point.X, point.Y, IntPtr.Zero);
			for (int i = 1; i < item.Length; i++)
			{
				point = item[i];
				point.Offset(offset);
				LineTo(hdc, point.X, point.Y);
			}
		}
		SetROP2(hdc, oldMode);
		SelectObject(hdc, oldBitmap);
		Bitmap result = Image.FromHbitmap(hbitmap);
		// Clearing first makes the result replace the old content instead of blending with it.
		graphics.Clear(Color.Transparent);
		graphics.DrawImage(result, 0, 0);
		// FromHbitmap makes its own copy, so the GDI bitmap and memory DC can be deleted here.
		DeleteObject(hbitmap);
		DeleteDC(hdc);
	}
}

namespace C1.Win.C1Chart
{
	#pragma warning disable 1591

	[Editor(typeof(AxesCollectionEditor), typeof(UITypeEditor))]
	public class AxesCollection : System.Collections.ReadOnlyCollectionBase
	{
		internal AxesChartArea OwnerModel;

		internal AxisCollection ToAxisList()
		{
			return new AxisCollection(this);
		}

		internal AxesCollection(AxesChartArea model)
		{
			OwnerModel = model;
			Area area = Area.FromModel(OwnerModel);
			// The order fixes the indices: 0 is X, 1 is Y, 2 is Y2. No add method is exposed, so
			// the set stays these three.
			InnerList.AddRange(new Axis[3] { area.AxisX, area.AxisY, area.AxisY2 });
			InnerList.TrimToSize();
		}

		[Description("Gets the specified axis by index.")]
		public Axis this[int index]
		{
			get
			{
				return (Axis)InnerList[index];
			}
		}

		[Description("Gets the specified axis by name.")]
		public Axis this[string AxisName]
		{
			get
			{
				// Any name other than the Y or Y2 spellings, including "X", null or a misspelling,
				// falls through to index 0 and returns the X axis.
				int index = 0;
				switch (AxisName)
				{
				case "Y":
				case "y":
					index = 1;
					break;
				case "Y2":
				case "y2":
					index = 2;
					break;
				}
				return this[index];
			}
		}
	}
	#pragma warning restore 1591
}

internal class AxisCollection : System.Collections.CollectionBase
{
	public AxisCollection()
	{
	}

	/// <summary>
	/// Copies each axis of the given collection, in order, into this list.
	/// </summary>
	public AxisCollection(AxesCollection axes)
	{
		foreach (Axis item in axes)
		{
			InnerList.Add(item);
		}
	}

	public Axis this[int index]
	{
		get
		{
			return (Axis)InnerList[index];
		}
	}
}
namespace C1.Win.C1Chart
{
	#pragma warning disable 1591

	public class AxisScrollEventArgs
	{
		private double newValue;

		private double oldValue;

		private System.Windows.Forms.ScrollOrientation orientation;

		private System.Windows.Forms.ScrollEventType eventType;

		private AxisIdEnum axisId;

		private AxisScrollEventArgs()
		{
		}

		/// <summary>
		/// Defaults are both values zero, horizontal orientation and event type First.
		/// </summary>
		public AxisScrollEventArgs(AxisIdEnum id)
		{
			axisId = id;
			newValue = 0.0;
			oldValue = 0.0;
			orientation = System.Windows.Forms.ScrollOrientation.HorizontalScroll;
			eventType = System.Windows.Forms.ScrollEventType.First;
		}

		public AxisScrollEventArgs(AxisIdEnum id, System.Windows.Forms.ScrollEventType type, double oldValue, double newValue, System.Windows.Forms.ScrollOrientation orientation)
		{
			axisId = id;
			this.newValue = newValue;
			this.oldValue = oldValue;
			this.orientation = orientation;
			eventType = type;
		}

		public double OldValue
		{
			get
			{
				return oldValue;
			}
		}

		public AxisIdEnum AxisId
		{
			get
			{
				return axisId;
			}
		}

		public System.Windows.Forms.ScrollOrientation ScrollOrientation
		{
			get
			{
				return orientation;
			}
		}

		public System.Windows.Forms.ScrollEventType ScrollEventType
		{
			get
			{
				return eventType;
			}
		}

		/// <summary>
		/// NewValue is the only value with a setter; every other property is fixed by the
		/// constructor.
		/// </summary>
		public double NewValue
		{
			get
			{
				return newValue;
			}
			set
			{
				newValue = value;
			}
		}
	}
	#pragma warning restore 1591
}
