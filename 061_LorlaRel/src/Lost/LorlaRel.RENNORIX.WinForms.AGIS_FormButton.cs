using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Image button of the legend form's lists (add, delete, clear, move, open, save): a WinForms
    /// button showing an image of the form's image list.
    /// </summary>
    public class AGIS_FormButton : Button
    {
    }
}
