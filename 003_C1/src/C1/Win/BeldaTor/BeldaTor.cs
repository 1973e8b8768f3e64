using System;
using System.Collections.Generic;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.BeldaTor
{
	#region Document

	/// <summary>
	/// A document to be optionaly split into pages by paginator.
	/// </summary>
	public class BeldaTor : IRenderObjectOwner, IDocumentObjectOwner, IStyleOwner
	{
		const UnitTypeEnum UnitTypeDefault = UnitTypeEnum.Dip;

		DocumentBody _body;
		Dictionary _dictionary;
		Style _style;
		CompatibilityOptions _compatibleOptions;
		OutlineNodeCollection _outlines;
		UnitTypeEnum _measurementUnits = UnitTypeEnum.Dip;
		DocumentInfo _documentInfo;
		MeasurementDevice _measurementDevice;
		string _printerName;

		/// <summary>
		/// Creates an instance of a BeldaTor class.
		/// </summary>
		public BeldaTor()
		{
			// Each part that gets an Owner can reach this document through it; compatibility
			// options and document info are not given one.
			_body = new DocumentBody();
			_body.Owner = this;
			_dictionary = new Dictionary();
			_dictionary.Owner = this;
			_style = new Style();
			_style.Owner = this;
			_outlines = new OutlineNodeCollection();
			_outlines.Owner = this;
			_compatibleOptions = new CompatibilityOptions();
			_documentInfo = new DocumentInfo();
		}

		/// <summary>
		/// The device and printer name returned through the out parameters are discarded.
		/// </summary>
		internal GraphicsHolder CreateGraphicsHolder()
		{
			MeasurementDevice tmp1;
			string tmp2;
			return GraphicsHolder.FromDevice(MeasurementDevice, MeasurementPrinterName, out tmp1, out tmp2);
		}

		/// <summary>
		/// Searches for a render object by specified name.
		/// </summary>
		/// <param name="name">Name of a render object.</param>
		public RenderObject FindRenderObject(string name)
		{
			// The body's own name is checked first, and otherwise the search is passed to
			// FindChildObject.
			if (Body.Name == name)
				return Body;
			return Body.FindChildObject(name);
		}

		/// <summary>
		/// Clears content of the document.
		/// </summary>
		public void Clear()
		{
			// Collections are cleared in place, so references to them stay valid, but DocumentInfo
			// is replaced. Compatibility options, measurement device and printer name are left
			// unchanged.
			_style.Clear();
			_dictionary.Clear();
			_outlines.Clear();
			_body.Clear();
			_documentInfo = new DocumentInfo();
			_measurementUnits = UnitTypeEnum.Dip;
		}

		public string MeasurementPrinterName
		{
			get { return _printerName; }
			set { _printerName = value; }
		}

		public MeasurementDevice MeasurementDevice
		{
			get { return _measurementDevice; }
			set { _measurementDevice = value; }
		}

		/// <summary>
		/// Gets or sets the measurement units of the document.
		/// </summary>
		public UnitTypeEnum MeasurementUnits
		{
			get { return _measurementUnits; }
			set { _measurementUnits = value; }
		}

		/// <summary>
		/// Gets style collection used in a document.
		/// </summary>
		public Style Style
		{
			get { return _style; }
		}

		/// <summary>
		/// Gets a body of the document, which either contains report's content, or content of a page.
		/// </summary>
		public DocumentBody Body
		{
			get { return _body; }
		}

		/// <summary>
		/// Gets or sets document information.
		/// </summary>
		public DocumentInfo DocumentInfo
		{
			get { return _documentInfo; }
			set { _documentInfo = value; }
		}

		/// <summary>
		/// Gets options making a document compatible with previous versions (if any).
		/// </summary>
		public CompatibilityOptions CompatibilityOptions
		{
			get { return _compatibleOptions; }
		}

		/// <summary>
		/// Gets dictionary of arbitary properties.
		/// </summary>
		public Dictionary Dictionary
		{
			get { return _dictionary; }
		}

		/// <summary>
		/// Gets list of document outlines (table of contents).
		/// </summary>
		public OutlineNodeCollection Outlines
		{
			get { return _outlines; }
		}

		#region Explicit Members

		/// <summary>
		/// The document is its own owning document.
		/// </summary>
		BeldaTor IDocumentObjectOwner.Document
		{
			get { return this; }
		}

		#endregion

		#region IStyleOwner Members

		/// <summary>
		/// The document is the root of the style chain, so there is no ambient parent style.
		/// </summary>
		Style IStyleOwner.GetAmbientParentStyle()
		{
			return null;
		}

		Style IStyleOwner.Style
		{
			get { return Style; }
		}

		Dictionary IStyleOwner.Dictionary
		{
			get { return Dictionary; }
		}
		#endregion
	}

	#endregion Document
}

