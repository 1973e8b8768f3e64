/*
 * Design-time editor for an AxesCollection that protects the owning chart's images across a
 * cancelled edit. EditValue stores the chart in m_chart and its images in _images before the base
 * dialog opens, and OnCancelButtonClick puts those images back.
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
    public class AxesCollectionEditor : c1PreorderedReadOnlyCollectionEditor
    {
        private Image[] _images;

        public AxesCollectionEditor(Type type) : base(type)
        { }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (value is AxesCollection)
            {
                AxesCollection coll = (AxesCollection)value;
                // Other kinds of value leave m_chart and _images as they were, so a later cancel
                // can only restore what an earlier axes edit recorded.
                m_chart = coll.OwnerModel.OwnerChart;
                _images = ChartHelpers.GetChartImages((C1Chart)m_chart);
            }
            return base.EditValue(context, provider, value);
        }

        protected override void OnCancelButtonClick(object sender, EventArgs e)
        {
            base.OnCancelButtonClick(sender, e);
            // The base cancel runs first, and the images are restored only when both a chart and
            // an image array were recorded.
            if (_images != null && m_chart != null)
                ChartHelpers.SetChartImages((C1Chart)m_chart, _images);
        }
    }
}
