/*
 * A dark panel showing a single year label whose text follows the Year property. It clips itself
 * to a rounded rectangle that is rebuilt whenever the control is resized.
 */
using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Road
{
    public partial class PlannerYearControl : UserControl
    {
        #region Member Variables

        private string _Year;

        #endregion

        #region Constructors

        public PlannerYearControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public string Year
        {
            get
            {
                return _Year;
            }

            set
            {
                // The label is updated only when the string actually changes; assigning the same
                // value leaves it untouched.
                if (_Year != value)
                {
                    _Year = value;
                    _YearLabel.Text = _Year;
                }
            }
        }

        #endregion

        #region Event Handlers

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Recomputes the rounded clip from the current client rectangle on every resize, so
            // the shape always fits the new size.
            this.Region = PlannerDataManager.GetRoundedRectagle(this.ClientRectangle, 10);
            this.Invalidate();
        }

        #endregion
    }
}
