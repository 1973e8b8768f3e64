/*
 * Shows one strategy as a row with a name button and an icon button, and can expand to show a
 * read-only property grid listing the strategy's filter, base year and number of years. Clicking
 * the name button toggles selection, which highlights the button and raises ButtonSelected or
 * ButtonDeselected. Clicking the icon button toggles expansion through ExpandOrCollapse, which
 * resizes the control and raises ButtonExpanded or ButtonCollapsed. The constructor builds the
 * grid after the designer layout and then records the collapsed height.
 * InitializeExpandCollapseButtonImage sets the starting icon, because the constructor leaves the
 * icon empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.WinForms.Controls;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    public partial class FirstCompareStrategiesControl : UserControl
    {
        public List<Strategy> ComparableStrategies { get; set; }
        private Image _CollapseImage;
        private Image _ExpandImage;
        private bool _Collapsed = true;
        private bool _Selected;
        private PropertyGrid _SPG;
        public bool Expanded { get { return !_Collapsed; } }
        int _CollapsedHeight = 0;
        /// <summary>
        /// The 34 is the height of the button row set in the designer.
        /// </summary>
        public int ExpandedHeight { get { return 34 + _SPG.Height; } }
        public bool Selected { get { return _Selected; } }
        public Strategy Strategy { get; set; }
        public FirstCompareStrategiesControl(Strategy strat, Image expandImage, Image collapseImage)
        {
            InitializeComponent();
            this.SetFontForAllControls();
            this.Strategy = strat;
            _NameButton.Text = strat.StrategyName;
            _ExpandImage = expandImage;
            _CollapseImage = collapseImage;
            _NameButton.MouseClick += NameButton_MouseClick;
            _IconButton.MouseClick += IconButton_MouseClick;
            LoadSPG();
            // The height is read after the grid is built, so a later collapse returns the control
            // to its height at construction.
            _CollapsedHeight = this.Height;
        }
        public event EventHandler ButtonExpanded;
        public event EventHandler ButtonCollapsed;
        public event EventHandler ButtonSelected;
        public event EventHandler ButtonDeselected;
        private void NameButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (_Selected)
                OnDeselect();
            else OnSelect();
        }

        private void IconButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Passing true means clicks always raise the expand or collapse events.
            ExpandOrCollapse(Command.Toggle, true);
        }

        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            // Passes the parent's new font to SetFontForAllControls.
            this.SetFontForAllControls(Parent.Font);
        }

        /// <summary>
        /// Toggle never acts by itself; ExpandOrCollapse turns it into Expand or Collapse based on
        /// the current state.
        /// </summary>
        enum Command
        {
            Expand = -1, Collapse = -2, Toggle = -3
        }
        /// <summary>
        /// Expanding an expanded control, or collapsing a collapsed one, does nothing. With
        /// fireEvents false, the state and size still change silently.
        /// </summary>
        private void ExpandOrCollapse(Command order, bool fireEvents)
        {
            if (_Collapsed && order == Command.Expand)
            {
                // The event fires before _Collapsed flips, so handlers still see Expanded as
                // false.
                if (fireEvents)
                    OnButtonExpanded();
                _IconButton.Image = _ExpandImage;
                _Collapsed = !_Collapsed;
                // DeviceDpi / 96 is integer division. At 96 or 144 DPI the factor is 1, adding 45
                // px. At 192 DPI it is 2, adding 90 px.
                Height = _SPG.Height + this.DeviceDpi / 96 * 45;
                (this.Parent as FlowLayoutPanel).ScrollControlIntoView(this);
                Select();
            }
            else if (!_Collapsed && order == Command.Collapse)
            {
                _IconButton.Image = _CollapseImage;
                _Collapsed = !_Collapsed;
                Height = _CollapsedHeight;
                // Unlike expanding, this event fires after the state flips, so handlers see
                // Expanded as false.
                if (fireEvents)
                    OnButtonCollapsed();
            }
            else if (order == Command.Toggle)
            {
                // Recurses once with a concrete command chosen from the current state.
                ExpandOrCollapse(_Collapsed ? Command.Expand : Command.Collapse, fireEvents);
            }
        }
        public void OnSelect()
        {
            // Handlers run before _Selected is set, so during ButtonSelected, Selected is still
            // false.
            if (ButtonSelected != null)
                ButtonSelected(this, new EventArgs());
            _NameButton.BackColor = SystemColors.Highlight;
            _NameButton.ForeColor = SystemColors.HighlightText;
            _Selected = true;
        }
        public void OnDeselect()
        {
            // Restoring the visual-style back color undoes the Highlight color that OnSelect set.
            _NameButton.UseVisualStyleBackColor = true;
            _NameButton.ForeColor = SystemColors.ControlText;
            // As in OnSelect, handlers run before the flag changes, so they still see Selected as
            // true.
            if (ButtonDeselected != null)
                ButtonDeselected(this, new EventArgs());
            _Selected = false;
        }
        private void OnButtonCollapsed()
        {
            if (ButtonCollapsed != null)
                ButtonCollapsed(this, new EventArgs());
        }
        private void OnButtonExpanded()
        {
            if (ButtonExpanded != null)
                ButtonExpanded(this, new EventArgs());
        }

        public void Collapse(bool fireEvents)
        {
            ExpandOrCollapse(Command.Collapse, fireEvents);
        }
        public void Expand(bool fireEvents)
        {
            ExpandOrCollapse(Command.Expand, fireEvents);
        }

        void LoadSPG()
        {
            _SPG = new PropertyGrid();
            // The grid's text is one point smaller than the control's font.
            _SPG.Font = new Font(this.Font.FontFamily, this.Font.SizeInPoints - 1);
            _SPG.BorderStyle = BorderStyle.None;
            _SPG.CommentsHeight = this.DeviceDpi / 96 * 70;
            _SPG.CommentsVisibility = true;
            _SPG.DisabledForeColor = Color.RoyalBlue;
            _SPG.GridColor = Color.LightSteelBlue;
            _SPG.LabelColumnWidthRatio = 0.4;
            _SPG.Location = new Point(3, 17);
            _SPG.Margin = new Padding(0);
            _SPG.Padding = new Padding(0, 0, 0, 2);
            _SPG.Name = "_SmartPropertyGrid";
            _SPG.NavigationKeyMode = PropertyGrid.NavigationKeyModes.TabKey;
            _SPG.PropertyLabelBackColor = Color.WhiteSmoke;
            _SPG.PropertyValueBackColor = SystemColors.Window;
            _SPG.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            _SPG.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SPG.TabIndex = 54;
            _SPG.Text = "propertyGrid1";
            PropertyEnumerator e = _SPG.AppendRootCategory(0, "Comparability Factors");
            e.Property.Comment = "";
            // All three properties are bound to the same Strategy object by property name and
            // share StrategyID as their identifier.
            _SPG.AppendProperty(e, this.Strategy.StrategyID, "Filter", this.Strategy, "FilterName", "The filter this strategy was run on.  Can only compare with strategies that use the same filter.");
            _SPG.AppendProperty(e, this.Strategy.StrategyID, "Base Year", this.Strategy, "BaseYear", "The first year of the Strategy when it was run.  Can only compare with strategies run on the same base year.");
            _SPG.AppendProperty(e, this.Strategy.StrategyID, "Number of Years", this.Strategy, "Years", "The number of years for which this Strategy was run.  Can only compare with strategies run for the same number of years.");
            // Disabling the grid makes the values display-only; DisabledForeColor above sets their
            // text color.
            _SPG.Enabled = false;
            // Example at 96 DPI with a 13 px font: 315 wide and 13 * 3 + 70 = 109 high, one line
            // per property plus the comments area.
            _SPG.Size = new Size(this.DeviceDpi / 96 * 315, this.Font.Height * 3 + this.DeviceDpi / 96 * 70);
            _SPG.Dock = DockStyle.Fill;
            _SPG.AdjustComments(true);
            _TableLayoutPanel.Controls.Add(_SPG, 0, 1);
            // Re-fits the comments area each time a different property is selected.
            _SPG.PropertySelected += (sender, args) => _SPG.AdjustComments(true); //don't bother to manually resize comments when switching between properties
        }

        /// <summary>
        /// Call once after construction; until then the icon button shows no image.
        /// </summary>
        public void InitializeExpandCollapseButtonImage()
        {
            _IconButton.Image = _CollapseImage;
        }
    }
}
