using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using C1Serialization = C1.Win.BeldaTor.Serialization;

#pragma warning disable 1591
namespace C1.Win.BeldaTor {
	using PageBounds = Interop.Rect;

	#region ** abstract class C1LinkTargetBase

	/// <summary>
	/// Provides a base class for all targets
	/// of hyperlinks (in general, of rich navigational controls)
	/// in BeldaTor-based applications (such as C1PrintDocument and maybe others).
	/// </summary>
	public abstract class C1LinkTargetBase : C1Serialization.IC1Serializable {
		#region ** abstract members and methods

		/// <summary>
		/// Each concrete target returns the table that lists its serialized properties; the
		/// Serialize and Deserialize methods below work entirely through it.
		/// </summary>
		internal abstract C1Serialization.IC1PropsTable GetPropsTable();

		#endregion

		#region ** serialization methods

		internal virtual void Serialize(C1Serialization.C1WriterBase w) {
			GetPropsTable().Serialize(w, this);
		}
		internal virtual void Deserialize(C1Serialization.C1ReaderBase r) {
			GetPropsTable().Deserialize(r, this);
		}

		#endregion

		#region ** object model
		/// <summary>
		/// Only DocumentAction is compared here, so two targets of different types with equal (or
		/// both null) actions are equal at this level. Derived classes add their own fields.
		/// </summary>
		public override bool Equals(object obj) {
			C1LinkTargetBase t = obj as C1LinkTargetBase;
			return t != null && object.Equals(DocumentAction, t.DocumentAction);
		}
		/// <summary>
		/// A null action gives zero, which keeps the hash consistent with Equals, where two null
		/// actions count as equal.
		/// </summary>
		public override int GetHashCode() {
			if (DocumentAction != null)
				return DocumentAction.GetHashCode();
			return 0;
		}

