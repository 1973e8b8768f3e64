/*
 * Design-time support for chart fill styles and the plot area in a property grid. FillStyleEditor
 * paints a small preview swatch of a FillStyle. FillStyleConverter cuts a FillStyle's expandable
 * properties down to those that matter for its current FillType and returns them in a fixed order.
 * PlotAreaTypeConverter hides an Area's Interaction property unless its chart holds series and is
 * exactly a C1Chart. Both converters report that they support properties, so the grid always asks
 * them for the filtered list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Resources;
using Microsoft.CSharp;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	//Fill Style
    internal class FillStyleEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Fills the grid's preview rectangle with the brush the fill style builds for those
        /// bounds. Any exception is swallowed, so a style that cannot build a brush leaves the
        /// swatch blank.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            try
            {
                FillStyle fs = e.Value as FillStyle;
                if (fs != null)
                {
                    Brush b = fs.GetBrush(e.Bounds);
                    if (b != null)
                        e.Graphics.FillRectangle(b, e.Bounds);
                }
            }
            catch { }
        }
    }

	internal class FillStyleConverter : c1ChartTypeConverter
	{
		/// <summary>
		/// Display order for the filtered properties, passed to Sort at the end of GetProperties.
		/// </summary>
		static string[] names = new string[] {"FillType", "Color1",
							 "Color2", "Alpha", "GradientStyle", "HatchStyle", "Image",
							 "OutlineColor", " OutlineThickness"};
		/// <summary>
		/// Space-separated property names allowed for each fill type. A descriptor is kept when
		/// IndexOf finds its name anywhere in the matching string.
		/// </summary>
		static string propNameSolidColor = "FillType Alpha Color1 OutlineColor OutlineThickness";
		static string propNameHatch = "FillType Alpha Color1 Color2 HatchStyle OutlineColor OutlineThickness";
		static string propNameGradient = "FillType Alpha Color1 Color2 GradientStyle OutlineColor OutlineThickness";
		static string propNameTexture = "FillType Image OutlineColor OutlineThickness";

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attrs)
		{
			// Filtering applies only when a grid asks for browsable properties and the value is a
			// FillStyle. In every other case the base converter's list is used.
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
					FillStyle fs = value as FillStyle;
					if (fs != null)
					{
						PropertyDescriptorCollection newCol = new PropertyDescriptorCollection(null);
						foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attrs))
						{
							// The switch has no default, so a fill type outside these four cases
							// keeps nothing. Example: with FillType Texture, Color1 and Color2 are
							// dropped while Image and the outline properties remain.
							switch (fs.FillType)
							{
								case FillTypeEnum.Hatch:
									if (propNameHatch.IndexOf(pd.Name) != -1)
										newCol.Add(pd);
									break;
								case FillTypeEnum.Gradient:
									if (propNameGradient.IndexOf(pd.Name) != -1)
										newCol.Add(pd);
									break;
								case FillTypeEnum.Texture:
									if (propNameTexture.IndexOf(pd.Name) != -1)
										newCol.Add(pd);
									break;
								case FillTypeEnum.SolidColor:
									if (propNameSolidColor.IndexOf(pd.Name) != -1)
										newCol.Add(pd);
									break;
							}
						}
						return newCol.Sort(names);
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

	internal class PlotAreaTypeConverter : c1ChartTypeConverter
	{
		#region override routines
		/// <summary>
		/// Every property name except Interaction passes.
		/// </summary>
		private bool IsProp(string text)
		{
			if (text != null && text.Equals("Interaction"))
				return false;

			return true;

		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attrs)
		{
			if (context != null)
			{
				Area ca = null;
				if (context.Instance is Area)
					ca = (Area)context.Instance;
				if (ca != null)
				{
					// Interaction is hidden when the chart has no series at all, or when the owner
					// is any type other than C1Chart itself, derived types included.
					if (ca.Model.OwnerChart.ChartGroups.CountAllSeries() == 0
						|| !ca.Model.OwnerChart.GetType().Equals(typeof(C1Chart)))
					{

						PropertyDescriptorCollection newCol = new PropertyDescriptorCollection(null);
						foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value, attrs))
						{
							if (IsProp(pd.Name))
								newCol.Add(pd);
						}
						return newCol;
					}
				}
			}
			// Otherwise the unfiltered list comes straight from TypeDescriptor, not from the base
			// converter.
			return TypeDescriptor.GetProperties(value, attrs);

		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		#endregion
	}
}
