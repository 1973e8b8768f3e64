/*
 * Records a page break in the layout, with an optional page layout, a direction and a nested flag.
 * It writes its fields under numeric ids and reads them back through an id switch driven by the
 * base class loop. It shares the owning document with its page layout and copies itself by
 * deep-copying that layout.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	internal class LayoutChangeNewPage : LayoutChangeBase
	{
		// defaults
		internal const PageDirectionEnum DefaultDirection = PageDirectionEnum.Default;
		internal const bool DefaultNested = false;

		[FieldMarker]
		[XmlAttribute("Document")]
		private C1PrintDocument _document;
		[XmlElement("PageLayout")]
		private PageLayout _pageLayout;
		[XmlAttribute("Direction")]
		[System.ComponentModel.DefaultValue(PageDirectionEnum.Default)]
		private PageDirectionEnum _direction;
		[XmlAttribute("Nested")]
		[System.ComponentModel.DefaultValue(false)]
		private bool _nested;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int DocumentTag = 1001;
		/// <summary>
		/// Ids that tag each field in the native stream; the document id equals DocumentTag.
		/// </summary>
		private const int _iid_document = 1001, _iid_pageLayout = 1002, _iid_direction = 1003, _iid_nested = 1004;

		public LayoutChangeNewPage() { }

		public LayoutChangeNewPage(PageLayout pageLayout)
		{
			_pageLayout = pageLayout;
		}
		internal override void NS_Serialize(NativeWriter serializer)
		{
			base.NS_Serialize(serializer);
			serializer.SerializedObject(_iid_document, _document);
			// Fields at their defaults are left out: no layout when it is null, the direction only
			// when its integer value is not 0, and nested only when true; on reading, omitted
			// fields keep their initial values.
			serializer.WriteNestedFieldIfNotNull(_iid_pageLayout, _pageLayout, false, false);
			serializer.WriteVarInt64FieldIfChanged(_iid_direction, (int)_direction, 0L);
			serializer.WriteBooleanFieldIfChanged(_iid_nested, _nested, false);
		}
		internal override void NS_Deserialize(NativeReader deserializer)
		{
			base.NS_Deserialize(deserializer);
		}
		internal override void NS_DeserializeProp(NativeReader deserializer)
		{
			switch (deserializer.Position)
			{
				case _iid_document:
					// The document arrives through a callback rather than a return value, so
					// _document is set only when the reader runs the callback.
					deserializer.ReadIntoObject(new ObjectHandler(delegate(object v) { this._document = (C1PrintDocument)v; }));
					break;
				case _iid_pageLayout:
					_pageLayout = (PageLayout)deserializer.ReadObject(_pageLayout, null, typeof(PageLayout));
					break;
				case _iid_direction:
					_direction = (PageDirectionEnum)(int)deserializer.ReadVarInt64();
					break;
				case _iid_nested:
					_nested = deserializer.ReadBoolean();
					break;
				default:
					base.NS_DeserializeProp(deserializer);
					break;
			}
		}

		internal override void AttachDocument(C1PrintDocument doc)
		{
			_document = doc;
			// The layout is attached to the same document so that both refer to one owner.
			if (_pageLayout != null)
				_pageLayout.AttachDocument(doc);
		}
		internal override void GetFonts(C1PrintDocument.FontCollector fontCollector)
		{
			if (_pageLayout != null)
				fontCollector.AddLayoutFonts(_pageLayout);
		}
		public override void AssignFrom(LayoutChangeBase source)
		{
			var nlNewPage = source as LayoutChangeNewPage;
			if (nlNewPage != null)
			{
				_direction = nlNewPage._direction;
				_nested = nlNewPage._nested;

				// The layout is deep-copied so the copy and the source never share a PageLayout.
				// _document is not copied, and a source of another type leaves this instance
				// unchanged.
				if (nlNewPage._pageLayout == null)
					_pageLayout = null;
				else
					_pageLayout = nlNewPage._pageLayout.CreateCopy();
			}

			base.AssignFrom(source);
		}
		/// <summary>
		/// Actually does not clone, but returns itself
		/// </summary>
		public PageLayout Layout
		{
			get { return _pageLayout; }
			// A new layout is attached to this change's current document, which stays null until
			// AttachDocument or deserialization sets it.
			set { _pageLayout = value; if (_pageLayout != null) _pageLayout.AttachDocument(this._document); }
		}
		public PageDirectionEnum Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}
		public bool Nested
		{
			get { return _nested; }
			set { _nested = value; }
		}
	}
}