		/// <summary>
		/// The result is "CA:" followed by the Base64 of the serialized XML. Parse accepts only
		/// strings with this prefix.
		/// </summary>
		public string Encode() {
			using (MemoryStream ms = new MemoryStream()) {
				using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms, null)) {
					C1LinkTargetSerializer serializer = new C1LinkTargetSerializer();
					serializer.Serialize(xw, this, "LT", C1Serialization.C1TypeNameEncodingMode.AssemblyName);
					xw.Flush();
				}
				// This runs after the writer has been disposed, so the whole XML document is
				// already in the stream.
				return "CA:" + Convert.ToBase64String(ms.ToArray());
			}
		}
		public static C1LinkTargetBase Parse(string s) {
			// Null, empty or unprefixed input returns null instead of throwing.
			if (string.IsNullOrEmpty(s) || !s.StartsWith("CA:"))
				return null;
			try {
				// Substring(3) drops the three-character "CA:" prefix.
				var doc = C1Serialization.XDocumentWrapper.FromBase64(s.Substring(3));
				C1LinkTargetSerializer serializer = new C1LinkTargetSerializer();
				serializer.Deserialize(doc.Root.GetFirstChild(), null);
				// A root object that is not a link target also gives null.
				return serializer.RootObject as C1LinkTargetBase;
			}
			catch {
				return null;
			}
		}

		/// <summary>
		/// Document action to be executed to follow the hyperlink.
		/// </summary>
		public virtual BeldaTorAction DocumentAction {
			get { return null; }
		}

		#endregion

		#region ** IC1Serializable
		void C1Serialization.IC1Serializable.Serialize(C1Serialization.C1WriterBase w) {
			this.Serialize(w);
		}
		void C1Serialization.IC1Serializable.Deserialize(C1Serialization.C1ReaderBase r) {
			this.Deserialize(r);
		}

		/// <summary>
		/// Left empty because properties are read through the props table.
		/// </summary>
		void C1Serialization.IC1Serializable.ReadProp(C1Serialization.C1ReaderBase r) {
		}
		#endregion

		#region ** internal class _PropsTable<D>

		/// <summary>
		/// Props serialization table for C1LinkTarget descendants.
		/// </summary>
		/// <typeparam name="D">Descendant itself.</typeparam>
		internal abstract class _PropsTable<D> : C1Serialization.C1PropsTable<D> where D : C1LinkTargetBase {
		}
		#endregion

		#region ** internal class C1LinkTargetSerializer
		internal class C1LinkTargetSerializer : C1Serialization.C1Serializer {
			static C1Serialization.TypeAliases _aliases;
			/// <summary>
			/// These aliases name the types in serialized output, so renaming one can make strings
			/// encoded earlier unreadable.
			/// </summary>
			static C1LinkTargetSerializer() {
				_aliases = new C1Serialization.TypeAliases();
				_aliases.RegisterTypeAlias(typeof(C1LinkTarget), "LT", 1);
				_aliases.RegisterTypeAlias(typeof(C1LinkTargetPage), "LTP", 2);
				_aliases.RegisterTypeAlias(typeof(C1LinkTargetFile), "LTF", 3);
				_aliases.RegisterTypeAlias(typeof(SSRSOpenReportAction), "SSRSORA", 4);
				_aliases.RegisterTypeAlias(typeof(SSRSToggleItemAction), "SSRSTIA", 5);
				_aliases.RegisterTypeAlias(typeof(SSRSSortAction), "SSRSSA", 6);
				_aliases.RegisterTypeAlias(typeof(SSRSReportLocation), "SSRSRL", 7);
				_aliases.RegisterTypeAlias(typeof(SSRSDrillthroughReportLocation), "SSRSDRL", 8);
				_aliases.RegisterTypeAlias(typeof(SSRSSessionReportLocation), "SSRSSRL", 9);
			}

			public C1LinkTargetSerializer() {
				// Every instance shares the static table, so a type added through
				// RegisterTypeAlias is visible to all serializers, including ones created earlier.
				Aliases = _aliases;
			}
			/// <summary>
			/// 'new' hides the base member of the same name; registrations go into the shared
			/// static table.
			/// </summary>
			new public static void RegisterTypeAlias(Type type, string alias, int version) {
				_aliases.RegisterTypeAlias(type, alias, version);
			}
		}
		#endregion
	}
	#endregion

	#region ** class C1LinkTargetPage

	/// <summary>
	/// Refers a specific page in the document collection.
	/// The hyperlink should contain the index of the page to display,
	/// and the underlying document object at this index.
	/// The hyperlink may also contain a rectangle in page coordinates to scroll to.
	/// </summary>
	public class C1LinkTargetPage : C1LinkTargetBase {
		#region ** fields

		private BeldaTorAction _documentAction;
		private int _pageIndex;
		private PageBounds _pageBounds;
		#endregion

		/// <summary>
		/// Constructor for deserialization purposes.
		/// </summary>
		internal C1LinkTargetPage() {
		}

		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="documentAction">Document action to be executed to follow the hyperlink.</param>
		/// <param name="pageIndex">Index of the page to navigate to.</param>
		/// <param name="pageBounds">Location in a page to scroll to (in page coordinates).</param>
		public C1LinkTargetPage(BeldaTorAction documentAction, int pageIndex, PageBounds pageBounds) {
			_documentAction = documentAction;
			_pageIndex = pageIndex;
			_pageBounds = pageBounds;
		}
		#region ** serialization

		static C1LinkTargetPageProps _props = new C1LinkTargetPageProps();

		/// <summary>
		/// Gets serialization properties table.
		/// </summary>
		/// <returns></returns>
		internal override C1Serialization.IC1PropsTable GetPropsTable() {
			return _props;
		}
		#endregion

		#region ** object model
		public override bool Equals(object obj) {
			C1LinkTargetPage t = obj as C1LinkTargetPage;
			// Equal only when both objects are C1LinkTargetPage and the action, page index and
			// bounds all match.
			return t != null &&
				base.Equals(t) &&
				this._pageIndex == t._pageIndex &&
				this._pageBounds == t._pageBounds;
		}
		public override int GetHashCode() {
			// The three part hashes are combined with XOR, so equal targets always give equal
			// hashes.
			return base.GetHashCode()
				^ _pageIndex
				^ _pageBounds.GetHashCode();
		}
		/// <summary>
		/// Document action to be executed to follow the hyperlink.
		/// </summary>
		public override BeldaTorAction DocumentAction {
			get {
				return _documentAction;
			}
		}
		/// <summary>
		/// Index of the page to navigate to.
		/// </summary>
		public int PageIndex {
			get {
				return _pageIndex;
			}
		}
		/// <summary>
		/// Location in a page to scroll to (in page coordinates).
		/// </summary>
		public PageBounds PageBounds {
			get {
				return _pageBounds;
			}
		}
		#endregion

		#region ** C1LinkTargetPageProps table
		private sealed class C1LinkTargetPageProps : C1LinkTargetBase._PropsTable<C1LinkTargetPage> {
			/// <summary>
			/// These keys are stored in the serialized output; changing them stops earlier data
			/// from being read.
			/// </summary>
			private const string PROP_DOCUMENTACTION = "DA";
			private const string PROP_PAGEINDEX = "P";
			private const string PROP_PAGEBOUNDS = "B";
			public C1LinkTargetPageProps() {
				RegisterProp(PROP_DOCUMENTACTION, delegate(C1Serialization.C1WriterBase w, C1LinkTargetPage o) {
					// A null action is not written, and the field stays null when the data is read
					// back.
					if (o.DocumentAction != null)
						w.WriteObject(PROP_DOCUMENTACTION, o.DocumentAction, false, true);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetPage o) {
					o._documentAction = (BeldaTorAction)r.ReadObject(null, null);
				});
				RegisterProp(PROP_PAGEINDEX, delegate(C1Serialization.C1WriterBase w, C1LinkTargetPage o) {
					w.WriteInt(PROP_PAGEINDEX, o.PageIndex);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetPage o) {
					o._pageIndex = r.ReadInt();
				});
				RegisterProp(PROP_PAGEBOUNDS, delegate(C1Serialization.C1WriterBase w, C1LinkTargetPage o) {
					w.WriteRect(PROP_PAGEBOUNDS, o.PageBounds);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetPage o) {
					o._pageBounds = r.ReadRect();
				});
			}
		}
		#endregion
	}
	#endregion

	#region ** class C1LinkTargetFile
	/// <summary>
	/// Refers a document object (usually a file).
	/// The hyperlink should contain a name of the file to display,
	/// a verb (execution command or «open» by default),
	/// and may also contain parameters and a directory to execute the command from.
	/// </summary>
	public class C1LinkTargetFile : C1LinkTargetBase {
		private string _filename;
		private string _command;
		private string _parameters;
		private string _directory;

		internal C1LinkTargetFile() {
		}

		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="fileName">File name to open/execute.</param>
		public C1LinkTargetFile(string fileName) {
			_filename = fileName;
		}

		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="fileName">File name to open/execute.</param>
		/// <param name="command">Execution command ("open" or null by default).</param>
		public C1LinkTargetFile(string fileName, string command) {
			_filename = fileName;
			_command = command;
		}

		/// <summary>
		/// Hyperlink constructor.
		/// </summary>
		/// <param name="fileName">File name to open/execute.</param>
		/// <param name="command">Execution command ("open" or null by default).</param>
		/// <param name="parameters">Execution parameters (or null).</param>
		/// <param name="directory">Execution directory (or null).</param>
		public C1LinkTargetFile(string fileName, string command, string parameters, string directory) {
			_filename = fileName;
			_command = command;
			_parameters = parameters;
			_directory = directory;
		}

		#region ** serialization

		static C1LinkTargetFileProps _props = new C1LinkTargetFileProps();
		internal override C1Serialization.IC1PropsTable GetPropsTable() { return _props; }
		#endregion

		/// <summary>
		/// Opens the target file with using ShellExecute API function.
		/// </summary>
		public void Open() {
			C1.Util.Win.Win32.ShellExecute(IntPtr.Zero, Command, FileName, Parameters, Directory, 10);
		}
		/// <summary>
		/// File name to open/execute.
		/// </summary>
		public string FileName {
			get {
				return _filename;
			}
		}
		/// <summary>
		/// Execution command.
		/// </summary>
		public string Command {
			get {
				if (_command != null)
					return _command;
				// Only null falls back to "open"; an empty string is returned as it is.
				return "open";
			}
		}
		/// <summary>
		/// Execution parameters.
		/// </summary>
		public string Parameters {
			get {
				return _parameters;
			}
		}
		/// <summary>
		/// Execution directory.
		/// </summary>
		public string Directory {
			get {
				return _directory;
			}
		}

		#region ** class C1LinkTargetFileProps
		private sealed class C1LinkTargetFileProps : C1LinkTargetBase._PropsTable<C1LinkTargetFile> {
			/// <summary>
			/// Keys only need to be unique within this table; "P" has a different meaning in the
			/// page table.
			/// </summary>
			private const string PROP_FILENAME = "F";
			private const string PROP_COMMAND = "C";
			private const string PROP_PARAMETERS = "P";
			private const string PROP_DIRECTORY = "D";
			public C1LinkTargetFileProps() {
				RegisterProp(PROP_FILENAME, delegate(C1Serialization.C1WriterBase w, C1LinkTargetFile o) {
					// Null or empty values are not written, so the field stays null after reading.
					w.WriteIfNotNullOrEmpty(PROP_FILENAME, o.FileName);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetFile o) {
					o._filename = r.ReadString();
				});
				RegisterProp(PROP_COMMAND, delegate(C1Serialization.C1WriterBase w, C1LinkTargetFile o) {
					// The raw field is written instead of Command, so the "open" default is never
					// stored and a null command is still null after reading.
					w.WriteIfNotNullOrEmpty(PROP_COMMAND, o._command);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetFile o) {
					o._command = r.ReadString();
				});
				RegisterProp(PROP_PARAMETERS, delegate(C1Serialization.C1WriterBase w, C1LinkTargetFile o) {
					w.WriteIfNotNullOrEmpty(PROP_PARAMETERS, o.Parameters);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetFile o) {
					o._parameters = r.ReadString();
				});
				RegisterProp(PROP_DIRECTORY, delegate(C1Serialization.C1WriterBase w, C1LinkTargetFile o) {
					w.WriteIfNotNullOrEmpty(PROP_DIRECTORY, o.Directory);
				},
				delegate(C1Serialization.C1ReaderBase r, C1LinkTargetFile o) {
					o._directory = r.ReadString();
				});
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
