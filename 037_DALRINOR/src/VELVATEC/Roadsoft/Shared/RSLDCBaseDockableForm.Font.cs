using System.Drawing;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared
{
    public partial class RSLDCBaseDockableForm
    {
        private float? _DefaultFontSize;
        private int _IncreaseDecreaseDefaultFont;

        /// <summary>
        /// Points added to the size of the window's default font (negative makes it smaller), as
        /// <see cref="RSLDCBaseForm.IncreaseDecreaseDefaultFont"/> does for the dialogs; 0 keeps the default.
        /// </summary>
        public int IncreaseDecreaseDefaultFont
        {
            get { return _IncreaseDecreaseDefaultFont; }
            set
            {
                if (_DefaultFontSize == null)
                {
                    _DefaultFontSize = Font.Size;
                }
                _IncreaseDecreaseDefaultFont = value;
                Font = new Font(Font.FontFamily, _DefaultFontSize.Value + value, Font.Style);
            }
        }

        /// <summary>
        /// Stops listening for the minimizing of the form's owner. Nothing in the program starts listening for
        /// it, so there is nothing to stop.
        /// </summary>
        protected static void StopListeningForMinimize(Form form)
        {
        }
    }
}
