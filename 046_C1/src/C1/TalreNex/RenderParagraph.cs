/*
 * A render object whose text is a list of inline text and image items held in a lazily created
 * ParagraphObjectCollection. The constructors chain to the document constructor and then set font,
 * color or alignment on the style. Text joins the text items only, while TextLength also counts
 * each image as one. Native serialization adds the content list under tag 2001 after the base
 * fields.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	//----------------------------------------
	internal class RenderParagraph
		: RenderTextBase
	{
		[XmlElement("Content")]
		[SerializationOptions(false, true)]
		[SerializationType(C1TypeSerializationEnum.None)]
		private ParagraphObjectCollection _content;

		[EditorBrowsable(EditorBrowsableState.Never)] internal const int ContentTagId = 2001;


		#region Constructors

		/// <summary>
		/// The constructors without a document pass null and chain to the document overloads.
		/// </summary>
		public RenderParagraph() : this((C1PrintDocument)null) { }
		public RenderParagraph(Style style) : this((C1PrintDocument)null, style) { }
		public RenderParagraph(Font font) : this((C1PrintDocument)null, font) { }
		public RenderParagraph(Font font, Color foreColor) : this((C1PrintDocument)null, font, foreColor) { }
		public RenderParagraph(Font font, Color foreColor, AlignHorzEnum alignHorz) : this((C1PrintDocument)null, font, foreColor, alignHorz) { }
		public RenderParagraph(Font font, AlignHorzEnum alignHorz) : this((C1PrintDocument)null, font, alignHorz) { }
		public RenderParagraph(AlignHorzEnum alignHorz) : this((C1PrintDocument)null, alignHorz) { }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document) : base(document) { }
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Style style)
			: this(document)
		{
			if (style != null)
				Style.AssignNonInheritedFrom(style);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font)
			: this(document)
		{
			// A null font leaves the style alone. The color and alignment set by the longer
			// overloads are applied unconditionally.
			if (font != null)
				Style.Font = font;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, Color foreColor)
			: this(document, font)
		{
			Style.TextColor = foreColor;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, Color foreColor, AlignHorzEnum alignHorz)
			: this(document, font, foreColor)
		{
			Style.TextAlignHorz = alignHorz;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, Font font, AlignHorzEnum alignHorz)
			: this(document, font)
		{
			Style.TextAlignHorz = alignHorz;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderParagraph(C1PrintDocument document, AlignHorzEnum alignHorz)
			: this(document)
		{
			Style.TextAlignHorz = alignHorz;
		}
		#endregion

		#region Native serialization

		internal override void NS_Serialize(NativeWriter stream)
		{
			base.NS_Serialize(stream);
			// The content list is written with OwnedCollectionSerializer, which is also used when
			// reading it back.
			stream.WriteListField(ContentTagId, _content, OwnedCollectionSerializer.Instance, false);
		}
		internal override void NS_DeserializeProp(NativeReader stream)
		{
			switch (stream.Position)
			{
				// The existing collection is passed in, and whatever ReadObject returns replaces
				// _content.
				case ContentTagId: { _content = (ParagraphObjectCollection)stream.ReadObject(_content, OwnedCollectionSerializer.Instance, typeof(ParagraphObjectCollection)); break; }
				default: { base.NS_DeserializeProp(stream); break; }
			}
		}

		#endregion

		#region RenderObject

		protected override RenderObject CreateSame()
		{
			// Creates an empty paragraph in the same document; AssignFrom then fills it.
			return new RenderParagraph(Document);
		}

		internal override void GetFonts(C1PrintDocument.FontCollector coll)
		{
			base.GetFonts(coll);

			// HasContent is tested first so that collecting fonts does not create an empty
			// collection through Content.
			if (HasContent)
			{
				foreach (ParagraphObject po in Content)
					po.GetFonts(coll);
			}
		}

		public override void AssignFrom(RenderObject ro,
			bool style, bool anchors, bool inner, bool events, bool customLayout, bool links)
		{
			base.AssignFrom(ro, style, anchors, inner, events, customLayout, links);

			RenderParagraph other = ro as RenderParagraph;
			if (other != null)
			{
				// The other paragraph's items are copied through CloneItemsFrom into this
				// paragraph's collection, which Content creates if needed. An empty source sets
				// ours to null.
				if (other.HasContent)
					Content.CloneItemsFrom(other.Content);
				else
					_content = null;
			}
		}
		#endregion

		#region Public interface

		/// <summary>
		/// The first read creates a collection owned by this paragraph. Code that only inspects the
		/// content checks HasContent to avoid that.
		/// </summary>
		public ParagraphObjectCollection Content
		{
			get
			{
				if (_content == null)
					_content = new ParagraphObjectCollection(this);
				return _content;
			}
		}
		public bool HasContent
		{
			get { return _content != null && _content.Count > 0; }
		}
		public override bool HasText
		{
			get { return HasContent; }
		}
		/// <summary>
		/// Example: "Hi", an image and "there" give 2 + 1 + 5 = 8.
		/// </summary>
		public override int TextLength
		{
			get
			{ 
				int len = 0;
				if (HasContent)
				{
					foreach (ParagraphObject po in _content)
						len += po.Length;
				}
				return len;
			}
		}
		/// <summary>
		/// Images add nothing here, so for the same items Text is "Hithere", 7 characters, while
		/// TextLength is 8.
		/// </summary>
		public string Text
		{
			get
			{
				if (!HasContent)
					return string.Empty;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (ParagraphObject po in _content)
				{
					ParagraphText txt = po as ParagraphText;
					if (txt != null)
						sb.Append(txt.Text);
				}
				return sb.ToString();
			}
			set
			{
				// Null or empty discards the collection entirely, so HasContent becomes false.
				if (value == null || value.Length == 0)
				{
					_content = null;
					return;
				}
				// Replaces every item (images, links, per-item styles) with one plain text item.
				Content.Clear();
				Content.AddText(value);
			}
		}
		#endregion
	}
}
