/*
 * Describes a layout change that carries an optional PageLayout and a reference to its owning
 * C1PrintDocument, and keeps the two bound together. The layout setter, AttachDocument and native
 * deserialization all push the current document into the layout, so the layout's header and footer
 * objects see the same document. Native serialization stores the document under id 1001 and the
 * layout under id 1002. AssignFrom gives this change its own deep copy of the source's layout.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Runtime;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using C1.TalreNex;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	internal class LayoutChangeNoBreak : LayoutChangeBase
	{
		/// <summary>
		/// Owning document, stored under id 1001 through SerializedObject rather than as a nested
		/// field.
		/// </summary>
		[XmlAttribute("Document"), FieldMarker]
		private C1PrintDocument _document;

		[XmlElement("PageLayout")]
		private PageLayout _pageLayout;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int DocumentTag = 1001;

		private const int c_pidDocument = 1001;

		private const int c_pidPageLayout = 1002;

		public LayoutChangeNoBreak()
		{
		}

		public LayoutChangeNoBreak(PageLayout pageLayout)
		{
			_pageLayout = pageLayout;
		}

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// The literal 1001 equals both DocumentTag and c_pidDocument.
			writer.SerializedObject(1001, _document);
			writer.WriteNestedFieldIfNotNull(c_pidPageLayout, _pageLayout, false, false);
		}

		internal override void NS_Deserialize(NativeReader reader)
		{
			base.NS_Deserialize(reader);
			// Runs after every property has been read, so the document and layout restored from
			// ids 1001 and 1002 are bound together here.
			AttachDocument(_document);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
			case 1001:
				// The document comes back through a callback that stores it in _document, not as a
				// return value.
				reader.ReadIntoObject(new ObjectHandler(delegate(object obj)
				{
					_document = (C1PrintDocument)obj;
				}));
				break;
			case 1002:
				_pageLayout = (PageLayout)reader.ReadObject(_pageLayout, null, typeof(PageLayout));
				break;
			default:
				base.NS_DeserializeProp(reader);
				break;
			}
		}

		internal override void AttachDocument(C1PrintDocument newDocument)
		{
			_document = newDocument;
			if (_pageLayout != null)
			{
				_pageLayout.AttachDocument(newDocument);
			}
		}

		internal override void GetFonts(C1PrintDocument.FontCollector context)
		{
			if (_pageLayout != null)
			{
				context.AddLayoutFonts(_pageLayout);
			}
		}

		public override void AssignFrom(LayoutChangeBase source)
		{
			// A source of another type leaves _pageLayout unchanged, but base.AssignFrom still
			// runs for every source.
			if (source is LayoutChangeNoBreak layoutChangeNoBreak)
			{
				if (layoutChangeNoBreak._pageLayout == null)
				{
					_pageLayout = null;
				}
				else
				{
					// CreateCopy gives this change its own layout, so later edits to the source's
					// layout do not reach it.
					_pageLayout = layoutChangeNoBreak._pageLayout.CreateCopy();
				}
			}
			base.AssignFrom(source);
		}

		public PageLayout Layout
		{
			get
			{
				return _pageLayout;
			}
			set
			{
				_pageLayout = value;
				// The new layout is bound to this change's current document, which may still be
				// null before AttachDocument runs.
				if (_pageLayout != null)
				{
					_pageLayout.AttachDocument(_document);
				}
			}
		}
	}
}
