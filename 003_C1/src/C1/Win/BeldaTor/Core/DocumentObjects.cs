using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// An object that reaches its document through its owner.
	/// </summary>
	public interface IDocumentObjectOwner
	{
		BeldaTor Document { get; }
	}

	/// <summary>
	/// An object that can own render objects.
	/// </summary>
	public interface IRenderObjectOwner
	{
	}

	/// <summary>
	/// Marks the object that highlights found text and selections while pages are drawn.
	/// </summary>
	public interface IC1HighlightingManager
	{
		/// <summary>
		/// The highlights of the fragment's text, or null when it has none.
		/// </summary>
		IList<C1FragmentHighlight> GetFragmentHighlight(RenderFragment fragment);
	}

	/// <summary>
	/// Base class of the parts of a document that belong to an owner.
	/// </summary>
	public abstract class OwnedObject : IOwnedObject
	{
		object _owner;

		public object Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		public abstract object CreateSame();

		public abstract void AssignFrom(object source);

		public object Clone()
		{
			object result = CreateSame();
			((OwnedObject)result).AssignFrom(this);
			return result;
		}
	}

	/// <summary>
	/// Holds a GDI+ graphics used to measure text.
	/// </summary>
	internal class GraphicsHolder : IDisposable
	{
		readonly Bitmap _bitmap;
		readonly Graphics _graphics;

		GraphicsHolder()
		{
			_bitmap = new Bitmap(1, 1);
			_bitmap.SetResolution(96, 96);
			_graphics = Graphics.FromImage(_bitmap);
			_graphics.PageUnit = GraphicsUnit.Pixel;
		}

		public Graphics Graphics { get { return _graphics; } }

		/// <summary>
		/// Measures on the screen: no printer is reached here, so the device asked for is returned as
		/// the screen, and the printer name as null.
		/// </summary>
		public static GraphicsHolder FromDevice(MeasurementDevice device, string printerName, out MeasurementDevice usedDevice, out string usedPrinterName)
		{
			usedDevice = MeasurementDevice.Screen;
			usedPrinterName = null;
			return new GraphicsHolder();
		}

		public void Dispose()
		{
			_graphics.Dispose();
			_bitmap.Dispose();
		}
	}

	/// <summary>
	/// Arbitrary named properties of a document.
	/// </summary>
	public class Dictionary : Dictionary<string, object>
	{
		public object Owner { get; set; }
	}

	/// <summary>
	/// Options making a document compatible with previous versions.
	/// </summary>
	public class CompatibilityOptions
	{
	}

	/// <summary>
	/// Author, title and other information about a document.
	/// </summary>
	public class DocumentInfo
	{
		public string Title { get; set; }
		public string Author { get; set; }
		public string Subject { get; set; }
	}

	/// <summary>
	/// A node of the document's outline (table of contents).
	/// </summary>
	public class OutlineNode
	{
		public OutlineNode(string caption, RenderObject target)
		{
			Caption = caption;
			Target = target;
		}

		public string Caption { get; set; }
		public RenderObject Target { get; set; }

		readonly OutlineNodeCollection _children = new OutlineNodeCollection();

		/// <summary>
		/// Gets the nodes under this one.
		/// </summary>
		public OutlineNodeCollection Children { get { return _children; } }

		public bool HasChildren { get { return _children.Count > 0; } }

		/// <summary>
		/// Gets the place of the target on the generated pages (its first fragment), or null while
		/// the target has no fragment on a page.
		/// </summary>
		public C1LinkTargetBase LinkTarget
		{
			get
			{
				C1BookmarkPosition position = Target != null && Target.Document != null ? Target.Document.FindPosition(Target) : null;
				return position != null ? new C1LinkTargetPage(null, position.PageIndex, position.PageBounds) : null;
			}
		}
	}

	/// <summary>
	/// The outline nodes of a document.
	/// </summary>
	public class OutlineNodeCollection : Collection<OutlineNode>
	{
		public object Owner { get; set; }
	}

	/// <summary>
	/// Page size and margins, in document units (1/96 inch).
	/// </summary>
	public class C1PageSettings : ICloneable
	{
		public double Width { get; set; } = 816;
		public double Height { get; set; } = 1056;
		public double LeftMargin { get; set; } = 96;
		public double TopMargin { get; set; } = 96;
		public double RightMargin { get; set; } = 96;
		public double BottomMargin { get; set; } = 96;

		/// <summary>
		/// Gets whether the page is wider than it is high.
		/// </summary>
		public bool Landscape { get { return Width > Height; } }

		/// <summary>
		/// The page size and margins as printer page settings (in hundredths of an inch) for the
		/// printer.
		/// </summary>
		public System.Drawing.Printing.PageSettings ToPageSettings(System.Drawing.Printing.PrinterSettings printerSettings)
		{
			var result = new System.Drawing.Printing.PageSettings(printerSettings);
			bool landscape = Landscape;
			result.Landscape = landscape;
			int width = ToHundredths(landscape ? Height : Width);
			int height = ToHundredths(landscape ? Width : Height);
			result.PaperSize = new System.Drawing.Printing.PaperSize("Custom", width, height);
			result.Margins = new System.Drawing.Printing.Margins(ToHundredths(LeftMargin), ToHundredths(RightMargin), ToHundredths(TopMargin), ToHundredths(BottomMargin));
			return result;
		}

		/// <summary>
		/// Takes the page size and margins of printer page settings.
		/// </summary>
		public void AssignFrom(System.Drawing.Printing.PageSettings source)
		{
			double width = FromHundredths(source.PaperSize.Width);
			double height = FromHundredths(source.PaperSize.Height);
			Width = source.Landscape ? height : width;
			Height = source.Landscape ? width : height;
			LeftMargin = FromHundredths(source.Margins.Left);
			TopMargin = FromHundredths(source.Margins.Top);
			RightMargin = FromHundredths(source.Margins.Right);
			BottomMargin = FromHundredths(source.Margins.Bottom);
		}

		static int ToHundredths(double value)
		{
			return (int)Math.Round(value * 100 / 96);
		}

		static double FromHundredths(int value)
		{
			return value * 96 / 100.0;
		}

		public object Clone()
		{
			var result = new C1PageSettings();
			result.AssignFrom(this);
			return result;
		}

		public void AssignFrom(C1PageSettings source)
		{
			Width = source.Width;
			Height = source.Height;
			LeftMargin = source.LeftMargin;
			TopMargin = source.TopMargin;
			RightMargin = source.RightMargin;
			BottomMargin = source.BottomMargin;
		}
	}
}

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// An object that can make a copy of itself.
	/// </summary>
	public interface ICloneableObject
	{
		object Clone();
	}

	/// <summary>
	/// Tells of a change to a collection: the item and its index.
	/// </summary>
	public class NotifyCollectionEventArgs : EventArgs
	{
		public NotifyCollectionEventArgs(object item, int index)
		{
			Item = item;
			Index = index;
		}

		public object Item { get; private set; }
		public int Index { get; private set; }
	}

	/// <summary>
	/// Tells of a change to a property by its name.
	/// </summary>
	public class PropertyNotifyEventArgs : EventArgs
	{
		public PropertyNotifyEventArgs(string propertyName)
		{
			PropertyName = propertyName;
		}

		public string PropertyName { get; private set; }
	}
}
