/*
 * A square button that asks its assigned PlannerDataManager to create a new current project when
 * clicked. It reclips itself to a rounded rectangle whenever it is resized, and copies its
 * parent's font onto all of its controls whenever that font changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Road
{
    public partial class NewProjectControl : UserControl
    {
        #region Member Variables

        PlannerDataManager _DataManager;

        #endregion

        #region Constructor

        public NewProjectControl()
        {
            InitializeComponent();
            //	V96 Scaling updates
            _NewPlanButton.Image = Properties.Resources.add32;
            // The button image is assigned before this call, so it is already present when the
            // control's images are scaled.
            DALRINOR.WinForms.Controls.Utilities.ScaleFormControlImages(this);
        }

        #endregion

        #region Public Properties

        public PlannerDataManager DataManager
        {
            get { return _DataManager; }
            set
            {
                // Only a different instance is stored; setting the same manager again does nothing
                // else.
                if (_DataManager != value)
                {
                    _DataManager = value;
                }
            }
        }

        #endregion

     
        private void _NewPlanButton_Click(object sender, EventArgs e)
        {
            // DataManager must be set before the button is clicked, because the handler calls it
            // directly.
            _DataManager.CreateNewCurrentProject();
          
        }

        /// <summary>
        /// Set the font of this control to the control's parent.
        /// This is necessary because docked panels don't propogate
        /// their fonts to the child controls.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this, this.Parent.Font);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Rebuilds the clip region from the new client rectangle with a corner value of 10,
            // then repaints.
            this.Region = PlannerDataManager.GetRoundedRectagle(this.ClientRectangle, 10);
            this.Invalidate();
        }
    }
}
