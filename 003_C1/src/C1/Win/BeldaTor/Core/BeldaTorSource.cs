using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using C1.Win.BeldaTor.Export;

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
		/// Checks the parameters' values and gives the errors found; the base source has no rule to
		/// check them by, so it finds none.
		/// </summary>
		public virtual List<ParameterValidationError> ValidateParameters()
		{
			return new List<ParameterValidationError>();
		}

		/// <summary>
		/// Gets whether the document can be generated now (the source is neither disposed nor
		/// generating).
		/// </summary>
		public virtual bool IsGenerateAllowed()
		{
			return !IsDisposed && !IsBusy;
		}

		/// <summary>
		/// Where a link target leads in the generated document: a page target gives its page and
		/// bounds, a bookmark the first fragment of the render object of that name; null when the
		/// place is not on a page.
		/// </summary>
		public C1BookmarkPosition GetLinkTargetPosition(C1LinkTargetBase linkTarget)
		{
			var page = linkTarget as C1LinkTargetPage;
			if (page != null)
				return page.PageIndex >= 0 && page.PageIndex < PageCount ? new C1BookmarkPosition(page.PageIndex, page.PageBounds) : null;
			var bookmark = linkTarget as C1LinkTarget;
			if (bookmark != null && bookmark.Bookmark != null && _document != null)
			{
				RenderObject ro = _document.FindRenderObject(bookmark.Bookmark);
				return ro != null ? _document.FindPosition(ro) : null;
			}
			return null;
		}

		/// <summary>
		/// Runs a document action of a hyperlink and gives the place to show afterwards (null to
		/// stay). The base source has no actions to run.
		/// </summary>
		public virtual C1BookmarkPosition ExecuteAction(BeldaTorAction action)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the context (the document shown, for sources that switch between documents) to
		/// come back to later; the base source shows one document and has none.
		/// </summary>
		public virtual BeldaTorSourceContext GetContext()
		{
			return null;
		}

		/// <summary>
		/// Goes back to a context got from <see cref="GetContext"/>; the base source has only its
		/// one document.
		/// </summary>
		public virtual void SetContext(BeldaTorSourceContext context)
		{
		}

		/// <summary>
		/// Gets the print options the viewer starts from.
		/// </summary>
		public C1PrintOptions DefaultPrintOptions { get { return _defaultPrintOptions; } }

		readonly C1PrintOptions _defaultPrintOptions = new C1PrintOptions();

		/// <summary>
		/// Reports the progress of a long operation (0 to 1); false when a handler asked to cancel.
		/// </summary>
		public bool OnLongOperation(double complete, bool canCancel)
		{
			var e = new LongOperationEventArgs(complete, canCancel);
			OnLongOperation(e);
			return !(canCancel && e.Cancel);
		}

		/// <summary>
		/// Draws a generated page into a new metafile, which the caller disposes.
		/// </summary>
		public void GetPageMetafile(int pageIndex, out Metafile metafile, out bool dispose)
		{
			C1Page page = GetLoadedPage(pageIndex);
			metafile = page != null ? page.ToMetafile() : null;
			dispose = metafile != null;
		}

		/// <summary>
		/// Gets the formats the generated document can be exported to.
		/// </summary>
		public virtual ExportProvider[] SupportedExportProviders { get { return ExportProvider.ImageProviders; } }

		/// <summary>
		/// Exports the generated document through the filter.
		/// </summary>
		public void Export(ExportFilter filter)
		{
			if (_document == null)
				throw new InvalidOperationException();
			filter.Run(_document);
		}

		volatile bool _asyncActive, _cancelRequested;

		/// <summary>
		/// Gets whether a generation started by <see cref="GenerateAsync"/> is running.
		/// </summary>
		public bool IsAsyncOperationActive()
		{
			return _asyncActive;
		}

		/// <summary>
		/// Asks the running asynchronous generation to stop: <see cref="GenerateCompleted"/> reports
		/// it as cancelled.
		/// </summary>
		public void CancelAsync()
		{
			if (_asyncActive)
				_cancelRequested = true;
		}

		public C1Page GetPage(int pageIndex)
		{
			return _document.Pages[pageIndex];
		}

		/// <summary>
		/// The page when the generated document holds it, else null.
		/// </summary>
		public C1Page GetLoadedPage(int pageIndex)
		{
			return _document != null && pageIndex >= 0 && pageIndex < _document.Pages.Count ? _document.Pages[pageIndex] : null;
		}

		/// <summary>
		/// Asks for a page that is not loaded yet; this source makes all its pages in
		/// <see cref="Generate"/>, so none is left to load.
		/// </summary>
		public void GetPageAsync(int pageIndex)
		{
		}

		/// <summary>
		/// Gets whether the source has been disposed.
		/// </summary>
		public bool IsDisposed { get; private set; }

		protected override void Dispose(bool disposing)
		{
			IsDisposed = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Makes the document and lays it out on pages.
		/// </summary>
		public void Generate()
		{
			IsBusy = true;
			try
			{
				Dirty = false;
				OnLongOperation(new LongOperationEventArgs(0, false));
				BeldaTor doc = CreateDocument();
				if (PageSettings != null)
					doc.PageSettings = PageSettings;
				doc.Generate();
				_document = doc;
				OnLongOperation(new LongOperationEventArgs(1, false));
			}
			finally
			{
				IsBusy = false;
			}
			PageCountChanged?.Invoke(this, EventArgs.Empty);
			PagesLoaded?.Invoke(this, new PagesLoadedEventArgs(0, PageCount));
		}

		/// <summary>
		/// Gets or sets the page size and margins that the generated document is laid out with; null
		/// keeps the document's own.
		/// </summary>
		public C1PageSettings PageSettings
		{
			get { return _pageSettings; }
			set
			{
				_pageSettings = value;
				Dirty = true;
			}
		}

		C1PageSettings _pageSettings;

		/// <summary>
		/// Gets whether the document must be generated again to show a change made since it was
		/// generated (for now, of <see cref="PageSettings"/>).
		/// </summary>
		public bool Dirty { get; protected set; }

		/// <summary>
		/// Generates the document on a thread of the pool; <see cref="GenerateCompleted"/> reports
		/// the end and the error, if any.
		/// </summary>
		public void GenerateAsync()
		{
			_cancelRequested = false;
			_asyncActive = true;
			System.Threading.ThreadPool.QueueUserWorkItem(state =>
			{
				Exception error = null;
				try
				{
					Generate();
				}
				catch (Exception ex)
				{
					error = ex;
				}
				bool cancelled = _cancelRequested;
				_asyncActive = false;
				_cancelRequested = false;
				GenerateCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, cancelled, null));
			});
		}

		/// <summary>
		/// Occurs when a generation started by <see cref="GenerateAsync"/> has ended.
		/// </summary>
		public event AsyncCompletedEventHandler GenerateCompleted;

		/// <summary>
		/// Occurs when a document action has been executed.
		/// </summary>
		public event EventHandler<ExecuteActionCompletedEventArgs> ExecuteActionCompleted;

		/// <summary>
		/// Occurs when an export has ended.
		/// </summary>
		public event EventHandler<ExportCompletedEventArgs> ExportCompleted;

		protected virtual void OnExecuteActionCompleted(ExecuteActionCompletedEventArgs e)
		{
			ExecuteActionCompleted?.Invoke(this, e);
		}

		protected virtual void OnExportCompleted(ExportCompletedEventArgs e)
		{
			ExportCompleted?.Invoke(this, e);
		}

		/// <summary>
		/// Gets or sets whether the document is shown page by page; this source lays it out on pages
		/// only (see <see cref="Features"/>).
		/// </summary>
		public bool Paginated { get; set; } = true;

		/// <summary>
		/// Gets what this source supports: pages, and text search and selection on them.
		/// </summary>
		public virtual BeldaTorSourceFeatures Features { get { return PagedFeatures.Instance; } }

		/// <summary>
		/// Gets the generated document's title, or null.
		/// </summary>
		public string DocumentName { get { return _document != null ? _document.DocumentInfo.Title : null; } }

		/// <summary>
		/// Gets whether the document is being generated.
		/// </summary>
		public bool IsBusy
		{
			get { return _busy; }
			private set
			{
				if (_busy == value)
					return;
				_busy = value;
				BusyStateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		bool _busy;

		/// <summary>
		/// Gets what the source is busy with.
		/// </summary>
		public BeldaTorSourceBusyState BusyState
		{
			get { return _busy ? BeldaTorSourceBusyState.Generating : BeldaTorSourceBusyState.None; }
		}

		/// <summary>
		/// Occurs when <see cref="BusyState"/> changes.
		/// </summary>
		public event EventHandler BusyStateChanged;

		/// <summary>
		/// Occurs when pages of the document have been made.
		/// </summary>
		public event PagesLoadedEventHandler PagesLoaded;

		/// <summary>
		/// Occurs when the generation starts and when it ends.
		/// </summary>
		public event LongOperationEventHandler LongOperation;

		protected virtual void OnLongOperation(LongOperationEventArgs e)
		{
			LongOperation?.Invoke(this, e);
		}

		/// <summary>
		/// The text from one character to the other (both included), or null.
		/// </summary>
		public BeldaTorRange GetDocumentRange(BeldaTorTextPosition start, BeldaTorTextPosition end, C1.Win.BeldaTor.Util.C1Graphics graphics)
		{
			return BeldaTorDocumentRange.Between(_document, start, end);
		}

		/// <summary>
		/// The word at the character, or null.
		/// </summary>
		public BeldaTorRange GetWordDocumentRange(BeldaTorTextPosition position, C1.Win.BeldaTor.Util.C1Graphics graphics)
		{
			return BeldaTorDocumentRange.Word(position);
		}

		/// <summary>
		/// All the text of the document, or null when it has none.
		/// </summary>
		public BeldaTorRange GetWholeDocumentRange(C1.Win.BeldaTor.Util.C1Graphics graphics)
		{
			return _document != null ? BeldaTorDocumentRange.FromPages(_document.Pages) : null;
		}

		/// <summary>
		/// All the text of the page, or null when it has none.
		/// </summary>
		public BeldaTorRange GetPageDocumentRange(C1Page page, C1.Win.BeldaTor.Util.C1Graphics graphics)
		{
			return BeldaTorDocumentRange.FromPages(new[] { page });
		}

		sealed class PagedFeatures : BeldaTorSourceFeatures
		{
			internal static readonly PagedFeatures Instance = new PagedFeatures();
			public override bool SupportsPaginated { get { return true; } }
			public override bool SupportsNonPaginated { get { return false; } }
			public override bool SupportsTextSearchInPaginatedMode { get { return true; } }
			public override bool SupportsTextSelectionInPaginatedMode { get { return true; } }
		}

		/// <summary>
		/// Makes the document of this source.
		/// </summary>
		protected abstract BeldaTor CreateDocument();
	}

	/// <summary>
	/// What a source is busy with.
	/// </summary>
	public enum BeldaTorSourceBusyState
	{
		None,
		Generating,
	}

	/// <summary>
	/// The progress of a long operation of a source.
	/// </summary>
	public class LongOperationEventArgs : EventArgs
	{
		public LongOperationEventArgs(double complete, bool canCancel)
		{
			Complete = complete;
			CanCancel = canCancel;
		}

		/// <summary>
		/// The part done, from 0 to 1.
		/// </summary>
		public double Complete { get; private set; }

		public bool CanCancel { get; private set; }

		/// <summary>
		/// Set by a handler to ask a cancellable operation to stop.
		/// </summary>
		public bool Cancel { get; set; }
	}

	public delegate void LongOperationEventHandler(object sender, LongOperationEventArgs e);
}
