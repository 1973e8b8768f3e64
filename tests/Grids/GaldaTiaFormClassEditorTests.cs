using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.GaldaTia;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaFormClassEditorTests
    {
        private class NoNoneEditor : DropDownFormClassNameEditor
        {
            protected override string BaseFormClassName => "Forms.BaseForm";
            protected override bool IncludeNoneInList => false;
            protected override bool IncludeBaseFormClassInList => true;
        }

        // The user picks the first entry of the list.
        private class FirstPicked : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public void DropDownControl(Control control) { ((ListBox)control).SelectedIndex = 0; }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
            public IContainer Container => null;
            public object Instance => this;
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        [Fact]
        public void WithoutANoneEntryTheFirstClassPickedIsStored()
        {
            var user = new FirstPicked();
            Assert.Equal("Forms.BaseForm", new NoNoneEditor().EditValue(user, user, "old"));
        }
    }
}
