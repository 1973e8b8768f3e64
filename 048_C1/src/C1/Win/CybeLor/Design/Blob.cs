/*
 * Saves and restores a Frame's design-time layout as XML text. When Props serializes a Blob, its
 * getters read the owner's live columns, splits, named styles and style table. Load deserializes a
 * second Blob that has no owner, so its setters fill its own fields; Load then disposes the
 * owner's old views and copies those fields onto the owner. Styles travel through ContextWrapper,
 * which flattens the style table into one string of the form name{Attribute:value;...} and parses
 * it back, converting each value with type converters in the invariant culture. Borders get their
 * own comma-separated sub-format because a style entry may not contain ';'.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Drawing.Design;
using System.Collections;

using C1.Win.GaldaTia.Util.Xml.Serialization;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using AlignImageEnum = C1.Win.GaldaTia.Styles.AlignImageEnum;
using C1.Win.CybeLor.ListBase;


namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Converts a StyleContext's style table to and from one string, with entries such as
	/// name{Attribute:value;Attribute:value;} placed back to back.
	/// </summary>
	internal class ContextWrapper
	{

		/// <summary>
		/// Writes a border as type,color,left,right,top,bottom, for example Flat,Red,1,2,3,4, and
		/// createBorder reads the same layout back. Anything that is not a BorderBase yields an
		/// empty string.
		/// </summary>
		internal string buildBorder(object val)
		{
			BorderBase bo = val as BorderBase;
			string str = string.Empty;
			if (bo != null)
			{
				str = toString(bo.BorderType);
				str += "," + toString(bo.GetColor());
				// The margins are written by hand: a Margins converter may join them with ';',
				// which would end the style entry early.
				System.Drawing.Printing.Margins m = bo.GetMargins();
				str += "," + m.Left + "," + m.Right + "," + m.Top + "," + m.Bottom;
			}
			return str;
		}

		/// <summary>
		/// Entries come in the attribute dictionary's enumeration order. A brush is written as its
		/// color, and populateStyle wraps that color in a SolidBrush again, so a red back brush
		/// becomes BackColor:Red;.
		/// </summary>
		internal string buildString(StyleEntry style)
		{
			string str = "";
			IDictionaryEnumerator e = style.Attributes.GetEnumerator();
			while (e.MoveNext())
			{
				string key = toString(e.Key);
				object value = e.Value;
				// Attribute keys are expected to be AttributeFlags values, and the cast throws for
				// any other key type.
				if ((AttributeFlags)e.Key == AttributeFlags.Border)
					value = buildBorder(value);
				else if (value.GetType().Equals(typeof(SolidBrush)))
					value = ((SolidBrush)value).Color;
				string val = toString(value);
				str += key + ":" + val + ";";
			}
			return str;
		}

		/// <summary>
		/// Splits the color off the front of the border text and returns the rest, which must hold
		/// the four widths. Text starting with '[' takes the bracketed part as the color and skips
		/// the "]," after it. Otherwise the color ends at the fourth comma counted from the end.
		/// For "Red,1,2,3,4" the scan stops at index 3, giving the color "Red" and the rest
		/// "1,2,3,4", and commas inside a color such as "255, 0, 0" stay with the color. Expects a
		/// non-empty string.
		/// </summary>
		private string createBorderColor(string val, out Color color)
		{
			color = Color.Empty;
			string c = string.Empty;
			if (val[0] == '[')
			{
				int i = val.IndexOf(']');
				c = val.Substring(1, i - 1);
				val = val.Substring(i + 2);
			}
			else
			{
				int i = val.Length - 1;
				if (i > 0)
				{
					int n = 0;
					bool wasLast = false;
					while (i >= 0 && !wasLast)
					{
						if (val[i] == ',')
						{
							n++;
							if (n == 4)
							{
								wasLast = true;
								continue;	// for cases like "100,200,300,400,"
							}
						}
						i--;
					}
					c = val.Substring(0, i);
					val = val.Substring(i + 1);
				}
			}

			// An empty color part, as in ",1,2,3,4", stops the scan at index 0 and leaves the
			// color as Color.Empty.
			if (c.Length > 0)
				color = (Color)fromString(c, typeof(Color));
			return val;
		}

		/// <summary>
		/// Needs a comma after the type name and four integer widths after the color. Only Flat,
		/// RaisedBevel and InsetBevel borders take the color and widths; the other types are built
		/// with their defaults. A type without a case returns null, and populateStyle skips that
		/// value.
		/// </summary>
		internal object createBorder(string str)
		{
			// read border name:
			int i = str.IndexOf(',');
			string val = str.Substring(0, i);
			BorderTypeEnum bte = (BorderTypeEnum)fromString(val, typeof(BorderTypeEnum));
			val = str.Substring(i + 1);
			
			Color color = Color.Empty;
			val = createBorderColor(str.Substring(i + 1), out color);
			
			string[] widths = val.Split(',');
			// Widths are parsed in the invariant culture in left, right, top, bottom order, the
			// order buildBorder writes them.
			System.Drawing.Printing.Margins bw = new System.Drawing.Printing.Margins(int.Parse(widths[0], CultureInfo.InvariantCulture),
				int.Parse(widths[1], CultureInfo.InvariantCulture), int.Parse(widths[2], CultureInfo.InvariantCulture), int.Parse(widths[3], CultureInfo.InvariantCulture));
			BorderBase border = null;
			switch (bte)
			{
				case BorderTypeEnum.None:
					border = new BorderBase();
					break;
				case BorderTypeEnum.Flat:
					border = new FlatBorder(color, bw.Left, bw.Right, bw.Top, bw.Bottom);
					break;
				case BorderTypeEnum.Raised:
					border = new RaisedBorder();
					break;
				case BorderTypeEnum.Inset:
					border = new InsetBorder();
					break;
				case BorderTypeEnum.Groove:
					border = new GrooveBorder();
					break;
				case BorderTypeEnum.Fillet:
					border = new FilletBorder();
					break;
				case BorderTypeEnum.RaisedBevel:
					border = new RaisedBevelBorder(color, bw.Left, bw.Right, bw.Top, bw.Bottom);
					break;
				case BorderTypeEnum.InsetBevel:
					border = new InsetBevelBorder(color, bw.Left, bw.Right, bw.Top, bw.Bottom);
					break;
			}
			return border;
		}

		/// <summary>
		/// The style must already exist in the context, and fromString adds it first. The body is
		/// consumed one key:value; entry at a time, so every entry, the last one included, needs
		/// its closing ';', and no value may contain one. An attribute without a case here, or
		/// whose value converts to null, is left unset.
		/// </summary>
		internal void populateStyle(string name, string body)
		{
			StyleEntry info = m_ctx.GetStyle(name);
			while (body.Length > 0)
			{
				int iColon = body.IndexOf(':');
				string key = body.Substring(0, iColon);
				int iSemiColon = body.IndexOf(';');
				string val = body.Substring(iColon + 1, iSemiColon - iColon - 1);
				body = body.Substring(iSemiColon + 1);
				AttributeFlags attr = (AttributeFlags)fromString(key, typeof(AttributeFlags));
				object value = null;
				switch (attr)
				{
					// Colors are stored wrapped in a SolidBrush, the form that buildString
					// unwraps.
					case AttributeFlags.BackColor:
						value = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.ForeColor:
						value = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.Opaque:
						value = fromString(val, typeof(bool));
						break;
					case AttributeFlags.Font:
						value = fromString(val, typeof(System.Drawing.Font));
						break;
					case AttributeFlags.Trimming:
						value = fromString(val, typeof(System.Drawing.StringTrimming));
						break;
					case AttributeFlags.Wrap:
						value = fromString(val, typeof(bool));
						break;
					case AttributeFlags.Margins:
						value = fromString(val, typeof(System.Drawing.Printing.Margins));
						break;
					case AttributeFlags.Padding:
						value = fromString(val, typeof(System.Drawing.Printing.Margins));
						break;
					case AttributeFlags.Border:
						value = createBorder(val);
						break;
					case AttributeFlags.AlignHorz:
						value = fromString(val, typeof(AlignHorzEnum));
						break;
					case AttributeFlags.AlignVert:
						value = fromString(val, typeof(AlignVertEnum));
						break;
					case AttributeFlags.AlignImage:
						value = fromString(val, typeof(AlignImageEnum));
						break;
					case AttributeFlags.Spacing:
						value = fromString(val, typeof(int));
						break;
					case AttributeFlags.ForegroundImagePos:
						value = fromString(val, typeof(ForeGroundPicturePositionEnum));
						break;
					case AttributeFlags.Locked:
						value = fromString(val, typeof(bool));
						break;
					case AttributeFlags.BackColor2:
						value = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.GammaCorrection:
						value = fromString(val, typeof(bool));
						break;
					case AttributeFlags.GradientMode:
						value = fromString(val, typeof(GradientModeEnum));
						break;
					case AttributeFlags.Alpha:
						value = fromString(val, typeof(int));
						break;
				}
				if (value != null)
					info.SetAttribute(attr, value);
			}
		}

		/// <summary>
		/// The default m_ctx field gives a wrapper built this way a context for parsed styles, and
		/// Blob.Load hands that context to the owner.
		/// </summary>
		internal ContextWrapper()
		{
		}

		internal ContextWrapper(StyleContext ctx)
		{
			m_ctx = ctx;
		}

		internal string buildString()
		{			
			string str = "";
			IDictionaryEnumerator e = m_ctx.StyleTable.GetEnumerator();			
			while (e.MoveNext())
			{
				string key = e.Key.ToString();
				StyleEntry style = e.Value as StyleEntry;
				string val = string.Empty;
				if (style != null)
					val = buildString(style);
				str += key + "{" + val + "}";
			}
			return str;
		}

		/// <summary>
		/// Each pass takes the first '{' and the first '}', so style names and bodies must not
		/// contain braces. The trimmed name is added before its attributes are set. Parsing stops
		/// when either brace is missing, and any trailing text is ignored. For
		/// "Normal{Wrap:True;}Caption{}" it adds Normal with Wrap set, then an empty Caption.
		/// </summary>
		internal void fromString(string s)
		{
			while (true)
			{
				int iOpen = s.IndexOf('{');
				int iClose = s.IndexOf('}');
				if (iOpen < 0 || iClose < 0) break;
				string name = s.Substring(0, iOpen).Trim();
				string body = s.Substring(iOpen + 1, iClose - iOpen - 1).Trim();
				m_ctx.Add(name);
				populateStyle(name, body);		
				s = s.Substring(iClose + 1);
			}
		}

		/// <summary>
		/// The invariant culture keeps the text the same on every machine so that fromString can
		/// read it back. A type without a string converter falls back to ToString.
		/// </summary>
		internal string toString(object o)
		{
			TypeConverter tc = TypeDescriptor.GetConverter(o);
			if (tc != null && tc.CanConvertTo(null, typeof(string)))
				return tc.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, o);
			return o.ToString();
		}

		/// <summary>
		/// Returns null when the type has no converter from string, and populateStyle treats that
		/// as an attribute to skip.
		/// </summary>
		internal object fromString(string s, Type type)
		{
			TypeConverter tc = TypeDescriptor.GetConverter(type);
			if (tc != null && tc.CanConvertFrom(null, typeof(string)))
				return tc.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, s);
			return null;
		}

		internal StyleContext m_ctx = new StyleContext();

		/// <summary>
		/// Styles are read and written through this property, so the whole style table travels as
		/// the single string built above.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		public string Data
		{
			get { return buildString(); }
			set { fromString(value); }
		}
	}

	[Browsable(false)]
	internal class Blob
	{	
		/// <summary>
		/// When an owner is set, most getters below return its live state. When it is null, they
		/// return the fields the setters filled, which Load reads.
		/// </summary>
		private C1.Win.CybeLor.ListBase.Frame m_owner = null;
		/// <summary>
		/// Stored split count that Load copies into Splits.rowCount; vertSplits reads and writes
		/// it.
		/// </summary>
		private int m_splitRowCount = 0;
		private int m_splitColCount = 0;
		private LayoutEnum m_layout = LayoutEnum.None;
		private int m_defRecSelWidth = 0;
		private SplitCollection m_splits = new SplitCollection();
		private C1DataColumnCollection m_dataCol = new C1DataColumnCollection();
		private ContextWrapper m_context = new ContextWrapper();
		private GridStyleCollection m_namedStyles = new GridStyleCollection();
		private System.Drawing.Rectangle m_clientRect = Rectangle.Empty;

		public Blob()
		{
		}

		internal Blob(C1.Win.CybeLor.ListBase.Frame owner)
		{
			m_owner = owner;
		}

		//serialized items
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(C1DataColumn))]
		public C1DataColumnCollection DataCols
		{
			get
			{
				if (m_owner != null) return m_owner.Columns;
				return m_dataCol;
			}
			// Setters always write the field, even when an owner is set, so assigning them leaves
			// the owner unchanged.
			set
			{
				m_dataCol = value;
			}
		}

		[TypeSerialization(TypeSerialization.FullName)]
		public ContextWrapper Styles
		{
			get
			{
				if (m_owner != null) return new ContextWrapper(m_owner.StyleTable);
				return m_context;
			}
			set
			{
				m_context = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(Split))]
		[TypeSerialization(TypeSerialization.Custom)]
		public SplitCollection Splits
		{
			get
			{
				if (m_owner != null) return m_owner.Splits;
				return m_splits;
			}
			set
			{
				m_splits = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(Style))]
		public GridStyleCollection NamedStyles
		{
			get
			{
				if (m_owner != null) return m_owner.GridStyles;
				return m_namedStyles;
			}
			set
			{
				m_namedStyles = value;
			}
		}

		public int vertSplits
		{
			get 
			{
				if (m_owner != null) return m_owner.Splits.rowCount;
				return m_splitRowCount;
			}
			set
			{
				m_splitRowCount = value;
			}
		}

		public int horzSplits
		{
			get 
			{
				if (m_owner != null) return m_owner.Splits.colCount;
				return m_splitColCount;
			}
			set
			{
				m_splitColCount = value;
			}
		}

		/// <summary>
		/// Without an owner, the getter reports LayoutEnum.None rather than the stored m_layout,
		/// which only Load reads.
		/// </summary>
		public LayoutEnum Layout
		{
			get 
			{
				if (m_owner != null) return m_owner.LayoutState;
				return LayoutEnum.None;
			}
			set
			{
				m_layout = value;
			}
		}

		/// <summary>
		/// The getter always reports this system's vertical scroll bar width, so the saved value is
		/// the default width of the machine that saved it; Load compares against that value.
		/// </summary>
		public int DefaultRecSelWidth
		{
			get
			{
				return SystemInformation.VerticalScrollBarWidth;
			}
			set
			{
				m_defRecSelWidth = value;
			}
		}

		/// <summary>
		/// Requires an owner. The XML is read into a fresh Blob whose fields are then copied over.
		/// The new split collection is assigned before its row and column counts are set, so the
		/// counts land on the new collection.
		/// </summary>
		internal void Load(string s)
		{
			//no properties to deserialize? just return...
			if (s == null || s.Length == 0) return;
			MemoryStream ms = new MemoryStream();
			StreamWriter wri = new StreamWriter(ms);
			wri.Write(s);
			wri.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			
			Serializer ser = new Serializer();
			ser.NonPublic = true;
			Blob blob = (Blob)ser.Deserialize(ms, typeof(Blob));
			wri.Close();
			ms.Close();

			//dispose all splits, views and grids
			foreach (C1.Win.CybeLor.ListBase.View v in m_owner.Splits)
				v.Dispose();
			m_owner.Controls.Clear();

			//repopulate all data properties from the deserialized object...
			m_owner.ClientArea = blob.m_clientRect;
			m_owner.StyleTable = blob.m_context.m_ctx;
			m_owner.Splits = blob.m_splits;
			m_owner.Splits.colCount = blob.m_splitColCount;
			m_owner.Splits.rowCount = blob.m_splitRowCount;
			m_owner.GridStyles = blob.m_namedStyles;
			// The split collection is pointed back at the owner, since it has just been replaced.
			m_owner.Splits.owner = m_owner;
			m_owner.LayoutState = blob.m_layout;
			// A width that still equals the stored default takes this system's default. An owner
			// width of 17 with a stored default of 17 becomes 20 on a system whose default is 20,
			// and any other width is kept.
			if (m_owner.ScrollBarWidth == blob.m_defRecSelWidth)
				m_owner.ScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
			// m_dataCol starts as an empty collection, so this step is skipped only if
			// deserialization assigned null.
			if (blob.m_dataCol != null)
				m_owner.Columns = blob.m_dataCol;

			// Attaches the loaded layout at once, except between BeginInit and EndInit, where
			// EndInit picks up the new state.
			if (!m_owner.IsInitializing())
				m_owner.DetachLayout();
		}

		/// <summary>
		/// Serializes this instance, with its owner's live state, and returns the XML as a string.
		/// </summary>
		internal string Props
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				Serializer serializer = new Serializer();
				m_owner.m_serializing = true; //enable serialization resource objects
				serializer.NonPublic = true;
				XmlTextWriter writer;
				//serialize this blob instance...
				serializer.Serialize(ms, this, null, out writer);
				m_owner.m_serializing = false;

				// Serialization leaves the stream position at the end, so the stream is rewound
				// before it is read back in full.
				ms.Seek(0, SeekOrigin.Begin);
				//read the serialized stream into the string...
				StreamReader reader = new StreamReader(ms);
				string str = reader.ReadToEnd();
				reader.Close();
				writer.Close();
				return str;
			}
		}
	}
}
