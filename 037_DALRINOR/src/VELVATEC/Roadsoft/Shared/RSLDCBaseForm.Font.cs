using System.Drawing;

namespace VELVATEC.Roadsoft.Shared
{
    public partial class RSLDCBaseForm
    {
        private float? _DefaultFontSize;
        private int _IncreaseDecreaseDefaultFont;

        /// <summary>
        /// Points added to the size of the form's default font (negative makes it smaller), so a
        /// large form fits the screen; 0 keeps the default.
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
    }
}
