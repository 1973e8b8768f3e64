/*
 * Bridges one Style2 and a flat text form for XML attributes. When saving, it wraps a live style,
 * and Name, ParentName and StyleData are read from it; StyleData comes from SerializeStyles as
 * 'Key=value;' pairs. When loading, the three strings are set on an empty instance, and
 * ApplyStyles parses StyleData back into attribute values on a target Style2, with ParseBorder and
 * ParseRounding rebuilding the border. Every value passes through a TypeConverter using the
 * invariant culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Xml.Serialization;
using C1.Util.Styles;

// --------------------------------
// Chart3DStyle

internal class Chart3DStyleV4
{
	/// <summary>
	/// Set only by the two-argument constructor. When it is present, the getters below ignore the
	/// stored strings.
	/// </summary>
	Style2 _style;
	string _name = string.Empty;
	string _data = string.Empty;
	string _parentName = string.Empty;

	public Chart3DStyleV4()
	{

	}

	public Chart3DStyleV4(string name, Style2 style)
	{
		this._name = name;
		this._style = style;
	}

	[XmlAttribute()]
	public string Name
	{
		get 
		{
			// A wrapped style's own name takes precedence over the stored one.
			if(_style != null)
			{
				return this._style.GetName();
			}

			return this._name; 
		}
		set 
		{ 
			this._name = value; 
		}
	}

	[XmlAttribute()]
	public string ParentName
	{
		get 
		{
			if(_style != null)
			{
				// Falls back to the stored name when the style has no parent; for a wrapped root
				// style that is the empty initial value.
				Style2 parent = this._style.GetParent();

				if(parent != null)
				{
					return parent.GetName();
				}
			}

			return this._parentName; 
		}
		set 
		{ 
			this._parentName = value; 
		}
	}

	[XmlAttribute()]
	[DefaultValue("")]
	public string StyleData
	{
		get 
		{
			if(_style!=null)
			{
				return SerializeStyles(this._style);
			}

			return this._data; 
		}
		set { _data = value; }
	}

	/// <summary>
	/// Produces 'Style,Color,Width'. A null border gives an empty string, which SerializeStyles
	/// treats as no entry.
	/// </summary>
	internal string FormatBorder(object border)
	{
		Border2 border3d = ((Border2)border);
		StringBuilder st = new StringBuilder();

		if(border3d != null)
		{
			st.Append(this.ConvertToString(border3d.Style));	
			st.Append(',');

			st.Append(this.ConvertToString(border3d.Color));
			st.Append(',');
			st.Append(border3d.Width);
		}

		return st.ToString();
	}

	// Convert the style of a group to string
	internal string SerializeStyles(Style2 style)
	{
		string data = "";
 
		string roundingString = String.Empty;

		// Copying into a SortedList orders the pairs by key, so the same attributes always
		// serialize in the same order.
		System.Collections.IDictionaryEnumerator enu = new System.Collections.SortedList(style.Attributes).GetEnumerator();
		while(enu.MoveNext())
		{
			string key = ConvertToString(enu.Key); 
			object val = enu.Value;

			// Border
			if((StyleAttributesEnum)Enum.Parse(typeof(StyleAttributesEnum), key) == StyleAttributesEnum.Border)
			{
				// Radii are not part of the border text, so they are kept aside and appended as
				// one Rounding entry after all the attributes.
				if(val is Border2 && ((Border2)val).HasRadius)
				{
					roundingString = string.Format("{0} {1} {2} {3}", ((Border2)val).TopLeftRadius,((Border2)val).TopRightRadius, ((Border2)val).BottomRightRadius, ((Border2)val).BottomLeftRadius);
				}
				val = this.FormatBorder(val);

				if(((string)val).Length == 0)
				{
					continue;
				}
			}
			else if(val.GetType().Equals(typeof(SolidBrush)))
			{
				// A brush is written as its color. ApplyStyles wraps BackColor and ForeColor in a
				// new SolidBrush when loading.
				val = ((SolidBrush)val).Color;
			}

			string strVal = ConvertToString(val); 
			data += key + "=" + strVal + ";";
		}

		if(roundingString.Length>0)
		{
			data += "Rounding=" + roundingString + ";";
		}

		return data;
	}

	// Convert string to a border object
	internal object ParseBorder(string str)
	{
		// convert data to structure
		string[] strValues = str.Split(',');

		// Expects 'Style,Color,Width'. The color text may itself contain commas, so everything
		// between the first and last parts is joined back together: 'S,1,2,3,4' gives the color
		// '1,2,3' and the width 4. With exactly three parts, the color is the middle one.
		C1.Win.C1Chart3D.BorderStyleEnum bs = (C1.Win.C1Chart3D.BorderStyleEnum)ConvertFromString(strValues[0], typeof(C1.Win.C1Chart3D.BorderStyleEnum)); 
		string strColor = strValues[1];
		
		if(strValues.Length > 3)
		{
			for(int i=2; i<strValues.Length-1; i++)
				strColor = strColor + "," + strValues[i];
		}

		Color col = (Color)this.ConvertFromString(strColor, typeof(Color)); 
		int px = (int)this.ConvertFromString(strValues[strValues.Length-1], typeof(int));
		return BorderFactory.Create((C1.Util.Styles.Borders.BorderStyleEnum)bs, col, px);	
	}


	internal void ParseRounding(Border2 border, string str)
	{
		// Split(null) splits on whitespace. Anything other than exactly four radii leaves the
		// border unchanged.
		string[] strValues = str.Split(null);

		if(strValues.Length == 4)
		{
			border.TopLeftRadius = int.Parse(strValues[0]);
			border.TopRightRadius = int.Parse(strValues[1]);
			border.BottomRightRadius = int.Parse(strValues[2]);
			border.BottomLeftRadius = int.Parse(strValues[3]);
		}
	}

	// Convert string to the style of a group
	internal void ApplyStyles(Style2 c3DStyle)
	{
		string data = StyleData;
		Border2 border = null;
		string rounding = string.Empty;

		// Each pass consumes one 'key=value;' pair. The key runs up to the first '=' and the value
		// up to the first ';'. For 'AlignVert=Center;Wrap=True;', the first pass takes AlignVert
		// and Center and leaves 'Wrap=True;'.
		while(data.Length>0)
		{
			int pos = data.IndexOf('=');
			string key = data.Substring(0, pos);

			int nextPos = data.IndexOf(';');
			string value = data.Substring(pos+1,nextPos-pos-1);
			data = data.Substring(nextPos+1);

			// Rounding is not a style attribute, so it is held until the border is known.
			if(key == "Rounding")
			{
				rounding = value;
				continue;
			}

			StyleAttributesEnum attribute = (StyleAttributesEnum)ConvertFromString(key, typeof(StyleAttributesEnum));

			// Attributes not listed below, and values whose type has no string converter, leave
			// this null and are not set.
			object strValue = null;
			switch(attribute)
			{
				case StyleAttributesEnum.BackColor: strValue = new SolidBrush((Color)ConvertFromString(value, typeof(Color))); break;
				case StyleAttributesEnum.ForeColor: strValue = new SolidBrush((Color)ConvertFromString(value, typeof(Color))); break;
				case StyleAttributesEnum.Opaque: strValue = ConvertFromString(value, typeof(bool)); break;
				case StyleAttributesEnum.Font: strValue = ConvertFromString(value, typeof(Font)); break;
				case StyleAttributesEnum.Trimming: strValue = ConvertFromString(value, typeof(StringTrimming)); break;
				case StyleAttributesEnum.Wrap: strValue = ConvertFromString(value, typeof(bool)); break;
				case StyleAttributesEnum.VerticalText: strValue = ConvertFromString(value, typeof(bool)); break;
				case StyleAttributesEnum.Margins: strValue = ConvertFromString(value, typeof(System.Drawing.Printing.Margins)); break;
				case StyleAttributesEnum.Padding: strValue = ConvertFromString(value, typeof(System.Drawing.Printing.Margins)); break;
				case StyleAttributesEnum.Border: border = (Border2)this.ParseBorder(value); strValue = border; break;
				case StyleAttributesEnum.AlignHorz: strValue = ConvertFromString(value, typeof(AlignHorzEnum)); break;
				case StyleAttributesEnum.AlignVert: strValue = ConvertFromString(value, typeof(AlignVertEnum)); break;
				case StyleAttributesEnum.AlignImage: strValue = ConvertFromString(value, typeof(AlignImageEnum)); break;
				case StyleAttributesEnum.Spacing: strValue = ConvertFromString(value, typeof(int)); break;
				case StyleAttributesEnum.BackColor2: strValue = ConvertFromString(value, typeof(System.Drawing.Color)); break;
				case StyleAttributesEnum.GradientStyle: strValue = ConvertFromString(value, typeof(GradientStyleEnum)); break;
				case StyleAttributesEnum.HatchStyle: strValue = ConvertFromString(value, typeof(HatchStyleEnum)); break;
				case StyleAttributesEnum.Rotation: strValue = ConvertFromString(value, typeof(RotationEnum)); break;
			} 

			if (strValue != null )
			{
				c3DStyle.SetAttribute(attribute, strValue);
			}
		}

		// Applied after the loop because SerializeStyles writes Rounding after every attribute,
		// including Border.
		if(border != null && rounding.Length>0)
		{
			this.ParseRounding(border, rounding);
		}
	}

	// Convert an object to a string
	internal string ConvertToString(object o)
	{
		// Falls back to ToString when no converter can produce a string.
		System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(o);

		if((converter != null) && converter.CanConvertTo(null, typeof(string))) 
		{
			return converter.ConvertToString(null, CultureInfo.InvariantCulture, o);
		}

		return o.ToString();
	}

	// Convert string to an object
	internal object ConvertFromString(string str, Type valType)
	{
		System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(valType);

		if((converter != null) && converter.CanConvertFrom(null, typeof(string))) 
		{
			return converter.ConvertFromString(null, CultureInfo.InvariantCulture, str);
		}

		return null;
	}
}
