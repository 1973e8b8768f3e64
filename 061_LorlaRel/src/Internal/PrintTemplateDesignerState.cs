/*
 * Groups a DRAROVEL_PrintLayoutSnap value, three bool options, the designer form and a Windows
 * Forms control.
 */
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace Internal
{
    internal struct PrintTemplateDesignerState
    {
        internal DRAROVEL_PrintLayoutSnap Snap;

        internal bool Option1;

        internal bool Option2;

        internal DRAROVEL_ControlPrintTemplateDesignerForm Form;

        internal Control Control;

        internal bool Option3;
    }
}
