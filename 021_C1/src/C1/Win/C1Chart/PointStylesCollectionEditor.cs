/*
 * Design-time editor for a PointStylesCollection. EditValue passes the value to SaveItems and then
 * runs the base dialog, and cancel hands m_value to RestoreItems in place of the base cancel
 * handling. Painting is suspended while the dialog is open only when the context instance is a
 * ChartData belonging to a non-web chart, and the counter is lowered afterwards under the same
 * test.
 */
namespace C1.Win.C1Chart
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using C1.Win.C1ChartBase;
    
    /// <exclude/>
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class PointStylesCollectionEditor : c1CollectionEditor
    {
        public PointStylesCollectionEditor() : base(typeof(PointStylesCollection))
		{}

        protected override bool CanRemoveInstance(object inst)
        {
            // On runtimes with a major version below 2 the style is removed from the collection
            // here; removal is permitted on every runtime.
            if (Environment.Version.Major < 2)
                if (m_value is PointStylesCollection 
                    && inst is PointStyle)
                    ((PointStylesCollection)m_value).Remove((PointStyle)inst);
            return true;
        }

		protected override object CreateInstance(Type type)
		{
            if (m_value != null)
            {
                PointStylesCollection coll = (PointStylesCollection)m_value;
                if (type.Equals(typeof(PointStyle)))
                {
                    // Each new PointStyle is added to the collection as soon as it is created, so
                    // it is already a member while the dialog edits it.
                    PointStyle ps = new PointStyle();
                    coll.Add(ps);
                    return ps;
				}
			}
			return base.CreateInstance (type);
		}

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            C1Chart c1chart = null;
            if (context != null)
            {
                // A null context, or a context instance that is not ChartData, leaves c1chart
                // null, so the dialog opens without suspending painting.
                ChartData cd = context.Instance as ChartData;
                if (cd != null)
                {
                    c1chart = cd.ParentChart;
                    if (!c1chart.m_isWeb) c1chart.ChangeSuppressCount++; // Suspend painting;
                }
            }
            SaveItems(value);
            object result = base.EditValue(context, provider, value);
            if (c1chart != null && !c1chart.m_isWeb) c1chart.ChangeSuppressCount--; // Resume painting;
            return result;
        }

        protected override void OnEditObjectChanged(object value)
        {
            if (value != null && value is PointStylesCollection)
            {
                ((PointStylesCollection)value).NotifyChanges();
            }
        }

        protected override void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            // The base cancel handling is not called here; the undo comes only from RestoreItems.
            RestoreItems(m_value);
        }
    }
}
