/*
 * Holds the layout of a page: page settings, column definitions and four render objects (header,
 * footer, header background and footer background), bound to an owning document. The public
 * setters check that a new object is not already owned and is not used in another slot, release
 * the old object's OwnerLink, then store the new one through the Set* methods. The Set* methods
 * skip those checks and only store the object and pass _document to it; AttachDocument runs all
 * four again after a document change. CopyFrom drives copy, clone and assign, and MergeFrom
 * overlays another layout. Native serialization uses ids 1 to 6.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	[ClassSerialization(true)]
	internal class PageLayout : ICloneable, IC1NativeSerializable
	{
		/// <summary>
		/// Changed only by AttachDocument; every Set* method passes this value to its render
		/// object.
		/// </summary>
		private C1PrintDocument _document;

		private C1PageSettings _pageSettings;

		/// <summary>
		/// Null means no columns; Columns creates it on first read, while HasColumns does not.
		/// </summary>
		private PageColumnDefCollection _Columns;

		private RenderObject _header;

		private RenderObject _footer;

		private RenderObject _footerBackground;

		private RenderObject _headerBackground;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int PageSettingsTag = 1;

		private const int c_pidPageSettings = 1;

		private const int c_pidColumns = 2;

		private const int c_pidHeader = 3;

		private const int c_pidFooter = 4;

		private const int c_pidFooterBackground = 5;

		private const int c_pidHeaderBackground = 6;

		[XmlElement("PageSettings")]
		public C1PageSettings PageSettings
		{
			get
			{
				return _pageSettings;
			}
			set
			{
				// The old settings are unlinked before the new ones are linked back to this
				// layout.
				if (_pageSettings != null)
				{
					_pageSettings.SetPageLayout(null);
				}
				_pageSettings = value;
				if (_pageSettings != null)
				{
					_pageSettings.SetPageLayout(this);
				}
			}
		}

		[ValueMarker, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RenderObject Header
		{
			get
			{
				return _header;
			}
			set
			{
				// CheckObject throws before the old object is released, so a rejected value leaves
				// the layout unchanged.
				CheckObject(_header, value);
				if (_header != null)
				{
					// Clears the old object's OwnerLink, which lets it pass CheckObject when it is
					// assigned again.
					_header.OwnerLink = null;
				}
				SetHeader(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), ValueMarker]
		public RenderObject Footer
		{
			get
			{
				return _footer;
			}
			set
			{
				CheckObject(_footer, value);
				if (_footer != null)
				{
					_footer.OwnerLink = null;
				}
				SetFooter(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), ValueMarker]
		public RenderObject FooterBackground
		{
			get
			{
				return _footerBackground;
			}
			set
			{
				CheckObject(_footerBackground, value);
				if (_footerBackground != null)
				{
					_footerBackground.OwnerLink = null;
				}
				SetFooterBackground(value);
				if (_footerBackground != null)
				{
					// Called only after the object is stored and bound to the document; the header
					// background below gets ApplyFirstPageLayout in the same order.
					_footerBackground.ApplyLastPageLayout();
				}
			}
		}

		[ValueMarker, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public RenderObject HeaderBackground
		{
			get
			{
				return _headerBackground;
			}
			set
			{
				CheckObject(_headerBackground, value);
				if (_headerBackground != null)
				{
					_headerBackground.OwnerLink = null;
				}
				SetHeaderBackground(value);
				if (_headerBackground != null)
				{
					_headerBackground.ApplyFirstPageLayout();
				}
			}
		}

		[SerializationType(C1TypeSerializationEnum.Content), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PageColumnDefCollection Columns
		{
			get
			{
				// Reading Columns creates an empty collection, and HasColumns still reports false
				// until an item is added.
				if (_Columns == null)
				{
					_Columns = new PageColumnDefCollection();
				}
				return _Columns;
			}
		}

		[Browsable(false)]
		public bool HasColumns
		{
			get
			{
				if (_Columns != null)
				{
					return _Columns.Count > 0;
				}
				return false;
			}
		}

		public PageLayout()
		{
		}

		public PageLayout(C1PageSettings pageSettings)
		{
			// Unlike the PageSettings setter, the constructors do not call SetPageLayout on the
			// settings.
			_pageSettings = pageSettings;
		}

		public PageLayout(C1PageSettings pageSettings, params PageColumnDef[] columns)
		{
			_pageSettings = pageSettings;
			// A null or empty column array leaves _Columns null.
			if (columns != null && columns.Length != 0)
			{
				_Columns = new PageColumnDefCollection();
				PageColumnDef[] array = columns;
				foreach (PageColumnDef value in array)
				{
					_Columns.Add(value);
				}
			}
		}

		internal virtual void NS_Serialize(NativeWriter writer)
		{
			writer.WriteNestedFieldIfNotNull(1, _pageSettings, false, false);
			writer.WriteListField(2, _Columns, ObjectCollectionSerializer.Instance, false);
			writer.WriteNestedFieldIfNotNull(3, _header, true, true);
			writer.WriteNestedFieldIfNotNull(4, _footer, true, true);
			writer.WriteNestedFieldIfNotNull(5, _footerBackground, true, true);
			writer.WriteNestedFieldIfNotNull(6, _headerBackground, true, true);
		}

		internal virtual void NS_Deserialize(NativeReader reader)
		{
			while (reader.ReadFlag())
			{
				NS_DeserializeProp(reader);
			}
		}

		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
			case 1:
				// Goes through the property so the restored settings are linked back to this
				// layout.
				PageSettings = (C1PageSettings)reader.ReadObject(_pageSettings, null, typeof(C1PageSettings));
				break;
			case 2:
				_Columns = (PageColumnDefCollection)reader.ReadObject(_Columns, ObjectCollectionSerializer.Instance, typeof(PageColumnDefCollection));
				break;
			case 3:
			{
				RenderObject renderObject5 = (RenderObject)reader.ReadObject(null, null, null);
				if (renderObject5 != null)
				{
					// The object's own document is saved before the setter binds it to this
					// layout's _document, which may be null, and is restored after.
					C1PrintDocument document = renderObject5.Document;
					Header = renderObject5;
					renderObject5.SetDocument(document);
				}
				break;
			}
			case 4:
			{
				RenderObject renderObject4 = (RenderObject)reader.ReadObject(null, null, null);
				if (renderObject4 != null)
				{
					C1PrintDocument document = renderObject4.Document;
					Footer = renderObject4;
					renderObject4.SetDocument(document);
				}
				break;
			}
			case 5:
			{
				RenderObject renderObject3 = (RenderObject)reader.ReadObject(null, null, null);
				if (renderObject3 != null)
				{
					C1PrintDocument document = renderObject3.Document;
					FooterBackground = renderObject3;
					renderObject3.SetDocument(document);
				}
				break;
			}
			case 6:
			{
				RenderObject renderObject2 = (RenderObject)reader.ReadObject(null, null, null);
				if (renderObject2 != null)
				{
					C1PrintDocument document = renderObject2.Document;
					HeaderBackground = renderObject2;
					renderObject2.SetDocument(document);
				}
				break;
			}
			}
		}

		private void CheckObject(RenderObject oldObject, RenderObject newObject)
		{
			// Assigning the object a slot already holds, such as Header = Header, is a no-op, and
			// null always passes.
			if (oldObject == newObject)
			{
				return;
			}
			// An object that already has an owner is rejected, as is one used in another slot of
			// this layout.
			if (newObject != null && newObject.OwnerLink != null)
			{
				throw new ArgumentException("Object already added to the document.");
			}
			if (newObject != null && (newObject == _header || newObject == _footer || newObject == _footerBackground || newObject == _headerBackground))
			{
				throw new ArgumentException("Object already added to the document.");
			}
		}

		protected bool ShouldSerializeColumns()
		{
			return HasColumns;
		}

		internal void CopyFrom(PageLayout source, bool clone, bool cloneObjects)
		{
			// Three modes: cloneObjects sets deep copies through the checked setters; clone alone
			// passes the source's own objects through those setters; otherwise the objects are
			// shared through the unchecked Set* methods. Page settings are cloned in every mode.
			if (cloneObjects)
			{
				Header = ((source._header != null) ? source._header.CloneDeep() : null);
				Footer = ((source._footer != null) ? source._footer.CloneDeep() : null);
				HeaderBackground = ((source._headerBackground != null) ? source._headerBackground.CloneDeep() : null);
				FooterBackground = ((source._footerBackground != null) ? source._footerBackground.CloneDeep() : null);
			}
			else if (clone)
			{
				Header = source._header;
				Footer = source._footer;
				HeaderBackground = source._headerBackground;
				FooterBackground = source._footerBackground;
			}
			else
			{
				SetHeader(source._header);
				SetFooter(source._footer);
				SetHeaderBackground(source._headerBackground);
				SetFooterBackground(source._footerBackground);
			}
			PageSettings = ((source._pageSettings != null) ? source._pageSettings.Clone() : null);
			// Columns are copied one by one with Clone; a source with no columns leaves this
			// layout with none.
			if (source.HasColumns)
			{
				Columns.Clear();
				foreach (PageColumnDef column in source.Columns)
				{
					Columns.Add(column.Clone());
				}
			}
			else
			{
				_Columns = null;
			}
		}

		internal void MergeFrom(PageLayout other)
		{
			// Only the parts that other has set override this layout; a null other changes
			// nothing.
			if (other == null)
			{
				return;
			}
			if (other._footerBackground != null && _footerBackground != other._footerBackground)
			{
				SetFooterBackground(other._footerBackground);
			}
			if (other._header != null && _header != other._header)
			{
				SetHeader(other._header);
			}
			if (other._headerBackground != null && _headerBackground != other._headerBackground)
			{
				SetHeaderBackground(other._headerBackground);
			}
			if (other._footer != null && _footer != other._footer)
			{
				SetFooter(other._footer);
			}
			if (other.PageSettings != null)
			{
				// Shares other's settings object rather than copying it, and the setter links it
				// back to this layout.
				PageSettings = other.PageSettings;
			}
			if (other.HasColumns)
			{
				Columns.Clear();
				foreach (PageColumnDef column in other.Columns)
				{
					// The column objects are added as they are, so both layouts hold the same
					// instances.
					Columns.Add(column);
				}
			}
		}

		internal bool IsEmpty()
		{
			// True only when all six parts are absent; an empty column collection counts as
			// absent.
			if (_header == null && _footer == null && _headerBackground == null && _footerBackground == null && _pageSettings == null)
			{
				return !HasColumns;
			}
			return false;
		}

		internal bool EqualsLayout(PageLayout other)
		{
			if (other == null)
			{
				return false;
			}
			// Settings are compared with C1PageSettings.Compare, render objects by reference, and
			// columns by content.
			if (!C1PageSettings.Compare(PageSettings, other.PageSettings))
			{
				return false;
			}
			if (_headerBackground != other._headerBackground || _footerBackground != other._footerBackground || _header != other._header || _footer != other._footer)
			{
				return false;
			}
			// Unequal when exactly one side has columns; when neither has any, the layouts are
			// equal at this point.
			if (HasColumns ^ other.HasColumns)
			{
				return false;
			}
			if (!HasColumns)
			{
				return true;
			}
			return Columns.ContentEquals(other.Columns);
		}

		internal int GetObjectCount()
		{
			// Each present object adds 1 plus its CountPages(). Example: a header whose
			// CountPages() is 2 and a footer whose CountPages() is 0 give 3 + 1 = 4.
			int num = 0;
			if (_footer != null)
			{
				num += 1 + _footer.CountPages();
			}
			if (_header != null)
			{
				num += 1 + _header.CountPages();
			}
			if (_headerBackground != null)
			{
				num += 1 + _headerBackground.CountPages();
			}
			if (_footerBackground != null)
			{
				num += 1 + _footerBackground.CountPages();
			}
			return num;
		}

		internal void SetHeader(RenderObject header)
		{
			// No ownership check is made here; this path is used by merge, unchecked copy and
			// AttachDocument.
			_header = header;
			if (_header != null)
			{
				_header.SetDocument(_document);
			}
		}

		internal void SetFooter(RenderObject footer)
		{
			_footer = footer;
			if (_footer != null)
			{
				_footer.SetDocument(_document);
			}
		}

		internal void SetFooterBackground(RenderObject footerBackground)
		{
			_footerBackground = footerBackground;
			if (_footerBackground != null)
			{
				_footerBackground.SetDocument(_document);
			}
		}

		internal void SetHeaderBackground(RenderObject headerBackground)
		{
			_headerBackground = headerBackground;
			if (_headerBackground != null)
			{
				_headerBackground.SetDocument(_document);
			}
		}

		internal void AttachDocument(C1PrintDocument document)
		{
			// Running each Set* again passes the new document to all four render objects.
			_document = document;
			SetHeader(_header);
			SetFooter(_footer);
			SetFooterBackground(_footerBackground);
			SetHeaderBackground(_headerBackground);
		}

		internal bool SharesContentWith(PageLayout pl)
		{
			// True as soon as any one part matches: the same object in the same slot, settings
			// that compare equal, or column lists with equal content.
			if (pl == null)
			{
				return false;
			}
			if (_header != null && _header == pl._header)
			{
				return true;
			}
			if (_footer != null && _footer == pl._footer)
			{
				return true;
			}
			if (_footerBackground != null && _footerBackground == pl._footerBackground)
			{
				return true;
			}
			if (_headerBackground != null && _headerBackground == pl._headerBackground)
			{
				return true;
			}
			if (C1PageSettings.Compare(PageSettings, pl.PageSettings))
			{
				return true;
			}
			if (HasColumns && pl.HasColumns && Columns.ContentEquals(pl.Columns))
			{
				return true;
			}
			return false;
		}

		internal PageLayout CloneLayout(bool cloneObjects)
		{
			PageLayout pageLayout = new PageLayout();
			// With clone false, cloneObjects alone decides whether render objects are deep-copied
			// or shared.
			pageLayout.CopyFrom(this, false, cloneObjects);
			return pageLayout;
		}

		public PageLayout CreateCopy()
		{
			return CloneLayout(cloneObjects: true);
		}

		public void AssignFrom(PageLayout other)
		{
			// cloneObjects is true, so the clone flag has no effect and AssignFrom always
			// deep-copies.
			CopyFrom(other, clone: true, cloneObjects: true);
		}

		public void Clear()
		{
			// Clearing through the setters releases each old object's OwnerLink and unlinks the
			// page settings.
			Header = null;
			Footer = null;
			HeaderBackground = null;
			FooterBackground = null;
			PageSettings = null;
			_Columns = null;
		}

		[Browsable(false)]
		public C1PrintDocument Document
		{
			get
			{
				return _document;
			}
		}

		[Browsable(false)]
		public PageLayoutKindEnum Kind
		{
			get
			{
				// The slots are checked in a fixed order and the first match wins. Example: an
				// instance set as both DefaultPage and FirstPage reports Default.
				if (_document == null)
				{
					return PageLayoutKindEnum.None;
				}
				if (_document.PageLayouts.DefaultPage == this)
				{
					return PageLayoutKindEnum.Default;
				}
				if (_document.PageLayouts.EvenPages == this)
				{
					return PageLayoutKindEnum.EvenPages;
				}
				if (_document.PageLayouts.FirstPage == this)
				{
					return PageLayoutKindEnum.FirstPage;
				}
				if (_document.PageLayouts.LastPage == this)
				{
					return PageLayoutKindEnum.LastPage;
				}
				if (_document.PageLayouts.OddPages == this)
				{
					return PageLayoutKindEnum.OddPages;
				}
				return PageLayoutKindEnum.None;
			}
		}

		object ICloneable.Clone()
		{
			return CreateCopy();
		}

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}
	}
}
