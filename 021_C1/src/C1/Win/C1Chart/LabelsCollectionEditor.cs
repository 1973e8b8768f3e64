/*
 * Design-time editor for a LabelsCollection that keeps the collection in step with the dialog
 * while it is open. New labels come from the collection's AddNewLabel, and destroyed labels are
 * also removed from it. EditValue snapshots the chart's images in _images, and cancel puts them
 * back after the base cancel handling.
 */
namespace C1.Win.C1Chart
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using C1.Win.C1ChartBase;
    
    /// <exclude/>
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class LabelsCollectionEditor : c1CollectionEditor
    {
        private Image[] _images;

        public LabelsCollectionEditor(Type type) : base(type)
        {
            m_removeOldItems = true;
        }

        protected override void DestroyInstance(object inst)
        {
            base.DestroyInstance(inst);
            Label lbl = (Label)inst;
            // The base destroy runs first, and the label is then also taken out of the
            // LabelsCollection being edited, if m_value is one.
            if (lbl != null && m_value != null)
            {
                LabelsCollection styles = m_value as LabelsCollection;
                if (styles != null)
                {
                    styles.Remove(lbl);
                }
            }
        }

        protected override object CreateInstance(Type type)
        {
            if (type.Equals(typeof(Label)) && m_value != null)
            {
                LabelsCollection c = m_value as LabelsCollection;
                if (c != null)
                    return c.AddNewLabel();
            }
            return base.CreateInstance(type);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (value is LabelsCollection)
            {
                LabelsCollection coll = (LabelsCollection)value;
                // keepLabelsOnClear stays true from the start of the edit until the first change
                // notification from the dialog, which sets it back to false before notifying the
                // collection.
                coll.keepLabelsOnClear = true;
                m_chart = coll.OwnerChart;
                _images = ChartHelpers.GetChartImages((C1Chart)m_chart);
            }
            return base.EditValue(context, provider, value);
        }

        protected override void OnEditObjectChanged(object value)
        {
            if (value != null && value is LabelsCollection)
            {
                LabelsCollection coll = (LabelsCollection)value;
                coll.keepLabelsOnClear = false;
                coll.NotifyChanges();
            }
        }

        protected override void OnCancelButtonClick(object sender, EventArgs e)
        {
            base.OnCancelButtonClick(sender, e);
            // Images are restored only when an earlier LabelsCollection edit recorded both the
            // chart and the image array.
            if (_images != null && m_chart != null)
                ChartHelpers.SetChartImages((C1Chart)m_chart, _images);
        }
    }
}
