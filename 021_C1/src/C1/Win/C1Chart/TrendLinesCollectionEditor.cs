/*
 * Design-time editor for a TrendLinesCollection. New trend lines come from the collection's
 * AddNewTrendLine, and SaveItems runs on the value before the dialog opens so that cancel can call
 * RestoreItems on m_value. When the value is a TrendLinesCollection, painting of a non-web owning
 * chart is suspended for the whole dialog and resumed when it returns.
 */
namespace C1.Win.C1Chart
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Security.Permissions;
    using C1.Win.C1ChartBase;
    
    /// <exclude/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TrendLinesCollectionEditor : c1CollectionEditor
    {
        public TrendLinesCollectionEditor(Type type) : base(type)
        { }

        /// <summary>
        /// The link demand requires the immediate caller to be granted full trust.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override object CreateInstance(Type type)
        {
            if (type.Equals(typeof(TrendLine)) && m_value is TrendLinesCollection)
            {
                return ((TrendLinesCollection)m_value).AddNewTrendLine();
            }
            return base.CreateInstance(type);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            SaveItems(value);
            TrendLinesCollection coll = value as TrendLinesCollection;
            C1Chart c1chart = null;
            if (coll != null)
            {
                // The chart is reached through the collection's ChartOwner; a value that is not a
                // TrendLinesCollection leaves c1chart null and painting unchanged.
                c1chart = coll.ChartOwner.ParentChart;
                if (!c1chart.m_isWeb) c1chart.ChangeSuppressCount++; // Suspend painting;
            }
            object result = base.EditValue(context, provider, value);
            if (c1chart != null && !c1chart.m_isWeb) c1chart.ChangeSuppressCount--; // Resume painting;
            return result;
        }

        protected override void OnEditObjectChanged(object value)
        {
            if (value != null && value is TrendLinesCollection)
            {
                ((TrendLinesCollection)value).NotifyChanges();
            }
        }

        protected override bool CanRemoveInstance(object inst)
        {
            // On runtimes with a major version below 2 the trend line is removed from the
            // collection here; removal is permitted on every runtime.
            if (Environment.Version.Major < 2)
                if (m_value is TrendLinesCollection 
                    && inst is TrendLine)
                    ((TrendLinesCollection)m_value).Remove((TrendLine)inst);
            return true;
        }

        protected override void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            // The base cancel handling is not called here; the undo comes only from RestoreItems.
            RestoreItems(m_value);
        }
    }
}
