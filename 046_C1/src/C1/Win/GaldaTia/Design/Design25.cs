/*
 * Turns a grid's style table into one text string and back, and bundles the grid's layout state
 * for XML saving and loading. ContextWrapper writes each named style, sorted by name, as
 * "Name{Key:Value;...}". It converts values with TypeConverters under the invariant culture,
 * stores brushes as their color and borders as "type,color,margins", and its Data property is the
 * string the serializer sees. Blob is what the Serializer writes and reads. When it has an owner
 * frame, its getters return the grid's live columns, styles, splits and print styles, so Props
 * captures current state. Load deserializes into a fresh unowned Blob, whose setters fill backing
 * fields, then disposes the owner's old views and installs those fields on the owner.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using C1.Win.GaldaTia.Styles;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.GaldaTia.Design
{
	#region ** ContextWrapper

	// This class wrapps m_ctx (the dictionary of string-GridStyles(dictionaries))
	// Provides the access to the data during serialization and deserialization.
	// The serialized data is single string - representation of  m_ctx (state of TrueDBGrid).
	internal class ContextWrapper
	{
		/// <summary>
		/// The style table that Data reads from and writes into; the parameterless constructor
		/// keeps this empty context, the other shares the caller's context instead of copying it.
		/// </summary>
		internal StyleContext	m_ctx = new StyleContext();

		internal ContextWrapper()
		{
		}

		internal ContextWrapper(StyleContext ctx)
		{
			m_ctx = ctx;
		}

		/// <summary>
		/// The getter rebuilds the whole string from m_ctx on every read; the setter parses the
		/// text and adds the styles to m_ctx rather than replacing it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Data 
		{
			get { return BuildString(); }
			set { fromString(value); }
		}
		
		/// <summary>
		/// Produces "type,color,margins", the three parts in the order createBorder reads them
		/// back; anything that is not a BorderBase yields an empty string.
		/// </summary>
		internal string buildBorder(object val)
		{
			BorderBase border = val as BorderBase;
			string borderStr = string.Empty;

			if (border != null)
			{
				borderStr = toString(border.BorderType);			// border type
				borderStr += "," + toString(border.GetColor());		// color
				borderStr += "," + toString(border.GetMargins());	// margin
			}

			return borderStr;
		}

		/// <summary>
		/// Writes one "key:value;" pair per attribute; sorting by key makes the same style always
		/// give the same text, so saved designer output does not change between runs.
		/// </summary>
		internal string BuildString(GridStyle style)
		{
			string retVal = "";
			IOrderedEnumerable<DictionaryEntry> orderedStyle = style.Values.Cast<DictionaryEntry>().OrderBy(x => x.Key);
			foreach (DictionaryEntry o in orderedStyle)
			{
				string name = toString(o.Key);
				object val = o.Value;

				// Borders go through buildBorder so their text has the layout createBorder parses,
				// instead of the border object's own converter output.
				if ((AttributeFlags)o.Key == AttributeFlags.Border)
				{
					val = buildBorder(val);
				}
				else if(val.GetType().Equals(typeof(SolidBrush)))
				{
					// A SolidBrush is written as its color alone; populateStyle wraps the color in
					// a new SolidBrush when reading it back.
					val = (val as SolidBrush).Color;
				}
				string value= toString(val);

				retVal += name + ":" + value + ";";				
			}

			return retVal;
		}

		/// <summary>
		/// Splits "color,margins" text. It returns the margins part and passes out the parsed
		/// color, or Color.Empty when no color text is found.
		/// </summary>
		private string createBorderColor(string val, out Color color)
		{
			color = Color.Empty;
			string colorString = string.Empty;

			if (val[0] == '[')
			{
				// Bracketed form: the color is the text between '[' and the first ']', and the
				// margins start two characters later, after "],".
				int end = val.IndexOf(']');
				colorString = val.Substring(1, end - 1);
				val = val.Substring(end + 2);		// skip '],'
			}
			else
			{
				// Unbracketed form: the scan runs backward from the end and stops on the fourth
				// comma, because the margins take the last four comma-separated fields; for
				// "Red,1, 1, 1, 1" that comma is at index 3, giving color "Red" and margins "1, 1,
				// 1, 1".
				int i = val.Length - 1;
				if (i > 0)
				{
					int commaCount = 0;
					bool done = false;
					while ((i >= 0) && !done)
					{
						if (val[i] == ',')
						{
							commaCount++;
							if (commaCount == 4)
							{
								done = true;
								// Skipping the decrement leaves i on the fourth comma, and the
								// loop then ends because done is set.
								continue;		// so we don't skip the last iteration
							}
						}
						i--;
					}

					colorString = val.Substring(0, i);
					val = val.Substring(i + 1);		// skip ','
				}
			}

			// With a one-character input, or no color before the bracket, colorString stays empty
			// and the color stays Color.Empty.
			if (colorString.Length > 0)
				color = (Color)fromString(colorString, typeof(Color));

			return val;
		}

		/// <summary>
		/// Rebuilds a border from buildBorder's text: the type comes from the text before the first
		/// comma, and the color and margins come from the rest.
		/// </summary>
		internal object createBorder(string str)
		{
			// {1, [Color [A=255, R=255, B=255, G=255], False, False, False, False], 1, 1, 1, 1}
			int cindx = str.IndexOf(',');
			string s = str.Substring(0, cindx);
			BorderTypeEnum type = (BorderTypeEnum)fromString(s, typeof(BorderTypeEnum));

			s = str.Substring(cindx + 1);
			Color color = Color.Empty;
			s = createBorderColor(str.Substring(cindx + 1), out color);
			System.Drawing.Printing.Margins margins = (System.Drawing.Printing.Margins)fromString(s, typeof(System.Drawing.Printing.Margins));
			BorderBase retVal = null;

			// Only Flat, RaisedBevel and InsetBevel receive the parsed color and margins; the
			// other types use their default constructors and ignore them, and a type with no case
			// returns null, which populateStyle skips.
			switch (type)
			{
			case BorderTypeEnum.None:
				retVal = new BorderBase();
				break;
			case BorderTypeEnum.Flat:
				retVal = new FlatBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			case BorderTypeEnum.Raised:
				retVal = new RaisedBorder();
				break;
			case BorderTypeEnum.Inset:
				retVal = new InsetBorder();
				break;
			case BorderTypeEnum.Groove:
				retVal = new GrooveBorder();
				break;
			case BorderTypeEnum.Fillet:
				retVal = new FilletBorder();
				break;
			case BorderTypeEnum.RaisedBevel:
				retVal = new RaisedBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			case BorderTypeEnum.InsetBevel:
				retVal = new InsetBevelBorder(color, margins.Left, margins.Right, margins.Top, margins.Bottom);
				break;
			}

			return retVal;
		}

		// body is K:V1;K:V2;...;K:Vn; no {}
		internal void populateStyle(string name, string body)
		{
			// The style is looked up by name; fromString creates it just before this call. Each
			// pass of the loop below takes one "key:value;" pair from the front of body.
			GridStyle style = m_ctx.GetStyle(name);

			while (body.Length > 0)
			{
				// The format for each style is KEY : VALUE (as string);
				int colon = body.IndexOf(':');
				// The key is the text before the first colon and the value runs to the first
				// semicolon after it, so one pair is consumed on each pass.
				string key = body.Substring(0, colon);
				int semicolon = body.IndexOf(';');
				string val = body.Substring(colon + 1, semicolon - colon - 1);
				// setup body for the subsequent loop operation
				body = body.Substring(semicolon + 1);

				// The key text is parsed by the AttributeFlags converter; keys that have no case
				// below leave objVal null and are dropped.
				AttributeFlags nKey = (AttributeFlags)fromString(key, typeof(AttributeFlags));
				object objVal = null;

				switch (nKey)
				{
					// Brushes - create SolidBrush
					case AttributeFlags.BackColor:
						// Colors were saved in place of brushes, so a new SolidBrush is built
						// around the parsed color.
						objVal = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.ForeColor:
						objVal = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.MarqueeBorderColor:
						objVal = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.Opaque:
						objVal = fromString(val, typeof(bool));
						break;
					case AttributeFlags.Font:
						objVal = fromString(val, typeof(Font));
						break;
					case AttributeFlags.Trimming:
						objVal = fromString(val, typeof(StringTrimming));
						break;
						// deprecated
					case AttributeFlags.Wrap:
						// The old boolean Wrap value is stored under WrapText instead: true
						// becomes WrapWithOverflow and false becomes NoWrap.
						objVal = fromString(val, typeof(bool));
						nKey = AttributeFlags.WrapText;
						if ((bool)objVal)
							objVal = TextWrapping.WrapWithOverflow;
						else
							objVal = TextWrapping.NoWrap;
						break;
					case AttributeFlags.WrapText:
						objVal = fromString(val, typeof(TextWrapping));
						break;
					case AttributeFlags.Margins:
						// Margins and Padding share the printing Margins type and its converter.
						objVal = fromString(val, typeof(System.Drawing.Printing.Margins));
						break;
					case AttributeFlags.Padding:
						objVal = fromString(val, typeof(System.Drawing.Printing.Margins));
						break;
					case AttributeFlags.Border:
						objVal = createBorder(val);
						break;
					case AttributeFlags.AlignHorz:
						objVal = fromString(val, typeof(AlignHorzEnum));
						break;
					case AttributeFlags.AlignVert:
						objVal = fromString(val, typeof(AlignVertEnum));
						break;
					case AttributeFlags.AlignImage:
						objVal = fromString(val, typeof(AlignImageEnum));
						break;
					case AttributeFlags.Spacing:
						objVal = fromString(val, typeof(int));
						break;
					case AttributeFlags.ForegroundImagePos:
						objVal = fromString(val, typeof(ForeGroundPicturePositionEnum));
						break;
					case AttributeFlags.Locked:
						objVal = fromString(val, typeof(bool));
						break;
					case AttributeFlags.BackColor2:
						objVal = new SolidBrush((Color)fromString(val, typeof(Color)));
						break;
					case AttributeFlags.GammaCorrection:
						objVal = fromString(val, typeof(bool));
						break;
					case AttributeFlags.GradientMode:
						objVal = fromString(val, typeof(GradientModeEnum));
						break;
					case AttributeFlags.Alpha:
						objVal = fromString(val, typeof(int));
						break;
				}
				// Only a parsed value is stored, so unknown keys and unparsed text leave the
				// style's existing attribute as it was.
				if (objVal != null)
					style.SetAttribute(nKey, objVal);
			}
		}

		/// <summary>
		/// Styles are sorted by name for stable output; each is written as "name{body}", and an
		/// entry that is not a GridStyle is written with an empty body, such as "Normal{}".
		/// </summary>
		internal string BuildString()
		{
			string retVal = "";
			IOrderedEnumerable<DictionaryEntry> orderedById = m_ctx.NamedStyles.Cast<DictionaryEntry>().OrderBy(x => x.Key.ToString());
			foreach (DictionaryEntry o in orderedById)
			{
				string name = o.Key.ToString();

				GridStyle styles = o.Value as GridStyle;
				string data = string.Empty;		// Will contain the serilaized GridStyle object
				if (styles != null)		// the string wraps the GridStyle 
				{
					data = BuildString(styles);
				}

				retVal += name + "{" + data + "}";
			}

			return retVal;
		}

		/// <summary>
		/// Each pass takes the trimmed text before the first '{' as the name and the text up to the
		/// first '}' as the body, and then continues after that '}'. Parsing stops as soon as a
		/// brace is missing, so an empty string adds nothing.
		/// </summary>
		internal void fromString(string s)
		{
			// This should contains key{} pairs.
			// Format:
			// StyleName{K1:V1;K2:V2;...;Kn:Vn;}StyleName{K1:V1;K2:V2;...;Kn:Vn;}...

			while (true)
			{
				int li = s.IndexOf('{');
				int ri = s.IndexOf('}');
				if (li < 0 || ri < 0)
					break;		// done

				string name = s.Substring(0, li).Trim();
				string body = s.Substring(li + 1, ri - li - 1).Trim();
				// The style is created without a parent link before populateStyle looks it up by
				// name and fills it.
				m_ctx.AddStyleWithoutParent(name);
				populateStyle(name, body);

				// setup s for the subsequent loop operations
				s = s.Substring(ri + 1);
			}
		}

		/// <summary>
		/// The invariant culture keeps numbers and colors in the same text form on every machine;
		/// ToString is the fallback when the converter can't produce a string.
		/// </summary>
		internal string toString(object o)
		{
			TypeConverter converter = TypeDescriptor.GetConverter(o);
			if (converter != null && converter.CanConvertTo(null, typeof(string)))
				return converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, o);

			return o.ToString();
		}

		/// <summary>
		/// The inverse of toString, also under the invariant culture; it returns null when the
		/// type's converter can't read strings.
		/// </summary>
		internal object fromString(string s, Type type)
		{
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (converter != null && converter.CanConvertFrom(null, typeof(string)))
				return converter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, s);

			return null;
		}
	}
	#endregion

	/// <summary>
	/// Represent 
	///		internal StyleContext	m_ctx; in BaseGrid.cs - Frame
	///		GridStyleCollection
	///		ColumnCollection
	///		SplitCollection
	///	of a grid
	/// Serializer works on this class instead of work on each of the aforementioned objects
	/// </summary>

	#region ** Blob
	[Browsable(false)]
	internal class Blob
	{
		// Owner of this Blob
		private BaseGrid.Frame m_owner;

		/// <summary>
		/// An unowned Blob, as built when deserializing: every getter then returns its backing
		/// field, or for Layout and ClientArea a fixed default.
		/// </summary>
		public Blob()
		{
		}

		/// <summary>
		/// An owned Blob's getters read live grid state, so serializing it captures the grid as it
		/// currently is.
		/// </summary>
		internal Blob(BaseGrid.Frame owner)
		{
			m_owner = owner;
		}

		#region ** serialized collections
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(C1DataColumn))]
		public C1DataColumnCollection DataCols
		{
			// The same pattern holds for every property here: the getter prefers the owner, and
			// the setter writes only the backing field and never the owner.
			get { return ((m_owner != null) ? m_owner.columnCollection : m_dataCol); }
			set { m_dataCol = value; }
		}
		C1DataColumnCollection m_dataCol = new C1DataColumnCollection();

		[TypeSerializationAttribute(TypeSerialization.FullName)]
		public ContextWrapper Styles
		{
			// A new wrapper around the owner's styleMap is made on each read, so its Data string
			// shows the current styles.
			get { return ((m_owner != null) ? new ContextWrapper(m_owner.styleMap) : m_context); }
			set { m_context = value; }
		}
		ContextWrapper m_context = new ContextWrapper();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(Split))]
		[TypeSerializationAttribute(TypeSerialization.Custom)]
		public SplitCollection Splits
		{
			get { return ((m_owner != null) ? m_owner.splitCollection : m_splits); }
			set { m_splits = value; }
		}
		SplitCollection m_splits = new SplitCollection();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(Style))]
		public GridStyleCollection NamedStyles
		{
			get { return ((m_owner != null) ? m_owner.styleCollection : m_namedStyles); }
			set { m_namedStyles = value; }
		}
		GridStyleCollection m_namedStyles = new GridStyleCollection();
		#endregion

		public int vertSplits
		{
			// vertSplits maps to the split collection's rowTotal and horzSplits to colTotal, and
			// Load writes them back the same way.
			get { return ((m_owner != null) ? m_owner.splitCollection.rowTotal : m_splitRowCount); }
			set { m_splitRowCount = value; }
		}
		int m_splitRowCount;

		public int horzSplits
		{
			get { return ((m_owner != null) ? m_owner.splitCollection.colTotal : m_splitColCount); }
			set { m_splitColCount = value; }
		}
		int m_splitColCount;

		public LayoutEnum Layout
		{
			// Without an owner this returns None instead of m_layout; Load reads the deserialized
			// m_layout field directly.
			get { return ((m_owner != null) ? m_owner.columnLayoutState : LayoutEnum.None); }
			set { m_layout = value; }
		}
		LayoutEnum m_layout;

		public int DefaultRecSelWidth
		{
			get
			{
				// Always reports the current system scroll bar width, so the saved value is that
				// width at save time; Load compares it with the grid's scrollBarWidth.
				return SystemInformation.VerticalScrollBarWidth;
			}
			set { 
				m_defRecSelWidth = value;
			}
		}
		int m_defRecSelWidth = 0;
					
		public Rectangle ClientArea
		{
			get { return ((m_owner != null) ? m_owner.ClientRectangle : Rectangle.Empty); }
			set { m_clientRect = value; }
		}
		Rectangle m_clientRect = Rectangle.Empty;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(int))]
		public int[] Grouping
		{
			get {
				if (m_owner != null) {
					// Only a GaldaTia grid has grouping; any other owner, or none, gets the
					// backing array, which is empty by default.
					GaldaTia grid = m_owner as GaldaTia;
					if (grid != null)
						return grid.GroupedColumnIndexes;
				}
				return _groupIndexes;
			}
			set { _groupIndexes = value; }
		}
		int[] _groupIndexes = new int[0];

		public C1.Win.GaldaTia.Style PrintPageHeaderStyle
		{
			// Like PageFooterStyle below, this is read from PrintInfo only when the owner is a
			// GaldaTia; otherwise the backing field, null by default, is returned.
			get {
				if (m_owner != null) {
					GaldaTia grid = m_owner as GaldaTia;
					if (grid != null)
						return grid.PrintInfo.PageHeaderStyle;
				}
				return _pageHeaderStyle; }
			set { _pageHeaderStyle = value; }
		}
		Style _pageHeaderStyle;

		public C1.Win.GaldaTia.Style PrintPageFooterStyle
		{
			get {
				if (m_owner != null) {
					GaldaTia grid = m_owner as GaldaTia;
					if (grid != null)
						return grid.PrintInfo.PageFooterStyle;
				}
				return _pageFooterStyle; }
			set { _pageFooterStyle = value; }
		}
		Style _pageFooterStyle;

		/// <summary>
		/// Needs an owner, since every step after deserializing writes into m_owner. A null or
		/// empty string returns at once and changes nothing.
		/// </summary>
		internal void Load(string s)
		{
			if (s == null || s.Length == 0)			// if wrong, just exit leaving grid as is
				return;

			MemoryStream strem = new MemoryStream();
			StreamWriter sr = new StreamWriter(strem);

			sr.Write(s);
			sr.Flush();
			// The stream is rewound after writing so the deserializer reads the text from its
			// start.
			strem.Seek(0, SeekOrigin.Begin);

			C1.Win.GaldaTia.Util.Xml.Serialization.Serializer serializer = new C1.Win.GaldaTia.Util.Xml.Serialization.Serializer();
			serializer.NonPublic = true;
			Blob blob = (Blob)serializer.Deserialize(strem, typeof(Blob));

			sr.Close();
			strem.Close();

			// reset existing grid state
			foreach (BaseGrid.View view in m_owner.splitCollection) {
				// Each old view gets its grid before it is disposed, and the owner's child
				// controls are cleared before the loaded splits replace the collection.
				if (view.Grid == null)
					view.Grid = m_owner;
				view.Dispose();
			}
			m_owner.Controls.Clear();

			// setup the grid
			m_owner.layoutArea = blob.m_clientRect;							// client rect	
			// The loaded styles come from the wrapper whose Data setter filled its context while
			// the blob was deserialized.
			m_owner.styleMap = blob.m_context.m_ctx;						// styles
			m_owner.splitCollection = blob.m_splits;								// splits
			// The split totals are set after the new collection is installed, so they land on the
			// loaded splits.
			m_owner.splitCollection.colTotal = blob.m_splitColCount;					// splits
			m_owner.splitCollection.rowTotal = blob.m_splitRowCount;					// splits
			m_owner.styleCollection = blob.m_namedStyles;							// named styles	
			m_owner.viewManager.Grid = m_owner;
			m_owner.columnLayoutState = blob.m_layout;								// layout

			// When the loaded styles have no RowSelector, one is created with RecordSelector as
			// its parent and added to the named style collection; ColumnSelector and HeadingHot
			// below are handled the same way, with Heading as their parent.
			if (!(m_owner.styleMap.ContainsStyle("RowSelector")))
			{
				GridStyle parent = m_owner.styleMap.AddStyle("RowSelector", m_owner.styleMap.GetStyle("RecordSelector"));
                Style style = new Style(parent, m_owner);
				style.meName = "RowSelector";
				style.SetParentName("RecordSelector");
				m_owner.styleCollection.Add(style);
				m_owner.styleMap.AddStyle(null, parent);
			}

			if (!(m_owner.styleMap.ContainsStyle("ColumnSelector")))
			{
				GridStyle parent = m_owner.styleMap.AddStyle("ColumnSelector", m_owner.styleMap.GetStyle("Heading"));
				Style style = new Style(parent, m_owner);
				style.meName = "ColumnSelector";
				style.SetParentName("Heading");
				m_owner.styleCollection.Add(style);
				m_owner.styleMap.AddStyle(null, parent);
			}

			if (!(m_owner.styleMap.ContainsStyle("HeadingHot")))
			{
				GridStyle parent = m_owner.styleMap.AddStyle("HeadingHot", m_owner.styleMap.GetStyle("Heading"));
				Style style = new Style(parent, m_owner);
				style.meName = "HeadingHot";
				style.SetParentName("Heading");
				m_owner.styleCollection.Add(style);
				m_owner.styleMap.AddStyle(null, parent);
			}

            GaldaTia g = m_owner as GaldaTia;
            if (g != null)
            {
                g.GroupedColumnIndexes = blob._groupIndexes;
                // When there is no footer style, the default footer style is restored; a missing header style
                // leaves the current one in place.
                if (blob.PrintPageFooterStyle == null)
                    g.PrintInfo.ResetPageFooterStyle();
                else
                    g.PrintInfo.PageFooterStyle = blob.PrintPageFooterStyle;

                if (blob.PrintPageHeaderStyle != null)
                    g.PrintInfo.PageHeaderStyle = blob.PrintPageHeaderStyle;
            }

            // When the grid's scroll bar width equals the width saved in the data, it is switched
            // to the current system width; for example, saved 17, grid 17 and system 20 gives 20.
            if (m_owner.scrollBarWidth == blob.m_defRecSelWidth)
                m_owner.scrollBarWidth = SystemInformation.VerticalScrollBarWidth;

			// The columns are replaced only when the loaded blob holds a collection; the default
			// field is an empty collection, not null.
			if (blob.m_dataCol != null)				// Columns could be modified
				m_owner.columnCollection = blob.m_dataCol;

			// Styles are reapplied only on a visible grid.
			if (m_owner.Visible)									// Grid is visible - force normal refresh/resync
				m_owner.ApplyStyles();
		}

		/// <summary>
		/// Serializes this owned Blob to XML and returns the text. The owner's m_serializing flag
		/// is set only while Serialize runs, and the stream is rewound before it is read back.
		/// </summary>
		internal string Props
		{
			get
			{
				MemoryStream stream = new MemoryStream();
				C1.Win.GaldaTia.Util.Xml.Serialization.Serializer serializer = new C1.Win.GaldaTia.Util.Xml.Serialization.Serializer();
                m_owner.m_serializing = true;
				serializer.NonPublic = true;

				XmlTextWriter sw;
                serializer.Serialize(stream, this, null, out sw);
                m_owner.m_serializing = false;
                
				stream.Seek(0, SeekOrigin.Begin);
				StreamReader sr = new StreamReader(stream);
				string result = sr.ReadToEnd();

				sr.Close();
				sw.Close();

				return result;
			}
		}
	}
	#endregion
}
