using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// The page layout of a report, in twips (1/1440 inch): letter-size pages in the orientation,
	/// with the margins; <see cref="Width"/> is the width that the report's fields are laid out in.
	/// </summary>
	public partial class Layout
	{
		const double LetterWidth = 12240, LetterHeight = 15840;

		public double Width { get; set; }
		public OrientationEnum Orientation { get; set; }
		public double MarginLeft { get; set; } = 1440;
		public double MarginTop { get; set; } = 1440;
		public double MarginRight { get; set; } = 1440;
		public double MarginBottom { get; set; } = 1440;
		public int Columns { get; set; } = 1;
		public ColumnLayoutEnum ColumnLayout { get; set; }

		/// <summary>
		/// Reads the layout of a report definition in the legacy format.
		/// </summary>
		internal void Init(XmlNodeWrapperBase node)
		{
			Width = Legacy.Utils.ReadDouble(node, "Width", Width);
			Orientation = Legacy.Utils.ReadEnum(node, "Orientation", Orientation);
			MarginLeft = Legacy.Utils.ReadDouble(node, "MarginLeft", MarginLeft);
			MarginTop = Legacy.Utils.ReadDouble(node, "MarginTop", MarginTop);
			MarginRight = Legacy.Utils.ReadDouble(node, "MarginRight", MarginRight);
			MarginBottom = Legacy.Utils.ReadDouble(node, "MarginBottom", MarginBottom);
			Columns = Legacy.Utils.ReadInt(node, "Columns", Columns);
			ColumnLayout = Legacy.Utils.ReadEnum(node, "ColumnLayout", ColumnLayout);
		}

		internal C1PageSettings ToPageSettings()
		{
			bool landscape = Orientation == OrientationEnum.Landscape;
			return new C1PageSettings
			{
				Width = C1FlexReport.TwipsToDocument(landscape ? LetterHeight : LetterWidth),
				Height = C1FlexReport.TwipsToDocument(CustomHeight > 0 ? CustomHeight : landscape ? LetterWidth : LetterHeight),
				LeftMargin = C1FlexReport.TwipsToDocument(MarginLeft),
				TopMargin = C1FlexReport.TwipsToDocument(MarginTop),
				RightMargin = C1FlexReport.TwipsToDocument(MarginRight),
				BottomMargin = C1FlexReport.TwipsToDocument(MarginBottom),
			};
		}
	}

	public enum ColumnLayoutEnum
	{
		Down,
		Across,
	}

	/// <summary>
	/// The font of a report or field, which its properties change; a font handed in by its owner
	/// is used until a property changes.
	/// </summary>
	public class FontHolder : IC1Serializable, INotifyPropertyChanged
	{
		static readonly FontPropsTable s_props = new FontPropsTable();
		Font _font;
		string _name = "Arial";
		float _size = 10f;
		FontStyle _style;
		byte _gdiCharSet = 1;

		public FontHolder()
		{
		}

		internal FontHolder(FontHolder font)
			: this(null, font == null ? null : font.Font)
		{
		}

		internal FontHolder(object owner, Font font)
		{
			if (font != null)
			{
				_font = font;
				_name = font.Name;
				_size = font.SizeInPoints;
				_style = font.Style;
				_gdiCharSet = font.GdiCharSet;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets the font, made from the properties when the owner handed in none.
		/// </summary>
		public Font Font
		{
			get { return _font ?? InternalFont ?? (InternalFont = new Font(_name, _size, _style, GraphicsUnit.Point, _gdiCharSet)); }
		}

		/// <summary>
		/// The font made (and owned) here.
		/// </summary>
		internal Font InternalFont { get; set; }

		internal FontData EmbeddedFontData { get; set; }

		public string Name { get { return _name; } set { _name = value; Changed("Name"); } }
		public float Size { get { return _size; } set { _size = value; Changed("Size"); } }
		public bool Bold { get { return (_style & FontStyle.Bold) != 0; } set { SetStyle(FontStyle.Bold, value); Changed("Bold"); } }
		public bool Italic { get { return (_style & FontStyle.Italic) != 0; } set { SetStyle(FontStyle.Italic, value); Changed("Italic"); } }
		public byte GdiCharSet { get { return _gdiCharSet; } set { _gdiCharSet = value; Changed("GdiCharSet"); } }

		public string FontFamilyName
		{
			get { return _name; }
		}

		void SetStyle(FontStyle style, bool on)
		{
			_style = on ? _style | style : _style & ~style;
		}

		void Changed(string property)
		{
			if (InternalFont != null)
				InternalFont.Dispose();
			InternalFont = null;
			_font = null;
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		internal Font ToFont()
		{
			return Font;
		}

		internal FontHolder Clone()
		{
			return new FontHolder(null, (Font)Font.Clone());
		}

		/// <summary>
		/// Reads the font of a report definition in the legacy format.
		/// </summary>
		internal void Init(XmlNodeWrapperBase node)
		{
			_name = Legacy.Utils.ReadString(node, "Name", _name);
			_size = (float)Legacy.Utils.ReadDouble(node, "Size", _size);
			SetStyle(FontStyle.Bold, Legacy.Utils.ReadBool(node, "Bold", Bold));
			SetStyle(FontStyle.Italic, Legacy.Utils.ReadBool(node, "Italic", Italic));
			Changed(null);
		}

		internal virtual void Serialize(C1WriterBase writer)
		{
			s_props.Serialize(writer, this);
		}

		void IC1Serializable.Serialize(C1WriterBase writer)
		{
			Serialize(writer);
		}

		void IC1Serializable.Deserialize(C1ReaderBase reader)
		{
			s_props.Deserialize(reader, this);
		}

		void IC1Serializable.ReadProp(C1ReaderBase reader)
		{
		}

		class FontPropsTable : C1PropsTable<FontHolder>
		{
			public FontPropsTable()
			{
				RegisterProp("Name", (w, f) => w.WriteString("Name", f.Name), (r, f) => f.Name = r.ReadString());
				RegisterProp("Size", (w, f) => w.WriteString("Size", f.Size.ToString(CultureInfo.InvariantCulture)), (r, f) => f.Size = float.Parse(r.ReadString(), CultureInfo.InvariantCulture));
				RegisterProp("Bold", (w, f) => w.WriteBool("Bold", f.Bold, false), (r, f) => f.Bold = r.ReadBool());
				RegisterProp("Italic", (w, f) => w.WriteBool("Italic", f.Italic, false), (r, f) => f.Italic = r.ReadBool());
			}
		}
	}
}
