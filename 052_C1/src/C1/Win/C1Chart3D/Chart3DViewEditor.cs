using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1Chart3D;
using System.ComponentModel.Design;
using System.Resources;
using System.Drawing.Design;

namespace C1.Win.C1Chart3D  {
	/// <summary>
	/// <c>C1Chart3DView</c> type editor.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public class Chart3DViewEditor : UITypeEditor {
        /// <summary>
        /// Modal editor for a Chart3DView property. It opens the chart wizard at page 2 instead of
        /// a custom dropdown.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        /// <summary>
        /// A <see cref="UITypeEditor"/>-specific version of the <see cref="UITypeEditor.EditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)"/> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                // Without the editor service, nothing is shown and the value comes back unchanged.
                this.edSvc = (IWindowsFormsEditorService)
                    provider.GetService(typeof(IWindowsFormsEditorService));
                if (this.edSvc != null)
                {
                    Chart3DView view = null;
                    if (value is Chart3DView)
                    {
                        view = (Chart3DView)value;
                    }
                    // The view must be attached to an area that has a chart control; otherwise the
                    // edit does nothing.
                    if (view != null && view.area != null && view.area.Chart != null)
                    {
                        // Repaint is saved before the wizard and set back afterwards, so whatever
                        // the wizard does to it does not last.
                        bool repaint = view.area.Chart.Repaint;
                        this.edSvc.ShowDialog(Chart3DDesigner.CreateWizard(view.area.Chart, 2));
                        // Collapses the expanded grid item so it shows the edited view again.
                        C1.Win.C1Chart3DBase.c1PreorderedReadOnlyCollectionEditor.CollapseItem(context);
                        view.area.Chart.Repaint = repaint;
                    }
                }
            }
            // The same instance always comes back, because the wizard edits the view in place.
            return value;
        }
        /// <summary>
        /// Always returns <see cref="UITypeEditorEditStyle.Modal"/> for the Chart3DWizard property.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when there is an instance to edit; otherwise the base style applies.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }
    }
}
