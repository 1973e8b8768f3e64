/*
 * Filters the property list of a ChartGroup so that, of the chart-type attribute properties, only
 * the one matching the group's ChartType is shown. For example, for a Pie group the Pie property
 * is kept, while Bar, Bubble and the others in the list are dropped.
 */
using System;
using System.ComponentModel;
using C1.Win.C1ChartBase;
using C1.Win.C1Chart;

internal class ChartTypeFilterConverter : c1ChartTypeConverter
{
	/// <summary>
	/// Type-specific property names; any property not in this list always passes the filter.
	/// </summary>
	static string[] m_propsToKeep = { "Bar", "Bubble", "HiLoData", "Pie", "Polar", "Radar", "Gantt", "Histogram" };

	private bool Filter(string name)
	{
		foreach(string s in m_propsToKeep)
			if(s.Equals(name))
				return true;
		return false;
	}

	/// <summary>
	/// Candle and HiLoOpenClose both map to HiLoData; any other type gives an empty string, which
	/// hides every listed property.
	/// </summary>
	private string Name(C1.Win.C1Chart.Chart2DTypeEnum t)
	{
		switch(t)
		{
			case Chart2DTypeEnum.Bar: return "Bar";
			case Chart2DTypeEnum.Gantt: return "Gantt";
			case Chart2DTypeEnum.Bubble: return "Bubble";
			case Chart2DTypeEnum.Candle: return "HiLoData";
			case Chart2DTypeEnum.HiLoOpenClose: return "HiLoData";
			case Chart2DTypeEnum.Histogram: return "Histogram";
			case Chart2DTypeEnum.Pie: return "Pie";
			case Chart2DTypeEnum.Polar: return "Polar";
			case Chart2DTypeEnum.Radar: return "Radar";
			default: return string.Empty;
		}
	}

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext ctx, object value, Attribute[] attributesFilter)
	{
		// Filtering applies only with a context and a Browsable(true) attribute in the filter;
		// otherwise the base list is returned.
		if(ctx != null && attributesFilter != null)
		{
			bool doIt = false;
			foreach(Attribute a in attributesFilter)
			{
				if(a is BrowsableAttribute && ((BrowsableAttribute)a).Browsable)
				{
					doIt = true;
					break;
				}
			}

			if(doIt)
			{
				ChartGroup cg = null;
				if(value is ChartGroup)
				{
					cg = (ChartGroup)value;
					string s = Name(cg.ChartType);
					PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
					foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attributesFilter))
					{
						// Is100Percent is shown only for stackable groups.
						if(pd.Name == "Is100Percent")
						{
							if(cg.IsStackable)
								pdc.Add(pd);
						}
						else if(pd.Name.Equals(s) || !Filter(pd.Name))
							pdc.Add(pd);
					}
					return pdc;
				}
			}
		}
		return base.GetProperties(ctx, value, attributesFilter);
	}

	public override bool GetPropertiesSupported(ITypeDescriptorContext context)
	{
		return true;
	}
}
