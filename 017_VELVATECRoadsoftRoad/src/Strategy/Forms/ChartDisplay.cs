/*
 * Hosts one strategy chart under a header row and lets the user collapse it, drag it or forward
 * clicks from it. Setting Data builds the chart from the data object, places it in the panel's
 * second row and labels the header's name button. The collapse button switches the chart between
 * zero height and its remembered height, swapping the two icons given to the constructor. A left
 * press on the name button starts a drag of the whole control, while other presses on it or on the
 * chart are re-raised as this control's MouseClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road.Forms
{
    public partial class ChartDisplay : UserControl
    {
        private enum Command
        {
            Expand = -1,
            Collapse = -2,
            Toggle = -3
        }
        private StrategyChartData _Data;

        public StrategyChartData Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                // Each assignment builds a new chart from the value, so the value must not be
                // null.
                this._Chart = _Data.ToChart();
                _Chart.Width = _TableLayoutPanel.Width;
                // For a 350-pixel-wide panel this gives (int)(350 × 0.67) = (int)234.5 = 234.
                _Chart.Height = (int)(_Chart.Width * HeightToWidthRatio);
                _Chart.Dock = DockStyle.Fill;
                _TableLayoutPanel.Controls.Add(_Chart, 0, 1);
                this._DragNameButton.Text = _Data.ButtonHeader;
                _Chart.MouseClick += _Chart_MouseClick;
                _Chart.BorderStyle = BorderStyle.None;
            }
        }
        public decimal HeightToWidthRatio { get { return .67m; } }

        public event EventHandler MoveDownButton_clicked;
        public event EventHandler MoveUpButton_clicked;

        /// <summary>
        /// Starts false, so a new chart is shown expanded.
        /// </summary>
        private bool _ChartCollapsed;
        private Image _CollapseIcon;
        private Image _ExpandIcon;
        private C1.Win.C1Chart.C1Chart _Chart;
        /// <summary>
        /// Recorded at the moment of collapsing and written back on expand.
        /// </summary>
        private int _OriginalChartHeight;
        /// <summary>
        /// Stays 1.0 at 96 DPI or below, so the control is only ever scaled up.
        /// </summary>
        private decimal _ResizeRatio = 1.0m;

        public ChartDisplay(Image expandImage, Image collapseImage)
        {
            InitializeComponent();
            _ExpandIcon = expandImage;
            _CollapseIcon = collapseImage;

            Utilities.SetFontForAllControls(this, -1);
            _CollapseButton.Image = _CollapseIcon;
            

            // At 144 DPI the ratio is 1.5, so the 350×267 designer size becomes 525×400 after
            // truncation.
            if (this.DeviceDpi > 96)
            {
                _ResizeRatio = this.DeviceDpi / 96m;
            }
            this.Height = (int)(this.Height * _ResizeRatio);
            this.Width = (int)(this.Width * _ResizeRatio);
        }

        #region Events
        private void CollapseButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ExpandOrCollapse(Command.Toggle);
        }
       
        private void DragNameButton_Click(object sender, EventArgs e)
        {
            // The designer wires this handler to MouseDown, so the arguments carry the pressed
            // button.
            MouseEventArgs me = e as MouseEventArgs;
            if (me.Button == MouseButtons.Left)
            {
                // Passes the control itself as the drag data, letting a drop target identify which
                // chart is being moved.
                this.DoDragDrop(this, DragDropEffects.Move);
            }
            else
            {
                // Re-raising presses other than left as this control's MouseClick lets handlers
                // attached to the control react to them.
                OnMouseClick(me);
            }

        }

        private void _Chart_MouseClick(object sender, MouseEventArgs e)
        {
            MouseEventArgs me = e;
            // Left clicks on the chart are ignored here.
            if (me.Button != MouseButtons.Left)
            {
                OnMouseClick(me);
            }
        }

        private void MoveDownButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                OnMoveDownButton_clicked();
            }
        }

        private void MoveUpButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                OnMoveUpButton_clicked();
            }
        }

        public void Expand(object sender, EventArgs e)
        {
            ExpandOrCollapse(Command.Expand);
        }
        public void Collapse(object sender, EventArgs e)
        {
            ExpandOrCollapse(Command.Collapse);
        }

        #endregion

        /// <summary>
        /// Expand and Collapse act only when the state differs, so repeating one is a no-op; Toggle
        /// recurses once with whichever of the two opposes the current state.
        /// </summary>
        private void ExpandOrCollapse(Command order)
        {
            if (_ChartCollapsed && order == Command.Expand)
            {
                _Chart.Height = _OriginalChartHeight;
                _CollapseButton.Image = _CollapseIcon;
                _ChartCollapsed = !_ChartCollapsed;
            }
            else if (!_ChartCollapsed && order == Command.Collapse)
            {
                // Saved before zeroing so a later Expand restores the exact height, including any
                // change since Data was set.
                _OriginalChartHeight = _Chart.Height;
                _Chart.Height = 0;
                _CollapseButton.Image = _ExpandIcon;
                _ChartCollapsed = !_ChartCollapsed;
            }
            else if (order == Command.Toggle)
            {
                ExpandOrCollapse(_ChartCollapsed ? Command.Expand : Command.Collapse);
            }
        }
        private void OnMoveUpButton_clicked()
        {
            MoveUpButton_clicked?.Invoke(this, EventArgs.Empty);      
        }

        private void OnMoveDownButton_clicked()
        {
            MoveDownButton_clicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged (e);
        }

        #region Clean up
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            PerformLayout();
            foreach (var control in _TableLayoutPanel.Controls)
            {
                (control as Control).PerformLayout();
            }

            // Clearing the handler lists drops this control's references to its subscribers.
            MoveDownButton_clicked = null;
            MoveUpButton_clicked = null;
            ContextMenuStrip = null;
            // _Data is set only by the Data setter, so an instance that never received
            // data has nothing to release here.
            _Data?.Dispose(disposing);
            base.Dispose(disposing);
        }
        #endregion
    }
}
