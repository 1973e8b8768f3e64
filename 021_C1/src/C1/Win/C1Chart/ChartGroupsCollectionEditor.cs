using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using C1.Win.C1Chart;
using System.Reflection;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the ChartGroupsCollection class.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ChartGroupsCollectionEditor : C1.Win.C1ChartBase.c1ReadOnlyCollectionEditor
	{
		private	Image[] saved_images;
		
		/// <summary>
    /// Initializes a new instance of a a ChartGroupsCollectionEditor.
    /// </summary>
    /// <param name="type"></param>
    public ChartGroupsCollectionEditor(Type type)
      : base(type)
    {
    }
    /// <summary>
    /// Tells the design host that the collection changed, if a context is available.
    /// </summary>
    private void OnContextNotifyChanged()
    {
      if (Context != null)
        Context.OnComponentChanged();
    }

    /// <summary>
    /// Handle Up Button Click event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnUpButtonClick(object sender, System.EventArgs e)
    {
      ChartGroup cg = (ChartGroup)GetCurrentObject();
      if (cg != null)
      {
        int index = cg.DrawingOrder;
        // DrawingOrder is lowered only while it is above 0, so 0 is the lowest order.
        if (index > 0)
          cg.DrawingOrder = index - 1;
      }
      OnContextNotifyChanged();
    }

    /// <summary>
    /// Handle Down Button Click event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnDownButtonClick(object sender, System.EventArgs e)
    {
      ChartGroup cg = (ChartGroup)GetCurrentObject();
      if (cg != null)
      {
        int index = cg.DrawingOrder;
        // Raised only from 0 to 1, so only the orders 0 and 1 are reachable with these buttons.
        if (index < 1)
          cg.DrawingOrder = index + 1;
      }
      OnContextNotifyChanged();
    }

		/// <summary>
      /// Edits the value of the specified object using the specified service provider and context.
      /// </summary>
      /// <param name="context">A System.ComponentModel.ITypeDescriptorContext that can be used to gain additional context information.</param>
      /// <param name="provider">A System.IServiceProvider that this editor can use to obtain services.</param>
      /// <param name="value">The object to edit.</param>
      /// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      object rv;
      if (value is ChartGroupsCollection)
      {
        ChartGroupsCollection col = (ChartGroupsCollection)value;
        this.m_chart = col.owner.ParentChart;
        // Chart images are saved so that cancel can restore them.
        saved_images = ChartHelpers.GetChartImages((C1Chart)this.m_chart);
      }
      rv = base.EditValue(context, provider, value);

      try
      {
				// Afterwards the property grid view is refreshed through its non-public Parent
				// property, if the context has one. Any failure is swallowed because the refresh
				// is only cosmetic.
				PropertyInfo parent_property = context.GetType().GetProperty("Parent");
        if (parent_property != null)
        {
          object propertyGridView = parent_property.GetValue(context, null);
          MethodInfo method = propertyGridView.GetType().GetMethod("Refresh");
          if (method != null)
            method.Invoke(propertyGridView, null);
        }
      }
      catch { }
      return rv;
    }

		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			base.OnCancelButtonClick (sender, e);
			if (saved_images != null && this.m_chart != null)
			{
				ChartHelpers.SetChartImages((C1Chart)this.m_chart, saved_images);
			}
		}


  }

}
