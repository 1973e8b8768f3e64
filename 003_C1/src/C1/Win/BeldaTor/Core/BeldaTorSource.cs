using System;
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A source of a paginated document that a viewer shows: derived sources make the document in
	/// <see cref="Generate"/>, this class lays it out on pages.
	/// </summary>
	public abstract class BeldaTorSource : Component
	{
		readonly ParameterCollection _parameters;
		BeldaTor _document;

		protected BeldaTorSource()
		{
			_parameters = new ParameterCollection();
			_parameters.Owner = this;
		}

		/// <summary>
		/// Gets the parameters of the source.
		/// </summary>
		public ParameterCollection Parameters { get { return _parameters; } }

		/// <summary>
		/// Gets the document made by the last generation, or null.
		/// </summary>
		public BeldaTor Document { get { return _document; } }

		/// <summary>
		/// Gets the number of pages of the generated document.
		/// </summary>
		public int PageCount { get { return _document != null ? _document.Pages.Count : 0; } }

		/// <summary>
		/// Occurs when the number of pages changes.
		/// </summary>
		public event EventHandler PageCountChanged;

		/// <summary>
		/// Checks the parameters' values; the base source has no rule to check them by.
		/// </summary>
		public virtual void ValidateParameters()
		{
		}

		public C1Page GetPage(int pageIndex)
		{
			return _document.Pages[pageIndex];
		}

		/// <summary>
		/// Makes the document and lays it out on pages.
		/// </summary>
		public void Generate()
		{
			BeldaTor doc = CreateDocument();
			doc.Generate();
			_document = doc;
			PageCountChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Makes the document of this source.
		/// </summary>
		protected abstract BeldaTor CreateDocument();
	}
}
