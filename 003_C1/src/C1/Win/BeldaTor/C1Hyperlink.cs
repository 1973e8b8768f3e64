using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

#pragma warning disable 1591
namespace C1.Win.BeldaTor {
	#region ** class C1Hyperlink

	/// <summary>
	/// Represents a hyperlink to any document object or a remote application.
	/// </summary>
	public class C1Hyperlink {
		internal const C1MappingSource _v = C1MappingSource.BeldaTor;
		string _statustext;
		C1LinkTargetBase _linktarget;
		object _tag;
		C1MappingSource _source;

		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		public C1Hyperlink() { }
		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="linkTarget">Target of the 
		/// hyperlink (usually a C1LinkTarget instance).</param>
		public C1Hyperlink(C1LinkTargetBase linkTarget) {
			_linktarget = linkTarget;
		}
		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="linkTarget">Target of the 
		/// hyperlink (usually a C1LinkTarget instance).</param>
		/// <param name="statusText">Explanation text of the link.</param>
		public C1Hyperlink(C1LinkTargetBase linkTarget, string statusText) {
			_linktarget = linkTarget;
			_statustext = statusText;
		}
		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="linkTarget">Target of the 
		/// hyperlink (usually a C1LinkTarget instance).</param>
		/// <param name="statusText">Explanation text of the link.</param>
		/// <param name="tag">Custom information anchored to the link.</param>
		public C1Hyperlink(C1LinkTargetBase linkTarget, string statusText, object tag) {
			_linktarget = linkTarget;
			_statustext = statusText;
			_tag = tag;
		}

		/// <summary>
		/// Initializes fields based on another instance of the C1Hyperlink class.
		/// </summary>
		/// <param name="source"></param>
		public void AssignFrom(C1Hyperlink source) {
			// Only references are copied, so afterwards the target and tag are shared with the
			// source object.
			Contract.Requires(source != null);
			this._statustext = source._statustext;
			this._linktarget = source._linktarget;
			this._tag = source._tag;
			// Source is copied as well, although no constructor sets it; it can only be changed
			// through the internal property.
			this._source = source._source;
		}
		/// <summary>
		/// Clones the value.
		/// </summary>
		/// <returns></returns>
		public C1Hyperlink Clone() {
			Contract.Ensures(Contract.Result<C1Hyperlink>() != null);
			// The clone starts empty and receives every field from AssignFrom, so any new field
			// must be added there or it will be lost on cloning.
			C1Hyperlink t = new C1Hyperlink();
			t.AssignFrom(this);
			return t;
		}
		/// <summary>
		/// Explanation text of the link.
		/// </summary>
		public string StatusText { get { return _statustext; } set { _statustext = value; } }
		/// <summary>
		/// Target of the hyperlink (C1LinkTarget instance).
		/// </summary>
		public C1LinkTargetBase LinkTarget { get { return _linktarget; } set { _linktarget = value; } }
		/// <summary>
		/// Gets or sets the custom information anchored to the link.
		/// </summary>
		public object Tag { get { return _tag; } set { _tag = value; } }

		internal C1MappingSource Source { get { return _source; } set { _source = value; } }
	}
	#endregion
}
#pragma warning restore 1591
