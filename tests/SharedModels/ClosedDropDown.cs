using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Tests.SharedModels
{
	/// <summary>
	/// The drop-down service a lookup editor opens its list in: the user closes the list without picking.
	/// </summary>
	internal class ClosedDropDown : IServiceProvider, IWindowsFormsEditorService
	{
		public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
		public void DropDownControl(Control control) { }
		public void CloseDropDown() { }
		public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
	}
}
