// Stand-in for the PDF document source: the PDF engine it draws with is in no part (see RenderPdfFragment.cs),
// so the source keeps the file it loads and makes a document without pages.
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A document source over a PDF file; this stand-in shows no pages.
	/// </summary>
	public class C1PdfDocumentSource : BeldaTorSource
	{
		public C1PdfDocumentSource()
		{
		}

		public C1PdfDocumentSource(IContainer container) : this()
		{
			container?.Add(this);
		}

		/// <summary>
		/// Gets the path of the file loaded last, or null.
		/// </summary>
		public string DocumentLocation { get; private set; }

		/// <summary>
		/// Takes the PDF file as the document of the source.
		/// </summary>
		public void LoadFromFile(string fileName)
		{
			DocumentLocation = fileName;
			Dirty = true;
		}

		/// <summary>
		/// Drops the loaded file.
		/// </summary>
		public void ClearContent()
		{
			DocumentLocation = null;
			Dirty = true;
		}

		protected override BeldaTor CreateDocument()
		{
			return new BeldaTor();
		}
	}
}
