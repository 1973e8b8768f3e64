/*
 * Event-argument, exception and small result types passed between a document source and its users.
 * The AsyncCompletedEventArgs subclasses pair an operation's result with its error and
 * cancellation flag; the getters for Position, Errors and Page call RaiseExceptionIfNecessary
 * first, so reading them after a failed or cancelled operation throws instead of returning a
 * default, while values naming the request, such as PageIndex, LinkTarget, Action and Exporter,
 * stay readable. SecurityErrorEventArgs carries a settable Retry flag for handlers to answer an
 * access failure. BeldaTorSourceFeatures lets each source declare which viewing modes it supports.
 */
using System;
using System.Collections.Generic;

namespace C1.Win.BeldaTor
{
	public class PagesLoadedEventArgs : EventArgs
	{
		/// <summary>
		/// Single-page form: the count defaults to 1.
		/// </summary>
		public PagesLoadedEventArgs(int startIndex) :
			this(startIndex, 1)
		{ }

		public PagesLoadedEventArgs(int startIndex, int count)
		{
			this._startIndex = startIndex;
			this._count = count;
		}

		public int StartIndex { get { return _startIndex; } }
		public int Count { get { return _count; } }

		private int _startIndex;
		private int _count;
	}

	public class BeldaTorSourceException : Exception
	{
		public BeldaTorSourceException(string message) : base(message) { }
		/// <summary>
		/// Builds the message with string.Format, which throws FormatException when a placeholder
		/// has no matching argument.
		/// </summary>
		public BeldaTorSourceException(string format, params object[] args) : this(string.Format(format, args)) { }
	}

	public abstract class BeldaTorSourceFeatures
	{
		public abstract bool SupportsPaginated { get; }
		public abstract bool SupportsNonPaginated { get; }
		public abstract bool SupportsTextSearchInPaginatedMode { get; }
		public abstract bool SupportsTextSelectionInPaginatedMode { get; }
		/// <summary>
		/// The only member with a body: page settings count as supported unless a source overrides
		/// it.
		/// </summary>
		public virtual bool SupportsPageSettings { get { return true; } }
	}

	/// <summary>
	/// Immutable record of one failed parameter check: the parameter, the rejected value and the
	/// message.
	/// </summary>
	public class ParameterValidationError
	{
		private Parameter _parameter;
		private object _value;
		private string _error;

		public Parameter Parameter { get { return _parameter; } }
		public object Value { get { return _value; } }
		public string ErrorMessage { get { return _error; } }

		public ParameterValidationError(Parameter parameter, object value, string errorMessage)
		{
			this._parameter = parameter;
			this._value = value;
			this._error = errorMessage;
		}
	}

	/// <summary>
	/// Immutable pair of a page index and a rectangle on that page.
	/// </summary>
	public class C1BookmarkPosition
	{
		public int PageIndex { get { return _pageIndex; } }
		public C1.Win.Interop.Rect PageBounds { get { return _pageBounds; } }

		public C1BookmarkPosition(int pageIndex, C1.Win.Interop.Rect pageBounds)
		{
			this._pageIndex = pageIndex;
			this._pageBounds = pageBounds;
		}

		private int _pageIndex;
		private C1.Win.Interop.Rect _pageBounds;
	}

	public class SecurityException : Exception
	{
		public string Path { get { return _path; } }

		/// <summary>
		/// A null message makes Exception supply its default text; the cause is kept as
		/// InnerException.
		/// </summary>
		public SecurityException(string path, Exception ex) :
			base(null, ex)
		{
			_path = path;
		}

		private string _path;
	}

	public class SecurityErrorEventArgs : EventArgs
	{
		public SecurityErrorEventArgs(string path, int failedAttemptCount)
		{
			_path = path;
			_failedAttemptCount = failedAttemptCount;
		}

		public string Path { get { return _path; } }

		public int FailedAttemptCount { get { return _failedAttemptCount; } }

		/// <summary>
		/// Handlers set this to ask for another attempt; it starts as false.
		/// </summary>
		public bool Retry { get { return _retry; } set { _retry = value; } }

		private string _path;
		private bool _retry;
		private int _failedAttemptCount;
	}

	public class ExecuteActionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private C1BookmarkPosition _position;
		private BeldaTorAction _action;

		/// <summary>
		/// No user state reaches the base, so UserState is always null.
		/// </summary>
		public ExecuteActionCompletedEventArgs(BeldaTorAction action, C1BookmarkPosition position, Exception error, bool cancelled) :
			base(error, cancelled, null)
		{
			_position = position;
			_action = action;
		}

		public C1BookmarkPosition Position
		{
			// RaiseExceptionIfNecessary throws InvalidOperationException when the operation was
			// cancelled and TargetInvocationException wrapping Error when it failed.
			get { RaiseExceptionIfNecessary(); return _position; }
		}

		public BeldaTorAction Action
		{
			get { return _action; }
		}
	}

	public class ValidateParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		public ValidateParametersCompletedEventArgs(List<ParameterValidationError> errors, Exception error, bool cancelled) :
			base(error, cancelled, null)
		{
			_errors = errors;
		}

		public List<ParameterValidationError> Errors
		{
			get { RaiseExceptionIfNecessary(); return _errors; }
		}

		private List<ParameterValidationError> _errors;
	}

	public class GetPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{

		public GetPageCompletedEventArgs(int pageIndex, C1Page page, Exception error, bool cancelled) :
			base(error, cancelled, null)
		{
			this._pageIndex = pageIndex;
			this._page = page;
		}

		/// <summary>
		/// Readable after a failure, unlike Page, so handlers can tell which request failed.
		/// </summary>
		public int PageIndex { get { return _pageIndex; } }

		public C1Page Page
		{
			get { RaiseExceptionIfNecessary(); return _page; }
		}


		private int _pageIndex;
		private C1Page _page;
	}

	public class GetLinkTargetPositionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		public GetLinkTargetPositionCompletedEventArgs(C1LinkTargetBase linkTarget, C1BookmarkPosition position, Exception error, bool cancelled) :
			base(error, cancelled, null)
		{
			this._linkTarget = linkTarget;
			this._position = position;
		}

		/// <summary>
		/// Unguarded, so it identifies the request even when Error is set.
		/// </summary>
		public C1LinkTargetBase LinkTarget { get { return _linkTarget; } }

		public C1BookmarkPosition Position
		{
			get { RaiseExceptionIfNecessary(); return _position; }
		}


		private C1LinkTargetBase _linkTarget;
		private C1BookmarkPosition _position;
	}

	public class ExportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		public ExportCompletedEventArgs(Export.ExportFilter exporter, Exception error, bool cancelled) :
			base(error, cancelled, null)
		{

			this._exporter = exporter;
		}

		/// <summary>
		/// Not guarded by RaiseExceptionIfNecessary, so it can be read even when the export failed
		/// or was cancelled.
		/// </summary>
		public Export.ExportFilter Exporter { get { return _exporter; } }

		private Export.ExportFilter _exporter;
	}
}
