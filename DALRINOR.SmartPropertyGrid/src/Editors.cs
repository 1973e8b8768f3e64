using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DALRINOR.SmartPropertyGrid
{
    /// <summary>
    /// A drop-down list editor: subclasses fill ListBoxControl and drop it down in EditValue; picking an
    /// item closes the drop-down unless IgnoredSelectedIndexChanged is set (a preset selection).
    /// </summary>
    public class ListBoxEditor : UITypeEditor
    {
        public ListBoxEditor()
        {
            ListBoxControl = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = false };
            ListBoxControl.SelectedIndexChanged += ListBoxControl_SelectedIndexChanged;
        }

        public ListBox ListBoxControl { get; }

        public IWindowsFormsEditorService Service { get; set; }

        public bool IgnoredSelectedIndexChanged { get; set; }

        private void ListBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IgnoredSelectedIndexChanged)
            {
                Service?.CloseDropDown();
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;
    }

    /// <summary>A drop-down multiline text box for longer text (memos, comments).</summary>
    public class TextBoxEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
            {
                return value;
            }

            using (var box = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Height = 120, Text = value as string ?? string.Empty })
            {
                service.DropDownControl(box);
                return box.Text;
            }
        }
    }
}
