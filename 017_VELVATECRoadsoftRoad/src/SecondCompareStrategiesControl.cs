/*
 * Shows one strategy as a name button and an icon button. A click on either button toggles a
 * selected flag and swaps the icon between the accept and cancel images. Select and Unselect set
 * the state from code and do nothing when it already matches. Setting Disabled blocks every
 * change. No events are raised, so owners read Selected. Initialize sets the starting cancel icon.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road
{
    public partial class SecondCompareStrategiesControl : UserControl
    {
        public Strategy Strategy { get; set; }
        private Image _AcceptImage;
        private Image _CancelImage;
        private bool _Selected;
        public bool Selected { get { return _Selected; } }
        public bool Disabled { get; set; }
        public SecondCompareStrategiesControl(Strategy strat, Image acceptImage, Image cancelImage)
        {
            InitializeComponent();
            this.Strategy = strat;
            _NameButton.Text = strat.StrategyName;
            _CancelImage = cancelImage;
            _AcceptImage = acceptImage;
            _NameButton.MouseClick += Button_MouseClick;
            // Both buttons share one handler, so either one toggles selection.
            _IconButton.MouseClick += Button_MouseClick;
        }

        private void Button_MouseClick(object sender, MouseEventArgs e)
        {
            SelectOrUnselect(Command.Toggle);
        }
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            this.SetFontForAllControls(Parent.Font);
        }

        public void Initialize()
        {
            // Call once after construction so the unselected state shows its cancel icon.
            _IconButton.Image = _CancelImage;
        }
        enum Command
        {
            Select = -1, Unselect = -2, Toggle = -3
        }
        private void SelectOrUnselect(Command order)
        {
            // Checked before every command, including Toggle, so a disabled control keeps its
            // current selection and icon.
            if (Disabled)
                return;
            if (!_Selected && order == Command.Select)
            {
                _IconButton.Image = _AcceptImage;
                _Selected = !_Selected;
            }
            else if (_Selected && order == Command.Unselect)
            {
                _IconButton.Image = _CancelImage;
                _Selected = !_Selected;
            }
            else if (order == Command.Toggle)
            {
                // Recurses once with the command opposite to the current state.
                SelectOrUnselect(_Selected ? Command.Unselect : Command.Select);
            }
        }

        public void Unselect()
        {
            SelectOrUnselect(Command.Unselect);
        }
        /// <summary>
        /// Like Unselect, this does nothing while Disabled is true or when the control is already
        /// selected.
        /// </summary>
        public void Select()
        {
            SelectOrUnselect(Command.Select);
        }
    }
}
