/*
 * Design-time editor for the scale menu items of an AxisScrollBar. EditValue passes the value to
 * SaveItems before the base dialog opens, and cancel hands m_value to RestoreItems without calling
 * the base cancel handling.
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
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ScaleMenuItemCollectionEditor : c1CollectionEditor
    {
        public ScaleMenuItemCollectionEditor() : base(typeof(AxisScrollBar.ScaleMenuItemCollection))
        {}
  
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            SaveItems(value);
            return base.EditValue(context, provider, value);
        }

        protected override void OnCancelButtonClick(object sender, EventArgs e)
        {
            RestoreItems(m_value);
        }
    }
}
