using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Design
{
    /// <summary>
    /// Edits an input mask string in a small modal dialog (the designer's InputMask property).
    /// </summary>
    internal class C1InputMaskUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a provider or an editor service, the dialog is shown on its own by
            // form.ShowDialog.
            IWindowsFormsEditorService edSvc = provider == null ? null :
                (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            using (Form form = new Form())
            using (TextBox box = new TextBox())
            using (Button ok = new Button())
            {
                form.Text = "Input Mask";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ClientSize = new System.Drawing.Size(260, 60);
                box.SetBounds(8, 8, 244, 20);
                // A value that is not a string shows an empty box.
                box.Text = value as string;
                ok.SetBounds(177, 32, 75, 23);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                // Pressing Enter in the box closes the dialog with OK.
                form.AcceptButton = ok;
                form.Controls.Add(box);
                form.Controls.Add(ok);
                DialogResult result = edSvc != null ? edSvc.ShowDialog(form) : form.ShowDialog();
                // Closing the dialog any other way returns the value passed in, so the designer
                // records no change.
                return result == DialogResult.OK ? box.Text : value;
            }
        }
    }
}
