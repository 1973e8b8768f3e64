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
	public partial class BeldaTor : IRenderObjectOwner, IDocumentObjectOwner, IStyleOwner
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
