/*
 * Converts a chart style between a Style2 object and one text string, so that named styles can be
 * stored as attributes. A NamedStyle either wraps a live Style2, in which case Name, ParentName
 * and StyleData are computed from it on each read, or holds strings set by a loader. buildString
 * writes a style's attributes, using buildBorder for the border. populateStyle reads such a string
 * back into a Style2, with help from createBorder and createRounding. Individual values pass
 * through toString and fromString, which use TypeConverters with the invariant culture.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Globalization;
using C1.Util.Styles;
using C1.Util.Styles.Borders;
using PointF = System.Drawing.PointF;
using Rectangle = System.Drawing.Rectangle;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	internal class NamedStyle
	{
		//====================================================================================================	
		// Fields and Properties

		private Style2 m_style;			// pointer to real C1Style in hierarchy as long as it is created.
		/// <summary>
		/// These strings are read only when no Style2 is wrapped; while a style is present, the
		/// getters derive their values from it.
		/// </summary>
		private string m_name = string.Empty;
		private string m_parentName = string.Empty;
		private string m_styleData = string.Empty;
		private string m_borderData = string.Empty;
			
		//====================================================================================================	
		// Constructors

		public NamedStyle()
		{
		}

		public NamedStyle( string name, Style2 style)
		{
			m_name = name;
			m_style = style;	
		}

		//====================================================================================================	
		// Persistence control
		[XmlAttribute]
		public string Name
		{
			get
			{
				if ( m_style != null )
					return m_style.GetName();
				else
					return m_name; 
			}
			set
			{
				m_name = value;
			}
		}

		[XmlAttribute]
		public string ParentName
		{
			get
			{
				// A wrapped style with no parent falls back to m_parentName, which is empty unless
				// a setter supplied it.
				if ( m_style != null && m_style.GetParent() != null)
					return m_style.GetParent().GetName(); 
				else
					return m_parentName;
			}
			set
			{
				m_parentName = value;
			}
		}

		[DefaultValue( "")]
		[XmlAttribute]
		public string StyleData
		{
			get
			{
				if ( m_style != null)
					return buildString(m_style);
				else
					return m_styleData;
			}
			set
			{
				m_styleData = value;
			}
		}
		

		//====================================================================================================	
		// Internal functions
		// The method buildString converts the name/value pairs in an IStyle to a String.
		// IStyle can contain
		// attribute	attribute value			string format			example
		// BackColor	Color/SolidBrush		Color==ifToString		BackColor=ff0000;
		// ForeColor	Color/SolidBrush		Color==ifToString		ForeColor=0000ff;
		// Border		Border					ColorB==ifToString		Border=Rounded,ff0000,5;
		// Opaque		boolean					boolean==ifToString		Opaque=true;
		// Font			Font					Font==toString			Font=Arial,12;
		// Trimming		String					String==ifToString		Trimming=EllipsisWord;
		// Wrap			boolean					boolean==ifToString		Wrap=true;
		// VerticalText	boolean					boolean==ifToString		VerticalText=true;
		// Spacing		int						int==ifToString			Spacing=4;
		// Margins		Margins					Margins					Margins=0,0,0,0;
		// Padding		Margins					Margins					Padding=5,5,5,5;
		// AlignHorz	string					string					AlignHorz=Right;
		// AlignVert	string					string					AlignVert=Far;
		// AlignImage	string					string					AlignImage=Center;
		// Rounding		Rounding				int						Rounding=3 3 3 3; // order is TL, TR, BR, BL
		// Rotation		string					string					Rotation=Rotate90;
		// Gradient		Gradient
		//		BackColor2	string					Color					BackColor2=Blue;
		//		GradientStyle	string				enum					GradientStyle=Vertical;
		// Hatch		Hatch					enum					HatchStyle=SpherePatterns;


		internal void buildBorder( System.Text.StringBuilder sb, object val)
		{
			// Anything that is not a Border2, including null, writes nothing.
			Border2 b = null;
			if ( val is Border2)
				b = (Border2)val;

			if ( b != null)
			{
				// createBorder reads these three comma-separated fields back as border style,
				// color and width, in this order.
				sb.Append( "Border=");
				sb.Append ( toString( b.LineStyle));
				sb.Append ( ',');
				sb.Append(  toString( b.GradientEnd));
				sb.Append ( ',');
				sb.Append ( b.Scale);
				sb.Append( ';');
			}
		}

		internal string buildString( Style2 style)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Copying the attributes into a SortedList emits keys in sorted order, so equal
			// attribute sets produce identical text.
			System.Collections.SortedList keys = new System.Collections.SortedList( (System.Collections.IDictionary)style.Attributes);
			System.Collections.IDictionaryEnumerator ide = keys.GetEnumerator();

			string rounding = System.String.Empty;
			bool axisKey= style.GetName().StartsWith( "Axis");

			// Do not save following properties for Axis: Border, Opaque, Spacing.
			
			while ( ide.MoveNext())
			{
				string key = this.toString(ide.Key);
				object styleVal = ide.Value;
				// Every key must be the name of a StyleAttributesEnum member, because Enum.Parse
				// throws otherwise.
				StyleAttributesEnum styleAttribute = (StyleAttributesEnum)Enum.Parse(typeof(StyleAttributesEnum), key);
				if( axisKey && ( styleAttribute == StyleAttributesEnum.Border || styleAttribute == StyleAttributesEnum.Opaque || styleAttribute == StyleAttributesEnum.Spacing) )
					continue;
				string strValue;

				if ( styleAttribute == StyleAttributesEnum.Border)
				{
					if ( styleVal is Border2)
					{
						Border2 b = (Border2)styleVal;
						// Corner radii are not part of the border text; they are kept aside and
						// written as a separate Rounding pair after all other pairs, e.g. corners
						// 3, 3, 0, 0 give Rounding=3 3 0 0;.
						if ( b.HasRoundedCorners)
						{
							rounding = String.Format( "{0} {1} {2} {3};", b.TopLeftCorner, b.TopRightCorner, b.BottomRightCorner, b.BottomLeftCorner);
						}
					}
					this.buildBorder( sb, styleVal);
				}
				else
				{
					// A brush is unwrapped to its Color so that the value converts as a color;
					// populateStyle wraps BackColor and ForeColor back into a SolidBrush.
					if ( styleVal.GetType().Equals( typeof( SolidBrush)))
						styleVal = ((SolidBrush)styleVal).Color;
					strValue = this.toString(styleVal);
					sb.Append( key);
					sb.Append('=');
					sb.Append( strValue);
					sb.Append(';');
				}
			}

			// The rounding text already ends with a semicolon from the format above, so none is
			// added here.
			if ( rounding.Length > 0)
			{
				sb.Append( "Rounding=");
				sb.Append( rounding);
			}
			
			return sb.ToString();
		}

		/// <summary>
		/// Expects style,color,width. The color text may itself contain commas, so every part
		/// between the first and the last is joined back together; for example Solid,10,20,30,2
		/// yields color text 10,20,30 and width 2.
		/// </summary>
		internal object createBorder( string str)
		{
			int lastPart;
			string[] parts = str.Split(',');
			BorderStyleEnum style = (BorderStyleEnum)this.fromString( parts[0], typeof(BorderStyleEnum));
			string tmpStr = parts[1];
			if (parts.Length > 3)
			{
				for ( int i = 2; i < parts.Length - 1; i++)
					tmpStr = tmpStr + "," + parts[i];
			}
			Color color = (Color)this.fromString( tmpStr, typeof(Color));
			lastPart = parts.Length - 1;
			int width = (int)this.fromString( parts[lastPart], typeof(int));
			// The cast between the two BorderStyleEnum types goes by numeric value, so its meaning
			// depends on the two enums lining up.
			return BorderFactory.Create( (C1.Util.Styles.Borders.BorderStyleEnum)style, color, width);
		}

		internal void createRounding( Border2 b, string s)
		{
			// separator is a space char.
			string[] parts;
			// Split(null) splits on any whitespace character; text that does not give exactly four
			// values leaves the corners unchanged.
			parts = s.Split(null);

			// there are always 4 values.
			if ( parts.Length == 4)
			{
				// The order is top-left, top-right, bottom-right, bottom-left, the same order
				// buildString writes.
				b.TopLeftCorner = int.Parse(parts[0]);
				b.TopRightCorner = int.Parse(parts[1]);
				b.BottomRightCorner = int.Parse(parts[2]);
				b.BottomLeftCorner = int.Parse(parts[3]);
			}

		}


		/// <summary>
		/// Consumes body one name=value; pair at a time from the front until nothing remains, so
		/// every pair must end with a semicolon; a trailing pair without one, or text with no
		/// equals sign, makes Substring throw.
		/// </summary>
		internal void populateStyle( string body, Style2 style)
		{
			Border2 b = null;
			string rounding = string.Empty;
			
			while ( body.Length > 0 )
			{		
				// find name value pair.

				// find equal char.
				int equalIndex = body.IndexOf('=');
				string pname = body.Substring( 0, equalIndex);

				// find semi-colon.
				int semiColonIndex = body.IndexOf( ';');
				// For body BackColor=Red;Wrap=True; the first pass takes pname BackColor and ptext
				// Red, and leaves Wrap=True; for the next pass.
				string ptext = body.Substring( equalIndex+1, semiColonIndex - equalIndex -1);
					
				// Remove pname and ptext from body.
				body = body.Substring( semiColonIndex+1);

				// convert pname/ptext to pname/pvalue and add it to style.
				if ( pname == "Rounding")
					rounding = ptext;
				else
				{
					// Rounding is held back because it changes the border object rather than being
					// an attribute of its own; every other name must parse as a
					// StyleAttributesEnum.
					StyleAttributesEnum styleKey = (StyleAttributesEnum)this.fromString( pname, typeof(StyleAttributesEnum));
					object pvalue = null;

					switch( styleKey)
					{
						// Colors are stored as SolidBrush, the form that buildString unwraps when
						// saving.
						case StyleAttributesEnum.BackColor:
							pvalue = new SolidBrush( (Color)this.fromString( ptext, typeof(Color)));
							break;
						case StyleAttributesEnum.ForeColor:
							pvalue = new SolidBrush( (Color)this.fromString( ptext, typeof(Color)));
							break;
						case StyleAttributesEnum.Opaque:
							pvalue = this.fromString( ptext, typeof(Boolean));
							break;
						case StyleAttributesEnum.Font:
							pvalue = this.fromString( ptext, typeof(System.Drawing.Font));
							break;
						case StyleAttributesEnum.Trimming:
							pvalue = this.fromString( ptext, typeof(StringTrimming));
							break;
						case StyleAttributesEnum.Wrap:
							pvalue = this.fromString( ptext, typeof(System.Boolean));
							break;
						case StyleAttributesEnum.VerticalText:
							pvalue = this.fromString( ptext, typeof(System.Boolean));
							break;
						case StyleAttributesEnum.Margins:
							pvalue = this.fromString( ptext, typeof(System.Drawing.Printing.Margins));
							break;
						case StyleAttributesEnum.Padding:
							pvalue = this.fromString( ptext, typeof(System.Drawing.Printing.Margins));
							break;
						case StyleAttributesEnum.Border:
							b = (Border2)this.createBorder( ptext);
							pvalue = b;
							break;
						case StyleAttributesEnum.AlignHorz:
							pvalue = this.fromString( ptext, typeof(C1.Util.Styles.AlignHorzEnum));
							break;
						case StyleAttributesEnum.AlignVert:
							pvalue = this.fromString( ptext, typeof(C1.Util.Styles.AlignVertEnum));
							break;
						case StyleAttributesEnum.AlignImage:
							pvalue = this.fromString( ptext, typeof(C1.Util.Styles.AlignImageEnum));
							break;
						case StyleAttributesEnum.Spacing:
							pvalue = this.fromString( ptext, typeof(System.Int32));
							break;
						case StyleAttributesEnum.Rotation:
							pvalue = this.fromString( ptext, typeof(C1.Util.Styles.RotationEnum));
							break;
						case StyleAttributesEnum.BackColor2:
							pvalue = this.fromString( ptext, typeof(Color));
							break;
						case StyleAttributesEnum.GradientStyle:
							pvalue = this.fromString( ptext, typeof( C1.Win.C1Themes.Shared.C1MapGradientStyle));
							break;
						case StyleAttributesEnum.HatchStyle:
							pvalue = this.fromString( ptext, typeof( C1.Util.Styles.HatchStyleEnum));
							break;
					}

					// A StyleAttributesEnum key with no case above leaves pvalue null, so nothing
					// is set for it.
					if ( pvalue != null)
						style.SetAttribute( styleKey, pvalue);
				}
			}

			// after all values assigned, apply rounding if needed.
			if ( b != null)
			{
				// Rounding is applied only when a Border pair was parsed, so a Rounding pair
				// without a border is dropped. Because the border is kept in b, the order of the
				// two pairs in the text does not matter.
				if ( rounding.Length > 0)
					this.createRounding( b, rounding);
			}
		}

        internal string toString(object o)
		{
			// The invariant culture keeps the stored text independent of the machine's regional
			// settings; types without a string converter fall back to ToString.
			TypeConverter tc = TypeDescriptor.GetConverter(o);
			if ( tc != null && tc.CanConvertTo(null, typeof(string)) == true)
			{
				return tc.ConvertToString(null, CultureInfo.InvariantCulture, o) ;
			}
			return o.ToString();
		}

		internal object fromString( string s, Type type)
		{
 			// Returns null when the target type has no converter that accepts strings.
 			TypeConverter tc = TypeDescriptor.GetConverter( type);
			if ( tc != null && tc.CanConvertFrom(null, typeof(string)) == true)
			{
				return tc.ConvertFromString(null, CultureInfo.InvariantCulture , s) ;
			}
			return null;
		}

	}
}
