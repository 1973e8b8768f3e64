using System;
using System.Windows.Forms;

// The designer's floatie controller, apart from the other internal interfaces: it names the
// design-time floatie forms.
internal interface IFloatieController
{
    bool FloatieFormShown { get; set; }
    bool DropDownVisible { get; set; }
    bool InplaceFormVisible { get; set; }
    InplaceEditorForm InplaceForm { get; }
    void UpdateFloatieDeactivated();
    void HideMainFloatie();
    void ShowError(Exception exception);
    void ShowFloatieForm(C1.Util.Design.Floaties.FloatieBase floatie, ToolStripItem item, FloatieForm form);
    void CloseFloatieForm();
    void BeforeShowFloatieForm();
    void AfterHideFloatieForm();
}
