/*
 * Design-time helpers for chart groups. ChartGroupTypeConverter narrows a ChartGroup's properties
 * in the grid. Of the per-chart-type settings properties it keeps only the one for the group's
 * current ChartType, and it shows Is100Percent only for stacked groups.
 * ChartGroupsCollectionForSerialization holds the groups of a ChartGroupsCollection in a plain
 * CollectionBase with a read-only typed indexer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Security.Cryptography;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Resources;
using Microsoft.CSharp;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using C1.Win.C1ChartBase;
using C1.Util.Licensing;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A converter class to provide selective property that is valid for a specific chart type
	/// </summary>
	internal class ChartGroupTypeConverter : c1ChartTypeConverter
	{
		/// <summary>
		/// Names of the properties tied to one chart type. A property not in this list is never
		/// hidden by the chart-type check.
		/// </summary>
		static string[] names = new string[] { "Bar", "Bubble", "HiLoData", "Pie",
								"Polar", "Radar", "Gantt", "Histogram" };

		#region implementation

		private bool IsChartTypeProperty(string name)
		{
			foreach (string chartType in names)
				if (chartType.Equals(name))
					return true;

			return false;
		}

		/// <summary>
		/// Maps a chart type to the property that holds its settings. Candle and HiLoOpenClose
		/// share HiLoData. Any other type yields an empty string, which matches no property, so
		/// every chart-type property is then hidden.
		/// </summary>
		private string GetTypeIdString(Chart2DTypeEnum chartType)
		{
			switch (chartType)
			{
				case Chart2DTypeEnum.Bar:
					return "Bar";
				case Chart2DTypeEnum.Gantt:
					return "Gantt";
				case Chart2DTypeEnum.Bubble:
					return "Bubble";
				case Chart2DTypeEnum.Candle:
					return "HiLoData";
				case Chart2DTypeEnum.HiLoOpenClose:
					return "HiLoData";
				case Chart2DTypeEnum.Histogram:
					return "Histogram";
				case Chart2DTypeEnum.Pie:
					return "Pie";
				case Chart2DTypeEnum.Polar:
					return "Polar";
				case Chart2DTypeEnum.Radar:
					return "Radar";
				default:
					return string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// validate design-time context and filter properties. 
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attrs)
		{
			// As with the fill style converter, filtering happens only for a browsable request on
			// a ChartGroup. Otherwise the base converter answers.
			if (context != null && attrs != null)
			{
				// only show what grids want to show
				bool browseable = false;
				foreach (Attribute a in attrs)
					if (a is BrowsableAttribute && ((BrowsableAttribute)a).Browsable)
					{
						browseable = true;
						break;
					}

				if (browseable)
				{
					ChartGroup cg = null;
					if (value is ChartGroup)
						cg = (ChartGroup)value;
					if (cg != null)
					{
						string typeStr = GetTypeIdString(cg.ChartType);
						PropertyDescriptorCollection newCol = new PropertyDescriptorCollection(null);
						foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attrs))
						{
							// Example: a stacked Bar group keeps Bar, Is100Percent and every
							// general property, and drops Pie, Polar and the rest of the names
							// list.
							if (pd.Name == "Is100Percent")
							{
								if (cg.Stacked)
									newCol.Add(pd);
							}
							else
							{
								if (pd.Name.Equals(typeStr) || !IsChartTypeProperty(pd.Name))
								{
									newCol.Add(pd);
								}
							}
						}
						return newCol;
					}
				}
			}	
			return base.GetProperties(context, value, attrs);
		}

		/// <summary>
		/// return true to validate design-time context and filter properties. 
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}

	/// <summary>
	/// A serializable form for select ChartGroupsCollection object
	/// </summary>
	internal class ChartGroupsCollectionForSerialization : CollectionBase
	{
		#region ctor
		internal ChartGroupsCollectionForSerialization()
		{
		}

		/// <summary>
		/// construct a new instance of selected child controls. 
		/// </summary>
		/// <param name="childs"></param>
		internal ChartGroupsCollectionForSerialization(ChartGroupsCollection childs)
		{
			// Holds the same group references as the source collection; nothing is copied.
			foreach (ChartGroup gr in childs)
				InnerList.Add(gr);
		}
		#endregion

		public ChartGroup this[int index]
		{
			get { return (ChartGroup)InnerList[index]; }
		}
	}
}