namespace C1.Win.BeldaTor
{
	#region C1LinkTarget

	/// <summary>
	/// Link target is the inforation, that is executed when link is activated (action,
	/// etz.).
	/// </summary>
	public class C1LinkTarget : C1LinkTargetBase
	{
		private BeldaTorAction _documentAction;
		private string _bookmark;

		#region internal

		/// <summary>
		/// Leaves the action and bookmark null.
		/// </summary>
		internal C1LinkTarget()
		{
		}

		#endregion internal

		#region ctor

		/// <summary>
		/// Initializes a new instance of a C1LinkTarget class.
		/// </summary>
		public C1LinkTarget(BeldaTorAction documentAction, string bookmark)
		{
			_documentAction = documentAction;
			_bookmark = bookmark;
		}

		#endregion ctor

		#region Overrides

		internal override IC1PropsTable GetPropsTable()
		{
			return _propsTable;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		public override bool Equals(object obj)
		{
			C1LinkTarget lnk = obj as C1LinkTarget;
			// Bookmarks are compared as exact, case-sensitive strings, and two null bookmarks
			// count as equal.
			return lnk != null
					&& base.Equals(lnk)
					&& _bookmark == lnk._bookmark;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			// Null bookmarks add 0, so two targets that Equals treats as equal always get the same
			// hash.
			return base.GetHashCode() ^ (_bookmark == null ? 0 : _bookmark.GetHashCode());
		}

		#endregion Overrides

		#region Public

		/// <summary>
		/// Document action such as execute report, or go to URL.
		/// </summary>
		public override BeldaTorAction DocumentAction { get { return _documentAction; } }

		/// <summary>
		/// Gets the bookmark name.
		/// </summary>
		public string Bookmark { get { return _bookmark; } }

		#endregion Public

		/// <summary>
		/// One serializer instance is shared by every link target and returned from GetPropsTable.
		/// </summary>
		private static readonly LinkTargetSerializer _propsTable = new LinkTargetSerializer();
		private class LinkTargetSerializer : C1LinkTargetBase.CptC1LinkBase<C1LinkTarget>
		{
			/// <summary>
			/// These short keys are the stored property names, so renaming them breaks reading data
			/// saved earlier.
			/// </summary>
			const string pDocumentAction = "DA";
			const string pBookmark = "B";
			public LinkTargetSerializer()
			{
				// The action is written only when one is set.
				this.RegisterProp(pDocumentAction,
					delegate(C1WriterBase w, C1LinkTarget o) { if (o._documentAction != null) w.WriteObject(pDocumentAction, o._documentAction, false, true); },
					delegate(C1ReaderBase r, C1LinkTarget o) { o._documentAction = (BeldaTorAction)r.ReadObject(null, null); }
					);
				// A null or empty bookmark is not written at all.
				this.RegisterProp(pBookmark,
					delegate(C1WriterBase w, C1LinkTarget o) { w.WriteIfNotNullOrEmpty(pBookmark, o._bookmark); },
					delegate(C1ReaderBase r, C1LinkTarget o) { o._bookmark = r.ReadString(); }
				);
			}

		}

	}
	#endregion C1LinkTarget
}
