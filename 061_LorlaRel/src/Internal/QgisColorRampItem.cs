/*
 * Holds a numeric value, a label and a colour read from attributes of one XML node, with the
 * colour parsed from "#RRGGBB" text.
 */
using System;

namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisColorRampItem
	{

		private double value;
		private string label;
		private LorlaRel.RENNORIX.DRAROVEL_Color color;

		public QgisColorRampItem()
		{
			mbd.rbKt();
		}
		
		public double Value
		{
			get
			{
				return value;
			}
		}

		public string Label
		{
			get
			{
				return label;
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				return color;
			}
		}

		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
			value = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["value"]));
			label = LorlaRel.RTL.__Global.VarToString(node["label"]);
			string s = LorlaRel.RTL.__Global.VarToString(node["color"]);
			// Only text starting with '#' sets the colour; otherwise color keeps its earlier
			// value. For "#FF8000" the pairs FF, 80 and 00 are read as hex through a '$' prefix,
			// giving red 255, green 128 and blue 0. A pair that fails to parse becomes 0.
			if (LorlaRel.RTL.__Global.Pos(new string('#',1),s) == 0)
				{
				string redText = LorlaRel.RTL.__Global.Copy(s,1,2);
				string greenText = LorlaRel.RTL.__Global.Copy(s,3,2);
				string blueText = LorlaRel.RTL.__Global.Copy(s,5,2);
				byte red;
				try
					{
					red = (byte)LorlaRel.RTL.__Global.StrToInt("$" + redText);
					}
				catch (System.Exception)
					{
					red = (byte)0;
					}
				byte green;
				try
					{
					green = (byte)LorlaRel.RTL.__Global.StrToInt("$" + greenText);
					}
				catch (System.Exception)
					{
					green = (byte)0;
					}
				byte blue;
				try
					{
					blue = (byte)LorlaRel.RTL.__Global.StrToInt("$" + blueText);
					}
				catch (System.Exception)
					{
					blue = (byte)0;
					}
				color = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red,green,blue);
				}
		}
	}
}
