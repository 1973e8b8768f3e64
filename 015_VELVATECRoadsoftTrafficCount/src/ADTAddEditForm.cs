/*
 * Shows a modal dialog for adding or editing one station ADT through a property grid, and returns
 * true only when the user saves a record that passes validation. The static AddADT and EditADT
 * helpers build the form in a given mode. On load, the grid calls BeginEdit on the ADT and binds
 * its fields to the ADT's properties. Save runs the check for the current mode and then commits
 * with AddEndEdit or EndEdit. In Edit mode, Cancel or any other close calls CancelEdit, and
 * _EditCancelled makes sure this happens at most once.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficCount
{
	internal partial class ADTAddEditForm : Shared.RSLDCBaseForm
	{
		private StationDataManager StationDataManager { get; set; }
		/// <summary>
		/// May be null in Add mode, in which case PopulateADTGrid creates a new ADT for the current
		/// station, dated today.
		/// </summary>
		private StationADT _ADT = null;

		private readonly Color RequiredFldColor = Color.LightGoldenrodYellow;
		private readonly Color StandardFldColor = SystemColors.Window;

		private enum AddEditMode
		{
			Add, Edit,
		}

		private AddEditMode _Mode = AddEditMode.Add;
		/// <summary>
		/// Set after CancelEdit so that OnFormClosed does not roll back the edit a second time
		/// after the cancel button has already done so.
		/// </summary>
		private Boolean _EditCancelled = false;

		public static Boolean AddADT(StationDataManager stationDataManager, StationADT adt)
		{
			Boolean newADT = false;
			using (ADTAddEditForm form = new ADTAddEditForm(stationDataManager, adt, AddEditMode.Add))
			{
				// The result is OK only when _SaveButton_Click has passed validation, so any other
				// way of closing the dialog returns false.
				newADT = ((form.ShowDialog(Form.ActiveForm)) == DialogResult.OK) ? true : false;
			}
			return newADT;
		}

		public static Boolean EditADT(StationDataManager stationDataManager, StationADT adt)
		{
			Boolean editADT = false;
			using (ADTAddEditForm form = new ADTAddEditForm(stationDataManager, adt, AddEditMode.Edit))
			{
				editADT = ((form.ShowDialog(Form.ActiveForm)) == DialogResult.OK) ? true : false;
			}
			return editADT;
		}

		/// <summary>
		/// Private, so a form can only be built through AddADT or EditADT. The ADT is only stored
		/// here; the grid is filled later, in Form_Load.
		/// </summary>
		private ADTAddEditForm(StationDataManager stationDataManager, StationADT adt, AddEditMode mode)
		{
			InitializeComponent();
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_SaveButton.Image = Shared.Properties.Resources.accept;
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
			this.StationDataManager = stationDataManager;
			_ADT = adt;
			_Mode = mode;
		}

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_Mode == AddEditMode.Edit)
				{
					_ADT.CancelEdit();
					_EditCancelled = true;
				}
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch (Exception exc)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			try
			{
				// Handles closes that skip the cancel button, such as the window's close box, so
				// edits made in the grid do not stay on the ADT unless the user saved.
				if (_Mode == AddEditMode.Edit && DialogResult != DialogResult.OK && !_EditCancelled && _ADT != null)
				{
					_ADT.CancelEdit();
					_EditCancelled = true;
				}
			}
			catch (Exception exc)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
			}
			base.OnFormClosed(e);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				if (_Mode == AddEditMode.Edit)
					this.Text = "Edit ADT";
				else
					this.Text = "Add ADT";

				PopulateADTGrid();
			}
			catch (Exception exc)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
			}
		}
		
		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				Boolean validated = true;

				// When validation fails, DialogResult is not set and the dialog stays open so the
				// user can correct the values.
				if (_Mode == AddEditMode.Edit)
					validated = ValidateForEdit();
				else
					validated = ValidateForAdd();

				if (validated)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception exc)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
			}
		}

		private Boolean DateExistsADT(DateTime date, Int32 stationID)
		{
			Boolean result = false;
			try
			{
				// Returns true when the stored procedure returns any row, which means an ADT
				// already exists for that date and station.
				result = DALUtils.Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_VerifyADTDate",
					new object[] { "@date", date, "@StationID", stationID }) != null;
			}
			catch (SqlException sqlExc)
			{
				throw new TrafficCountException("Exception trying to validate the ADT date.", sqlExc);
			}
			catch (Exception exc)
			{
				throw new TrafficCountException("Exception trying to validate the ADT date.", exc);
			}
			return result;
		}

		private void PopulateADTGrid()
		{
			// In Add mode, an ADT passed in by the caller is used as given.
			if (_Mode == AddEditMode.Add && _ADT == null)
			{
				_ADT = new StationADT(this.StationDataManager.CurrentStation.ID, DateTime.Now.Date);
			}

			// Must come before the fields are bound, so that the later EndEdit, AddEndEdit or
			// CancelEdit commits or reverts the grid's changes.
			_ADT.BeginEdit();

			// Increments after each use to give every grid entry its own id: the category gets 1,
			// ADT 2, ADT Date 3 and Actual 4.
			Int32 catPlaceHolder = 1;
			var cat = _SmartPropertyGrid.AppendRootCategory(catPlaceHolder++, "ADT Specifics");
			cat.Property.Comment = "This section contains ADT information.";

			// Bound to ADTString rather than ADT, with an integer-only validator on the entered
			// text.
			var pe = _SmartPropertyGrid.AppendProperty(cat, catPlaceHolder++, "ADT", _ADT, "ADTString", "The ADT that was calculated for this station.");
			pe.Property.Value.Validator = new PropertyValidatorIntegerOnly();
			pe.Property.BackColor = RequiredFldColor;

			pe = _SmartPropertyGrid.AppendProperty(cat, catPlaceHolder++, "ADT Date", _ADT, "ADTDate", "The date that this ADT is for.");
			pe.Property.BackColor = RequiredFldColor;
			pe.Property.Value.ReadOnly = false;
			pe.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

			// In Edit mode the date is locked and shown without the required color, so
			// ValidateForEdit checks only the value.
			if (_Mode == AddEditMode.Edit)
			{
				pe.Property.Value.ReadOnly = true;
				pe.Property.BackColor = StandardFldColor;
			}

			pe = _SmartPropertyGrid.AppendProperty(cat, catPlaceHolder++, "Actual", _ADT, "Actual", "Whether this ADT is actual or estimated.");
			pe.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
			pe.Property.Value.ReadOnly = false;

			if (_ADT.CountID == -1)  // If its a calculated ADT the actual true/false can not be changed
				pe.Property.Value.ReadOnly = true;
		}

		private Boolean ValidateForAdd()
		{
			// The checks run in order: the ADT must be at least zero (0 passes, -1 fails), the
			// date must be a valid small date, and no ADT may already exist for that date and
			// station.
			if (_ADT.ADT > -1)
			{
				if (SharedUtils.IsValidSmallDateTime(_ADT.ADTDate))
				{
					if (!DateExistsADT(_ADT.ADTDate, _ADT.StationID))
					{
						// The edit is committed only after all three checks have passed.
						_ADT.AddEndEdit();
					}
					else
					{
						MessageBox.Show(this, "Only one ADT per date is allowed.  Please select another date or edit the ADT for this date.", "ADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
				else
				{
					MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{ 
				MessageBox.Show(this, "ADTs are not allowed to be negative.", "ADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		private Boolean ValidateForEdit()
		{
			// A negative value leaves the edit open so the user can correct it.
			if (_ADT.ADT > -1)
			{
				_ADT.EndEdit();
				return true;
			}
			else
			{
				MessageBox.Show(this, "ADTs are not allowed to be negative.", "ADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;				
			}
		}
	}
}
