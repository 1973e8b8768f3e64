/*
 * Design-time editors and converters for the chart. The gradient and hatch editors add nothing to
 * their global base classes. SeriesIndexConverter offers a fixed drop-down of series indexes,
 * whose length comes from a non-public companion count property on the edited object.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using C1.Win.C1ChartBase;


namespace C1.Win.C1Chart
{
	internal class GradientStyleEditor : global::GradientStyleEditorBase
	{
	}

	internal class HatchStyleEditor : global::HatchStyleEditor
	{
	}

	/// <summary>
	/// Provides the list of valid values for a series index property.
	/// </summary>
	internal class SeriesIndexConverter : System.ComponentModel.Int32Converter
	{
		#region implementation
		private int GetChartDataSeriesCount(ITypeDescriptorContext ctx)
		{
			if (ctx.Instance != null)
			{
				// The count is read by reflection from a non-public instance property named after
				// the edited property plus Count. A missing property gives zero.
				string prop = ctx.PropertyDescriptor.Name + "Count";

				System.Reflection.PropertyInfo pi = ctx.Instance.GetType().
					GetProperty(prop, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				if (pi != null)
					return (int)pi.GetValue(ctx.Instance, null);
			}

			return 0;
		}
		#endregion

		#region overrides
		public override bool GetStandardValuesSupported(ITypeDescriptorContext ctx)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext ctx)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext ctx)
		{
			int count = GetChartDataSeriesCount(ctx);
			if (count > 0)
			{
				// Example: a count of 3 yields the list -1, 0, 1, 2. A count of zero offers no
				// list.
				int[] values = new int[count + 1];	//0 for autopick

				for (int i = 0; i < values.Length; i++)
					values[i] = i - 1;
				return new StandardValuesCollection(values);
			}

			return null;
		}
		#endregion
	}
}
