using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents one, multiple, or formatted lines of text.
	/// </summary>
	internal class RenderText : RenderTextBase
	{
		#region construction
		public RenderText()
			: this((C1PrintDocument)null)
		{
		}

		public RenderText(string text)
			: this(null, text)
		{
		}

		public RenderText(string text, Style style)
			: this(null, text, style)
		{
		}

		public RenderText(string text, Font font)
			: this(null, text, font)
		{
		}

		public RenderText(string text, Font font, Color textColor)
			: this(null, text, font, textColor)
		{
		}

		public RenderText(string text, Font font, Color textColor, AlignHorzEnum horzAlign)
			: this(null, text, font, textColor, horzAlign)
		{
		}

		public RenderText(string text, Font font, AlignHorzEnum horzAlign)
			: this(null, text, font, horzAlign)
		{
		}

		public RenderText(string text, AlignHorzEnum horzAlign)
			: this(null, text, horzAlign)
		{
		}

		public RenderText(string text, Style parentStyle, Style ambientParentStyle)
			: this(null, text, parentStyle, ambientParentStyle)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document)
			: base(document)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Style style)
			: this(document)
		{
			// Null text is stored as an empty string, so _text stays non-null through every
			// constructor and the Text setter.
			_text = text == null ? string.Empty : text;
			if (style != null)
				this.Style.AssignNonInheritedFrom(style);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text)
			: this(document)
		{
			_text = text == null ? string.Empty : text;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Font font)
			: this(document, text)
		{
			if (font != null)
				this.Style.Font = font;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Font font, Color textColor)
			: this(document, text, font)
		{
			// This overload always sets the text color, even when the font passed was null.
			this.Style.TextColor = textColor;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Font font, Color textColor, AlignHorzEnum horzAlign)
			: this(document, text, font, textColor)
		{
			this.Style.TextAlignHorz = horzAlign;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Font font, AlignHorzEnum horzAlign)
			: this(document, text, font)
		{
			this.Style.TextAlignHorz = horzAlign;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, AlignHorzEnum horzAlign)
			: this(document, text)
		{
			this.Style.TextAlignHorz = horzAlign;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderText(C1PrintDocument document, string text, Style parentStyle, Style ambientParentStyle)
			: this(document, text)
		{
			// Both parents are assigned directly, so later changes to those styles still flow into
			// this text.
			this.Style.Parent = parentStyle;
			this.Style.AmbientParent = ambientParentStyle;
		}

		#endregion construction

		#region serialization

		[XmlAttribute("Text")]
		private string _text = string.Empty;

		#region private prop handling

		/// <summary>
		/// Text ids start at 2001 (0x7D1), apart from the table range from 1001 so the two never
		/// collide.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int c_pidFirst = 0x7D1;
		private const int c_pidText = 0x7D1;
		#endregion private prop handling

		#region serialization overrides

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);

			// Empty text is not written, and reading leaves the initializer's empty string in
			// place, so both round-trip the same.
			writer.WriteStringFieldIfNotEmpty(c_pidText, _text);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// Ids other than c_pidText go to the base, which handles the style and layout
			// properties.
			if ((reader.Position == c_pidText)) // This is a public property
				_text = reader.ReadString();
			else
				base.NS_DeserializeProp(reader);
		}
		#endregion serialization overrides

		protected bool ShouldSerializeText()
		{
			return (_text != null && _text.Length > 0);
		}

		#endregion serialization

		protected override RenderObject CreateSame()
		{
			return new RenderText(this.Document);
		}

		/// <summary>
		/// Assigns the <see cref="RenderObject"/> properties from another one.
		/// </summary>
		/// <remarks>
		/// Pretty much copies everything from the source object regardless of its class.
		/// To make a partial assignment use the <see cref="AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyle)"/> overload.
		/// </remarks>
		/// <param name="source">A <see cref="RenderObject"/> to copy from.</param>
		/// <param name="assignDataBinding">indicates whether to assign the DataSource, DataMember, and Filter properties.</param>
		/// <param name="assignChildren">Indicates whether to clone children.</param>
		/// <param name="assignAnchors">Indicates whether to assign the anchor information.</param>
		/// <param name="assignHyperlink">Indicates whether to assign the hyperlink information.</param>
		/// <param name="assignName">Indicates whether to assign the name of the element.</param>
		/// <param name="assignStyle">Indicates whether to assign the style of the element.</param>
		public override void AssignFrom(RenderObject source, bool assignDataBinding, bool assignChildren, bool assignAnchors, bool assignHyperlink, bool assignName, bool assignStyle)
		{
			base.AssignFrom(source, assignDataBinding, assignChildren, assignAnchors, assignHyperlink, assignName, assignStyle);
			RenderText src = source as RenderText;
			if (src != null)
				_text = src._text;
		}

		#region public properties

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = (value == null ? string.Empty : value);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="RenderText"/> provides text.
		/// </summary>
		public override bool HasText
		{
			get
			{
				return (_text != null && _text.Length > 0);
			}
		}

		/// <summary>
		/// Gets the number of characters in the <see cref="RenderText"/>.
		/// </summary>
		public override int TextLength
		{
			get
			{
				if (_text != null)
					return _text.Length;
				else
					return 0;
			}
		}
		#endregion public properties
	}
}
