using System.Windows.Forms;

namespace Internal
{
  /// <summary>
  /// Base window of the PVL forms (FormWindow, ModalFormWindow, ModalWizardForm), written from
  /// their uses: the owner control (HmNb), the PVL form wrapper that owns the window (zmNR),
  /// the screen PPI (CmNu) and its scale against 96 PPI (smN4), the redraw lock depth (XmNP)
  /// and whether the window has been fully set up (smNv).
  /// </summary>
  internal class PvlFormWindow : Form
  {
    internal Control HmNb ;
    internal object zmNR ;
    internal int CmNu ;
    internal float smN4 ;
    internal int XmNP ;
    internal bool smNv ;
  }
}
