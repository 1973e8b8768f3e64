/*
 * Collection editor for ValueLabelsCollection that snapshots the items before editing so Cancel
 * can restore them with RestoreItems. For an axis whose labels come from Gantt X values it returns
 * the value without opening the dialog. For axis-owned collections on non-web charts,
 * ChangeSuppressCount is raised while the dialog is open. Each destroyed item has its
 * NotifyChanges method invoked by reflection after the base removal.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1Chart;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using C1.Win.C1ChartBase;


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the ValueLabelsCollection class.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class ValueLabelsCollectionEditor : c1CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of a a ValueLabelsCollectionEditor.
		/// </summary>
		/// <param name="type"></param>
		public ValueLabelsCollectionEditor(Type type) : base(type) {}

		protected override void DestroyInstance(object inst)
		{
			base.DestroyInstance(inst);
			System.Type t = inst.GetType();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
			// The lookup covers both public and non-public instance methods, so NotifyChanges is
			// found whatever its visibility on the item's runtime type.
			MethodInfo mi = t.GetMethod("NotifyChanges", flags);
			mi.Invoke(inst, null);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
			object value)
		{
			if (value is ValueLabelsCollection)
			{
				ValueLabelsCollection parent_col = (ValueLabelsCollection)value;
				if (parent_col.owner is ChartAxis)
				{
					ChartAxis axis = (ChartAxis)parent_col.owner;
					// Example: an axis with AnnotationMethod Values, whose chart's first group is
					// Gantt with AxisLabelsSource XValues, returns the value unchanged with no
					// snapshot and no dialog.
					if (axis.AnnotationMethod == AnnotationMethodEnum.Values && axis.ParentChart.ChartGroups[0].ChartType == Chart2DTypeEnum.Gantt &&
						axis.ParentChart.ChartGroups[0].Gantt.AxisLabelsSource == AxisLabelsSourceEnum.XValues)
					{
						return value;
					}
					else
					{
						this.SaveItems(value);
						object rv = null;
						baseChart chart = axis.ParentChart;
						// The increment and decrement bracket the dialog and use the same m_isWeb
						// test, so the count ends where it started; web charts skip both.
						if (!chart.m_isWeb)
							++chart.ChangeSuppressCount;
						rv=base.EditValue(context, provider, value);
						if(!chart.m_isWeb)
							--chart.ChangeSuppressCount;
						return rv;
					}
				}
			}
			// Collections not owned by a ChartAxis still get the snapshot but no change
			// suppression.
			this.SaveItems(value);
			return base.EditValue(context, provider, value);
		}

		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			RestoreItems(this.m_value);
		}
	}
}
