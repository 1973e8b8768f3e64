using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using DALRINOR.Common.Utils;
using DALRINOR.Common.PCL.BindingLists;

namespace VELVATEC.Roadsoft.Road
{
    public partial class OtherRatingsEditForm : Shared.RSLDCBaseForm
    {
        // Private member variables
        OtherRating _OtherRating; 
        RoadDataManager _RDM;

        /// <summary>
        /// Delete is hidden for a new rating because nothing has been stored yet.
        /// </summary>
        public OtherRatingsEditForm(OtherRating otherRating, RoadDataManager roadDataManager)
        {
            InitializeComponent();

            // set button images
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _DeleteButton.Image = Resources.delete;

            // store rating
            _OtherRating = otherRating;

            // store road data manager
            _RDM = roadDataManager;

            // set button visiblity (don't show for new item)
            _DeleteButton.Visible = !_OtherRating.IsNew;

            // set the title of the form.
            if (_OtherRating.IsNew)
            {
                Text = "Add Other Ratings";
            }
            else
            {
                Text = "Edit Other Ratings";
            }   
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Confirm the delete
                if (MessageBox.Show(this, "Delete this Other Rating item?" + Environment.NewLine + _OtherRating.ToString(), "Delete Other Rating", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // Delete the rating
                _OtherRating.Delete();
                
                // OK tells the caller the segment's ratings changed. Cancel is the result when the
                // user closes without saving or deleting.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and the dialog stays open, so the user can retry
                // or cancel.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            # region Setup the combo box

	        // First, set up the combo box data sources
	        BindingList<KeyValuePair<string, BaseDrainRideRatings>> baseRatings = BindingListHelper.GenerateEnumerationDescriptionBindingList<BaseDrainRideRatings>();
            // DisplayMember and ValueMember are set before DataSource so the list shows
            // descriptions and SelectedValue returns the enum value.
            _BaseRatingComboBox.DisplayMember = "Key";
            _BaseRatingComboBox.ValueMember = "Value";
            _BaseRatingComboBox.DataSource = baseRatings;

            // Each combo box gets its own list. Sharing one list would share one currency
            // position, so changing one box would move the others.
            BindingList<KeyValuePair<string, BaseDrainRideRatings>> drainRatings = BindingListHelper.GenerateEnumerationDescriptionBindingList<BaseDrainRideRatings>();
            _DrainRatingComboBox.DisplayMember = "Key";
            _DrainRatingComboBox.ValueMember = "Value";
            _DrainRatingComboBox.DataSource = drainRatings;

            BindingList<KeyValuePair<string, BaseDrainRideRatings>> rideRatings = BindingListHelper.GenerateEnumerationDescriptionBindingList<BaseDrainRideRatings>();
            _RideRatingComboBox.DisplayMember = "Key";
            _RideRatingComboBox.ValueMember = "Value";
            _RideRatingComboBox.DataSource = rideRatings;

            # endregion

	        // Connect the UI to the data
            _RatingDateDTP.DataBindings.Add("Value", _OtherRating, "Date", false, DataSourceUpdateMode.OnValidation);
            // These bindings push each selection into the rating as soon as it changes, so
            // ValidateData reads the chosen values. The date binding updates only on validation,
            // which happens as focus leaves the picker.
            _BaseRatingComboBox.DataBindings.Add("SelectedValue", _OtherRating, "BaseRating", false, DataSourceUpdateMode.OnPropertyChanged);
            _DrainRatingComboBox.DataBindings.Add("SelectedValue", _OtherRating, "DrainRating", false, DataSourceUpdateMode.OnPropertyChanged);
            _RideRatingComboBox.DataBindings.Add("SelectedValue", _OtherRating, "RideRating", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {       
            try
            {
                // Validate data before saving, display message box
                if (!ValidateData())
                {
                    return;
                }
                
                // Save the rating
                _OtherRating.Save();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Returns false after showing a warning. Saving needs at least one rating other than NONE
        /// and a date not used by another rating on the segment.
        /// </summary>
        private bool ValidateData()
        {
            // Make sure at least one rating is chosen.
            if (_OtherRating.BaseRating == BaseDrainRideRatings.NONE && _OtherRating.DrainRating == BaseDrainRideRatings.NONE && _OtherRating.RideRating == BaseDrainRideRatings.NONE)
            {
                MessageBox.Show(this, "You must choose at least one rating for Base, Drain, or Ride.", "Save Rating", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Make sure the date is not a duplicate unless it matches the item's date we are editing.
            bool duplicateDate = false;
            // Scans every rating on the current segment, including the one being edited; the ID
            // test below excludes that one so re-saving an unchanged date passes.
            foreach (OtherRating e in _RDM.CurrentSegment.OtherRatingList)
		    {
                // Only the calendar day is compared, so two ratings on the same day with different
                // times count as duplicates. A new rating is only compared by ID, so it must not
                // share an ID with a stored rating.
                if (e.Date.Date.CompareTo(_OtherRating.Date.Date) == 0 && e.ID != _OtherRating.ID)
                {
                    duplicateDate = true;
                }
		    }
	
            if (duplicateDate)
            {
                MessageBox.Show(this, "You must select a unique date for a new rating.", "Save Rating", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
