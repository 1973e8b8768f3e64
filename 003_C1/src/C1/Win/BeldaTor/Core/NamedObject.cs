using System;
using System.Collections.ObjectModel;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// An owned object with a name, by which its collection finds it.
	/// </summary>
	public abstract class NamedObject : OwnedObject
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// A collection of named objects; each added object gets the collection as owner.
	/// </summary>
	public class NamedCollection<T> : Collection<T> where T : NamedObject
	{
		/// <summary>
		/// The object holding the collection.
		/// </summary>
		public object Owner { get; set; }

		/// <summary>
		/// Gets the object with the name (case-insensitive), or null.
		/// </summary>
		public T this[string name]
		{
			get
			{
				int i = IndexByName(name);
				return i >= 0 ? this[i] : null;
			}
		}

		public int IndexByName(string name)
		{
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		protected override void InsertItem(int index, T item)
		{
			item.Owner = this;
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, T item)
		{
			this[index].Owner = null;
			item.Owner = this;
			base.SetItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Owner = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (T item in this)
				item.Owner = null;
			base.ClearItems();
		}
	}
}

namespace C1.Win.BeldaTor.Export
{
	/// <summary>
	/// Base class of the filters that export a document source; the export completion event names
	/// the filter that ran.
	/// </summary>
	public abstract class ExportFilter : IDisposable
	{
		/// <summary>
		/// Gets or sets the file the document is exported to.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Gets or sets whether the filter asks the user for its options before exporting (for
		/// filters that have options).
		/// </summary>
		public bool ShowOptions { get; set; }

		/// <summary>
		/// Gets or sets whether the exported file is opened once written.
		/// </summary>
		public bool Preview { get; set; }

		/// <summary>
		/// Writes the document to <see cref="FileName"/>, then opens the file when
		/// <see cref="Preview"/> is set.
		/// </summary>
		internal void Run(BeldaTor document)
		{
			Export(document);
			if (Preview)
				System.Diagnostics.Process.Start(FileName);
		}

		protected abstract void Export(BeldaTor document);

		public virtual void Dispose()
		{
		}
	}

	/// <summary>
	/// A format a document can be exported to: its name, its file extension and the filter that
	/// writes it.
	/// </summary>
	public class ExportProvider
	{
		readonly Func<ExportFilter> _create;

		public ExportProvider(string formatName, string defaultExtension, Func<ExportFilter> create)
		{
			FormatName = formatName;
			DefaultExtension = defaultExtension;
			_create = create;
		}

		public string FormatName { get; private set; }

		public string DefaultExtension { get; private set; }

		public ExportFilter NewExporter()
		{
			return _create();
		}

		/// <summary>
		/// The page-image formats every generated document can be written to.
		/// </summary>
		internal static readonly ExportProvider[] ImageProviders =
		{
			new ExportProvider("PNG", "png", () => new ImageExportFilter(System.Drawing.Imaging.ImageFormat.Png)),
			new ExportProvider("JPEG", "jpg", () => new ImageExportFilter(System.Drawing.Imaging.ImageFormat.Jpeg)),
			new ExportProvider("BMP", "bmp", () => new ImageExportFilter(System.Drawing.Imaging.ImageFormat.Bmp)),
		};
	}

	/// <summary>
	/// Writes each page as an image at 96 dpi: the first page to the file name, page n to the file
	/// name with "_n" before the extension.
	/// </summary>
	internal class ImageExportFilter : ExportFilter
	{
		readonly System.Drawing.Imaging.ImageFormat _format;

		internal ImageExportFilter(System.Drawing.Imaging.ImageFormat format)
		{
			_format = format;
		}

		protected override void Export(BeldaTor document)
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FileName), System.IO.Path.GetFileNameWithoutExtension(FileName));
			string extension = System.IO.Path.GetExtension(FileName);
			for (int i = 0; i < document.Pages.Count; i++)
			{
				using (System.Drawing.Bitmap image = document.Pages[i].ToImage(96f))
					image.Save(i == 0 ? FileName : path + "_" + (i + 1) + extension, _format);
			}
		}
	}
}
