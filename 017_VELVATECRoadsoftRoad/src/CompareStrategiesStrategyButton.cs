using System;
using DALRINOR.WinForms.Controls;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// A draggable strategy entry. Undocked it stands alone; expanding wraps it in a new grid
    /// container as its first button.
    /// </summary>
    public class CompareStrategiesStrategyButton : Draggable
    {

        /// <summary>
        /// enum to define the control type
        /// </summary>
        public enum ButtonMode
        {
            /// <summary>
            /// Values are negative and both differ from the default 0, so the first assignment of
            /// either mode always passes the change check and sets the image.
            /// </summary>
            Undocked = -1,
            Docked= -2
        }

        private System.ComponentModel.IContainer components = null;
        public Button _StrategyNameButton;
        public Button _ToggleButton;
        public FlowLayoutPanel _MainFlowLayoutPanel;

        #region Properties

        /// <summary>
        /// The control mode for the Pop up container control button.  This defines which image is used
        /// for the button
        /// </summary>
        private ButtonMode _ControlMode;
        public ButtonMode ControlMode
        {
            get
            {
                return _ControlMode;
            }
            set
            {
                // Skips work when the mode is unchanged, so image and margin are only reapplied on
                // a real transition.
                if (value != _ControlMode)
                {
                    _ControlMode = value;
                    if (value == ButtonMode.Docked)
                    {
                        //set the image to be the youknow "minus sign"
                        _ToggleButton.Image = _CollapseImage;
                        // Docked buttons sit flush inside the container's stacked panel; undocked
                        // ones keep a 3 pixel margin.
                        Margin = new Padding(0);
                    }
                    else if (value == ButtonMode.Undocked)
                    {
                        //set the image to be the youknow "Plus sign"
                        _ToggleButton.Image = _ExpandImage;
                        Margin = new Padding(3);
                    }
                }
            }
        }

        /// <summary>
        /// The strategy represented by this button
        /// </summary>
        public Strategy Strategy { get; set; }

        /// <summary>
        /// The comparison data shown in the grid for this strategy
        /// </summary>
        public StrategyCompareChartData GridData { get; set; }       

        /// <summary>
        /// The floating PopupContainer for when the this control is not seated
        /// </summary>
        public CompareStrategiesGridContainer DockParent { get; set; }
        #endregion

        /// <summary>
        /// private fields for the two types of images
        /// </summary>
        private Image _ExpandImage;
        private Image _CollapseImage;

        /// <summary>
        /// The data argument must be non-null since its name is read immediately for the button
        /// text.
        /// </summary>
        public CompareStrategiesStrategyButton(Strategy strat, StrategyCompareChartData data, Image expandImage, Image collapseImage)
        {
            //initialize non strategy stuff
            InitializeComponent();            
            Strategy = strat;
            GridData = data;
            _StrategyNameButton.Text = data.StrategyCompareName;
            _ExpandImage = expandImage;
            _CollapseImage = collapseImage;
        }

        /// <summary>
        /// gets the control to be dropped when stuff is dropped
        /// </summary>
        /// <param name="inThisMode"></param>
        /// <returns></returns>
        public override Draggable GetDroppableControl(Mode inThisMode)
        {           
            if (inThisMode == Mode.Collapsed)
            {
                // Collapsing a bare button returns itself unchanged apart from the mode.
                ControlMode = ButtonMode.Undocked;
                return this;
            }
            else if (inThisMode == Mode.Expanded)
            {
                // Expanding creates a fresh container each time; the mode is set to docked first
                // so AddButton's resize sees the docked margin.
                ControlMode = ButtonMode.Docked;
                CompareStrategiesGridContainer strategy = new CompareStrategiesGridContainer();
                strategy.AddButton(this);
                return strategy;
            }
            return null;
        }


        public void Initialize()
		{
			//start with the non expanded button image
			_ToggleButton.Image = _ExpandImage;
		}

        #region EventHandlers

        /// <summary>
        /// event handler for when the toggle button is clicked.  in our case we 
        /// want the parent to toggle the mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ToggleButton_Click(object sender, EventArgs e)
		{
			//fire parent button event
			base.OnClick(e);
		}

        /// <summary>
        /// event handler for when the mouse goes down on the name button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _StrategyNameButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The button itself is the drag payload; drop targets read it back from the first data
            // format.
            DoDragDrop(this, DragDropEffects.All);
        }
        #endregion
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            if (Parent != null)
                Utilities.SetFontForAllControls(this, Parent.Font);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._StrategyNameButton = new System.Windows.Forms.Button();
            this._ToggleButton = new System.Windows.Forms.Button();
            this._MainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._MainFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _StrategyNameButton
            // 
            this._StrategyNameButton.Location = new System.Drawing.Point(0, 0);
            this._StrategyNameButton.Margin = new System.Windows.Forms.Padding(0);
            this._StrategyNameButton.Name = "_StrategyNameButton";
            this._StrategyNameButton.Size = new System.Drawing.Size(281, 34);
            this._StrategyNameButton.TabIndex = 0;
            this._StrategyNameButton.Text = "_StrategyNameButton";
            this._StrategyNameButton.UseVisualStyleBackColor = true;
            this._StrategyNameButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._StrategyNameButton_MouseDown);
            // 
            // _ToggleButton
            // 
            this._ToggleButton.Location = new System.Drawing.Point(281, 0);
            this._ToggleButton.Margin = new System.Windows.Forms.Padding(0);
            this._ToggleButton.Name = "_ToggleButton";
            this._ToggleButton.Size = new System.Drawing.Size(34, 34);
            this._ToggleButton.TabIndex = 1;
            this._ToggleButton.UseVisualStyleBackColor = true;
            this._ToggleButton.Click += new System.EventHandler(this._ToggleButton_Click);
            // 
            // _MainFlowLayoutPanel
            // 
            this._MainFlowLayoutPanel.AutoSize = true;
            this._MainFlowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._MainFlowLayoutPanel.Controls.Add(this._StrategyNameButton);
            this._MainFlowLayoutPanel.Controls.Add(this._ToggleButton);
            this._MainFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._MainFlowLayoutPanel.Name = "_MainFlowLayoutPanel";
            this._MainFlowLayoutPanel.Size = new System.Drawing.Size(315, 34);
            this._MainFlowLayoutPanel.TabIndex = 2;
            // 
            // CompareStrategiesStrategyButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._MainFlowLayoutPanel);
            this.Name = "CompareStrategiesStrategyButton";
            this.Size = new System.Drawing.Size(315, 34);
            this._MainFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
