/*
 * Shows a modal dialog that adds, edits or deletes one History record (date, treatment, rating,
 * include-in-curve flag, purpose, memo) for the road data manager's current segment. Form_Load
 * binds the date, curve flag and memo straight to the History object, fills the purpose list, and
 * then UpdateTreatment fills the rating and treatment lists from the record's surface type. Change
 * handlers call HighLight(true) to mark unsaved edits. HushHelper scopes make those handlers
 * return early while the lists are being filled. Save validates the record, checks for a same-year
 * duplicate treatment, stamps the current time of day onto the date and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.BindingLists;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.ExceptionMessageBox;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Form to add, edit, or remove Rating/Treatment information for a Road segment
	/// </summary>
	public class HistoryEditForm : RSLDCBaseForm
	{
		// A constant used to check whether a treatment is new construction
		private const String NEW_CONSTRUCTION = "New Construction";
		/// <summary>
		/// The record being edited. Date, IncludeInCurve and Memo are data-bound to it, and the
		/// treatment handler assigns Treatment directly, so these change in memory before any Save.
		/// </summary>
		private History _History;
		/// <summary>
		/// Written only by HighLight. When true, HistoryEditForm_FormClosing offers to save.
		/// </summary>
		private bool _HasUnsavedChanges;

		/// <summary>
		/// Supplies CurrentSegment, whose HistoryList feeds the duplicate and New Construction
		/// checks and whose SurfaceSubtype decides whether the date stays editable.
		/// </summary>
		private RoadDataManager _RoadDataManager;

		public History History
		{
			get { return _History; }
		}

		/// <summary>
		/// Constructor for Editing/Adding History
		/// </summary>
		/// <param name="history">History object</param>
		/// <param name="roadDataManager"> </param>
		public HistoryEditForm(History history, RoadDataManager roadDataManager)
		{
			// Must run first so the buttons exist before their images are set.
			InitializeComponent();

			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_SaveButton.Image = Shared.Properties.Resources.disk;
			_DeleteButton.Image = Properties.Resources.delete;
			_EditPurposeLookupButton.Image = Properties.Resources.Application_edit;

			_History = history;
			_RoadDataManager = roadDataManager;
			// Replaces the designer's HighlightText colour on Save with ControlText and clears the
			// unsaved flag, unless the save button is hushed.
			HighLight(false);
		}

		public bool UnsavedChanges
		{
			get { return _HasUnsavedChanges; }
		}

		#region events

		/// <summary>
		/// On No the dialog stays open. If Delete throws, the exception is shown and the form stays
		/// open.
		/// </summary>
		private void _DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (
					MessageBox.Show(
						this,
						"Delete this History item?" + Environment.NewLine + _History.ToString(true),
						"Delete History",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No)
				{ return; }

				// Delete the History object
				_History.Delete();

				DialogResult = DialogResult.OK;
				Close();

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _EditPurposeLookupButton_Click(object sender, EventArgs e)
		{
			try
			{
				ModulePermissions modulePermissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

				// Calls Refresh on the same lookup object that Form_Load uses as the purpose
				// combo's DataSource.
				Shared.Forms.EnhancedLookupTableEditForm.EditLookup(OM.Lookups.Instance.ModuleType, Lookups.RatingPurposeLookup, modulePermissions);

				Lookups.RatingPurposeLookup.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// Inside this scope, handlers that check IsKeyHushed(this) return early, so
				// filling and selecting initial values does not mark the form as changed.
				using (new HushHelper(this))
				{
					// OnPropertyChanged pushes every change of the picker into History.Date at
					// once, not only on validation.
					_RatingDateDTP.DataBindings.Add("Value", _History, "Date", false,
						DataSourceUpdateMode.OnPropertyChanged);

					_IncludeInCurveCheckBox.DataBindings.Add("Checked", _History, "IncludeInCurve", false,
						DataSourceUpdateMode.OnPropertyChanged);

					_PurposeComboBox.DisplayMember = "Description";
					_PurposeComboBox.ValueMember = "ID";
					_PurposeComboBox.DataSource = Lookups.RatingPurposeLookup;
					// Purpose is selected here but not bound. Save copies SelectedValue back to
					// the record.
					_PurposeComboBox.SelectedItem = _History.Purpose;

					_MemoTextBox.DataBindings.Add("Text", _History, "Memo", false, DataSourceUpdateMode.OnPropertyChanged);

					// This is a substring test, so any treatment name containing either phrase
					// counts as construction.
					bool constructionTretment =
						_History.Treatment.Name.Contains(NEW_CONSTRUCTION) ||
						_History.Treatment.Name.Contains(
							"Reconstruction");

					// The date stays editable only for a new record, a construction treatment, or
					// a record whose surface type equals the segment's current surface subtype.
					_RatingDateDTP.Enabled = _History.IsNew || constructionTretment || _History.SurfaceType == _RoadDataManager.CurrentSegment.SurfaceSubtype;
					// For an existing record whose treatment ID is zero or negative, the treatment
					// row is hidden.
					_TreatementComboBox.Visible = _History.IsNew || _History.Treatment.ID > 0;
					_LabelTreatment.Visible = _TreatementComboBox.Visible;
					_DeleteButton.Visible = !_History.IsNew;
				}

				// Opens its own hush scope, so running it after the first scope has closed still
				// fills the lists silently.
				UpdateTreatment();

				// Only these two treatment type codes show the "does not affect rating" checkbox.
				var isTreatmentResetRating = _History.Treatment.TypeCode == H_TreatmentType.ResurfacOrGradingOrIC ||
											 _History.Treatment.TypeCode == H_TreatmentType.Restruction;
				var rating = _History.Rating;

				_TreatmentCheckBox.Visible = isTreatmentResetRating;

				if (!_History.IsNew
					&& rating == PavementPaserRatings.NoRating
					&& isTreatmentResetRating)
				{
					// The checkbox handler is wired to Click, so setting Checked in code does not
					// run it, and the rating combo stays enabled here.
					_TreatmentCheckBox.Checked = true;
				}


				if (_History.IsNew)
					Text = @"Add New Rating/Treatment";
				else
					Text = @"Edit Rating/Treatment";
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (!ValidateData())
					return;

				// The duplicate scan is skipped for an empty history or a treatment whose Type
				// text is "None".
				if (_RoadDataManager.CurrentSegment.HistoryList.Count > 0 && _History.Treatment.Type.ToString() != "None")
				{
					bool duplicateFound = false;
					int index = 0;
					// The scan stops at a match or at the first entry dated in an earlier year.
					// For example, with entry years 2021, 2019 and an edited year of 2020, 2021 is
					// compared and not matched, then 2019 ends the loop.
					while (!duplicateFound & index <= _RoadDataManager.CurrentSegment.HistoryList.Count - 1 &&
						   _RoadDataManager.CurrentSegment.HistoryList[index].Date.Year >= _History.Date.Year)
					{
						if (_RoadDataManager.CurrentSegment.HistoryList[index].Treatment.ToString() == _History.Treatment.ToString() &&
							_RoadDataManager.CurrentSegment.HistoryList[index].Date.Year == _History.Date.Year)
							duplicateFound = true;
						index++;
					}
					// Only new records get the warning, and No is the default button. An edited
					// existing record skips it.
					if (duplicateFound && _History.IsNew)
					{
						if (
								MessageBox.Show(
								this,
								"A treatment of " + _History.Treatment + " has already been applied to the current segment for the year " + _History.Date.Year + "." + Environment.NewLine + Environment.NewLine + "Would you like to continue?",
								"Duplicate Treatement Found",
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) == DialogResult.No)
							return;
					}
				}

				// The selected enum is converted through its short value, so a non-pavement rating
				// is stored by number in the Rating property.
				_History.Rating = (PavementPaserRatings)(short)_RatingComboBox.SelectedValue;

				// A ticked checkbox overrides the bound include-in-curve checkbox.
				if (_TreatmentCheckBox.Checked)
					_History.IncludeInCurve = false;

				_History.Purpose = (RatingPurposeLookupValue)_PurposeComboBox.SelectedValue;
				// Keeps the picked day and replaces its time with the current time of day. A day
				// at midnight saved at 14:32:05 is stored as that day at 14:32:05.
				var tod = DateTime.Now.TimeOfDay;
				DateTime latest = _History.Date.Date + tod;
				_History.Date = latest;
				_History.Save();
				// Clears the unsaved flag before closing.
				HighLight(false);
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		/// <summary>
		/// Ticking sets NoRating from the enum that matches the surface and locks the rating.
		/// Unticking restores the treatment's Reset value and unlocks it.
		/// </summary>
		private void _TreatmentCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (_TreatmentCheckBox.Checked)
				{
					if (_History.SurfaceType.RALLANEXNonPaved)
						_RatingComboBox.SelectedValue = NonPavementPaserRatings.NoRating;
					else
						_RatingComboBox.SelectedValue = PavementPaserRatings.NoRating;
					_RatingComboBox.Enabled = false;
					_RatingComboBox.Enabled = false;
				}
				else
				{
					_RatingComboBox.SelectedValue = _History.Treatment.Reset;
					_RatingComboBox.Enabled = true;
				}

				HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _IncludeInCurveCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Marks the form on every click, even one that toggles the box back.
				HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _PurposeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(this))
				return;

			try
			{
				// Compares text forms with the stored purpose, which changes only on Save.
				// Reselecting the original value does not clear the flag.
				if (!_PurposeComboBox.SelectedValue.ToString().Equals(_History.Purpose.ToString()))

					HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _RatingDateDTP_TextChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(this))
				return;

			try
			{
				// Any text change of the date picker counts as an edit.
				HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _MemoTextBox_TextChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(this))
				return;

			try
			{
				HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _RatingComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(this))
				return;

			try
			{
				// Marks the form only when the text form differs from the record's stored rating.
				if (_RatingComboBox.SelectedValue.ToString() != _History.Rating.ToString())
					HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		private void _TreatementComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(this))
				return;

			try
			{
				// Skips a missing selection or a value that is still a whole row view instead of
				// an ID.
				if (_TreatementComboBox == null ||
									_TreatementComboBox.SelectedValue == null ||
									_TreatementComboBox.SelectedValue.ToString().Equals("System.Data.DataRowView"))
				{
					return;
				}

				short newTreatmentId = (short)_TreatementComboBox.SelectedValue;
				Treatment selectedTreatment = OMDAL.Treatment.LoadFromID(newTreatmentId);

				if (selectedTreatment == null)
					return;

				// Surface type IDs 32 and 33 always get the non-pavement NoRating, whatever the
				// treatment.
				if (_History.SurfaceType.ID == 32 || _History.SurfaceType.ID == 33)
					_RatingComboBox.SelectedValue = NonPavementPaserRatings.NoRating;
				else
				{
					// Otherwise the rating is preset to the new treatment's Reset value, cast to
					// the enum for the surface's rating type. Other rating types leave the rating
					// unchanged.
					switch (_History.SurfaceType.RatingTypeValue)
					{
						case SurfaceSubtype.RatingType.NonPavement:
							_RatingComboBox.SelectedValue = (NonPavementPaserRatings)selectedTreatment.Reset;
							break;

						case SurfaceSubtype.RatingType.Pavement:
							_RatingComboBox.SelectedValue = (PavementPaserRatings)selectedTreatment.Reset;
							break;
					}
				}

				var previousTreatmentId = _History.Treatment.ID;
				// Assigned immediately, not on Save.
				_History.Treatment = selectedTreatment;

				_TreatmentCheckBox.Visible = selectedTreatment.TypeCode == H_TreatmentType.ResurfacOrGradingOrIC ||
											 selectedTreatment.TypeCode == H_TreatmentType.Restruction;
				// Each treatment change clears the checkbox and unlocks the rating, so a reset
				// rating can be adjusted.
				_TreatmentCheckBox.Checked = false;
				_RatingComboBox.Enabled = true;

				// Reselecting the same treatment ID does not mark the form.
				if (selectedTreatment.ID != previousTreatmentId)		// if treatment changed from previous value
					HighLight(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion events

		#region methods

		/// <summary>
		/// Fills both lists inside a hush scope so selection changes do not mark the form. Call it
		/// only after _History is set.
		/// </summary>
		private void UpdateTreatment()
		{
			using (new HushHelper(this))
			{
				_RatingComboBox.DisplayMember = "Key";
				_RatingComboBox.ValueMember = "Value";
				_RatingComboBox.DataBindings.Clear();

				// The rating list's enum type follows the surface's rating type. Key is the
				// description shown and Value is the enum value. For any other rating type the
				// rating list is left unset.
				switch (_History.SurfaceType.RatingTypeValue)
				{
					case SurfaceSubtype.RatingType.NonPavement:
						{
							BindingList<KeyValuePair<String, NonPavementPaserRatings>> binding = BindingListHelper.GenerateEnumerationDescriptionBindingList<NonPavementPaserRatings>();
							_RatingComboBox.DataSource = binding;
							// The stored rating is converted through its short value into the
							// non-pavement enum so it matches the list's Value type.
							_RatingComboBox.SelectedValue = (NonPavementPaserRatings)(short)_History.Rating;
						}
						break;

					case SurfaceSubtype.RatingType.Pavement:
						{
							BindingList<KeyValuePair<String, PavementPaserRatings>> binding = BindingListHelper.GenerateEnumerationDescriptionBindingList<PavementPaserRatings>();
							_RatingComboBox.DataSource = binding;
							_RatingComboBox.SelectedValue = _History.Rating;
						}
						break;
				}

				_TreatementComboBox.DisplayMember = "Name";
				_TreatementComboBox.ValueMember = "ID";

				SortableBindingList<Treatment> treatmentBindingList = new SortableBindingList<Treatment>(_History.SurfaceType.Treatments);

				// Archived treatments are hidden, except the current treatment of an existing
				// record, which stays listed so it can still be shown and selected.
				_TreatementComboBox.DataSource = treatmentBindingList.Where(t => !t.Archived || (!_History.IsNew && _History.Treatment.ID > 0 && t.Archived && t.ID == _History.Treatment.ID)).ToList();

				_TreatementComboBox.SelectedValue = _History.Treatment.ID;
			}
		}


		/// <summary>
		/// Bold red Save and Cancel buttons signal unsaved edits. While the save button is hushed,
		/// neither the styling nor the flag changes.
		/// </summary>
		private void HighLight(bool unsaved)
		{
			if (HushHelper.IsKeyHushed(_SaveButton))
				return;

			if (unsaved)
			{
				_SaveButton.Font = new System.Drawing.Font(_SaveButton.Font, System.Drawing.FontStyle.Bold);
				_CancelButton.Font = new System.Drawing.Font(_CancelButton.Font, System.Drawing.FontStyle.Bold);
				_SaveButton.ForeColor = System.Drawing.Color.Red;
				_CancelButton.ForeColor = System.Drawing.Color.Red;
			}
			else
			{
				_SaveButton.Font = new System.Drawing.Font(_SaveButton.Font, System.Drawing.FontStyle.Regular);
				_CancelButton.Font = new System.Drawing.Font(_CancelButton.Font, System.Drawing.FontStyle.Regular);
				_SaveButton.ForeColor = System.Drawing.SystemColors.ControlText;
				_CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
			}

			_HasUnsavedChanges = unsaved;
		}


		/// <summary>
		/// Returns false after showing a message for the first failed rule, otherwise true. Save
		/// calls it before any write.
		/// </summary>
		private bool ValidateData()
		{
			// have to have rating
			if ((_RatingComboBox.SelectedValue == null || (short)_RatingComboBox.SelectedValue == 0) &&
				(!_TreatmentCheckBox.Checked &&
				_History.SurfaceType.ID != 32 &&
				_History.SurfaceType.ID != 33))
			{
				MessageBox.Show(this, "You must select a valid rating.", "Save History", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return false;
			}

			// check for duplicate on same date
			if (_RoadDataManager.CurrentSegment.HistoryList.Where(h => h.Date.Date == _History.Date.Date && h.ID != _History.ID).ToList().Count > 0)
			{
				MessageBox.Show(this, "A History record already exists for this date.", "Save History", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return false;
			}

			// Look for conditions that would violate New Construction creation
			if ((_History.Treatment.Name == NEW_CONSTRUCTION) &&
				(_RoadDataManager.CurrentSegment.HistoryList.Count > 1))
			{
				History lastRestoration;
				// With entries A then B where B is the edited record, the check compares against
				// A. When the edited record is not last, it compares against the last entry.
				if (_History.ID == (_RoadDataManager.CurrentSegment.HistoryList.Last()).ID)  // If saving existing record, must check relative to second-highest date
				{
					lastRestoration = _RoadDataManager.CurrentSegment.HistoryList.ElementAt(
					_RoadDataManager.CurrentSegment.HistoryList.Count - 2);
				}
				else
				{
					lastRestoration = _RoadDataManager.CurrentSegment.HistoryList.Last();
				}

				// An equal date passes; only a later date is rejected.
				if (_History.Date > lastRestoration.Date)
				{
					MessageBox.Show(this, "Treatment cannot be New Construction unless it predates all current Rating/Treatment History.", "Save History",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					return false;
				}
			}

			return true;
		}

		#endregion methods

		/// <summary>
		/// Wired to the Cancel button's Click. A Yes answer runs the Save handler, which may stop
		/// on validation or a declined duplicate prompt before the form is closed here with OK.
		/// </summary>
		private void HistoryEditForm_FormClosing(object sender, EventArgs e)
		{
			try
			{
				if (_HasUnsavedChanges)
				{
					if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Segment Changes",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						_SaveButton_Click(sender, e);
					}
				}
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Owns the tooltip so that Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _DeleteButton;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Label _LabelRating;
		private System.Windows.Forms.Label _LabelTreatment;
		private System.Windows.Forms.Label _LabelCurve;
		private System.Windows.Forms.Label _LabelPurpose;
		private System.Windows.Forms.ComboBox _RatingComboBox;
		private System.Windows.Forms.CheckBox _IncludeInCurveCheckBox;
		private System.Windows.Forms.ComboBox _PurposeComboBox;
		private System.Windows.Forms.Button _EditPurposeLookupButton;
		private System.Windows.Forms.Label _LabelMemo;
		private System.Windows.Forms.TextBox _MemoTextBox;
		private System.Windows.Forms.ComboBox _TreatementComboBox;
		private System.Windows.Forms.Label _LabelDate;
		private System.Windows.Forms.DateTimePicker _RatingDateDTP;
		private System.Windows.Forms.ToolTip _ToolTip;
		private System.Windows.Forms.CheckBox _TreatmentCheckBox;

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

		/// <summary>
		/// Builds the layout. Both checkboxes raise their handlers on Click rather than
		/// CheckedChanged, and Cancel's Click runs HistoryEditForm_FormClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._RatingDateDTP = new System.Windows.Forms.DateTimePicker();
			this._LabelDate = new System.Windows.Forms.Label();
			this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._DeleteButton = new System.Windows.Forms.Button();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._LabelCurve = new System.Windows.Forms.Label();
			this._LabelPurpose = new System.Windows.Forms.Label();
			this._IncludeInCurveCheckBox = new System.Windows.Forms.CheckBox();
			this._PurposeComboBox = new System.Windows.Forms.ComboBox();
			this._EditPurposeLookupButton = new System.Windows.Forms.Button();
			this._LabelMemo = new System.Windows.Forms.Label();
			this._MemoTextBox = new System.Windows.Forms.TextBox();
			this._LabelRating = new System.Windows.Forms.Label();
			this._LabelTreatment = new System.Windows.Forms.Label();
			this._TreatementComboBox = new System.Windows.Forms.ComboBox();
			this._RatingComboBox = new System.Windows.Forms.ComboBox();
			this._TreatmentCheckBox = new System.Windows.Forms.CheckBox();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._TableLayoutPanel.SuspendLayout();
			this._TableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._RatingDateDTP, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelDate, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 0, 8);
			this._TableLayoutPanel.Controls.Add(this._LabelCurve, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._LabelPurpose, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._IncludeInCurveCheckBox, 1, 4);
			this._TableLayoutPanel.Controls.Add(this._PurposeComboBox, 1, 5);
			this._TableLayoutPanel.Controls.Add(this._EditPurposeLookupButton, 2, 5);
			this._TableLayoutPanel.Controls.Add(this._LabelMemo, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._MemoTextBox, 1, 6);
			this._TableLayoutPanel.Controls.Add(this._LabelRating, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._LabelTreatment, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._TreatementComboBox, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._RatingComboBox, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._TreatmentCheckBox, 1, 2);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 9;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(492, 583);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _RatingDateDTP
			// 
			this._RatingDateDTP.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._RatingDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._RatingDateDTP.Location = new System.Drawing.Point(121, 4);
			this._RatingDateDTP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._RatingDateDTP.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this._RatingDateDTP.Name = "_RatingDateDTP";
			this._RatingDateDTP.Size = new System.Drawing.Size(180, 25);
			this._RatingDateDTP.TabIndex = 1;
			this._RatingDateDTP.TextChanged += new System.EventHandler(this._RatingDateDTP_TextChanged);
			// 
			// _LabelDate
			// 
			this._LabelDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelDate.AutoSize = true;
			this._LabelDate.Location = new System.Drawing.Point(74, 7);
			this._LabelDate.Name = "_LabelDate";
			this._LabelDate.Size = new System.Drawing.Size(41, 19);
			this._LabelDate.TabIndex = 0;
			this._LabelDate.Text = "Date:";
			// 
			// _TableLayoutPanelButtons
			// 
			this._TableLayoutPanelButtons.AutoSize = true;
			this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelButtons.ColumnCount = 4;
			this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelButtons, 3);
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 3, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._SaveButton, 2, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._DeleteButton, 0, 1);
			this._TableLayoutPanelButtons.Controls.Add(this._DividerPanel, 0, 0);
			this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 526);
			this._TableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
			this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
			this._TableLayoutPanelButtons.RowCount = 2;
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelButtons.Size = new System.Drawing.Size(492, 57);
			this._TableLayoutPanelButtons.TabIndex = 14;
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(424, 16);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._CancelButton.Size = new System.Drawing.Size(65, 37);
			this._CancelButton.TabIndex = 3;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this.HistoryEditForm_FormClosing);
			// 
			// _SaveButton
			// 
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.Location = new System.Drawing.Point(365, 16);
			this._SaveButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SaveButton.Size = new System.Drawing.Size(53, 37);
			this._SaveButton.TabIndex = 2;
			this._SaveButton.Text = "Save";
			this._SaveButton.ForeColor = System.Drawing.SystemColors.HighlightText;
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.AutoSize = true;
			this._DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DeleteButton.Location = new System.Drawing.Point(3, 16);
			this._DeleteButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._DeleteButton.Size = new System.Drawing.Size(64, 37);
			this._DeleteButton.TabIndex = 1;
			this._DeleteButton.Text = "Delete";
			this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanelButtons.SetColumnSpan(this._DividerPanel, 4);
			this._DividerPanel.Location = new System.Drawing.Point(3, 4);
			this._DividerPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(486, 4);
			this._DividerPanel.TabIndex = 0;
			// 
			// _LabelCurve
			// 
			this._LabelCurve.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelCurve.AutoSize = true;
			this._LabelCurve.Location = new System.Drawing.Point(3, 131);
			this._LabelCurve.Name = "_LabelCurve";
			this._LabelCurve.Size = new System.Drawing.Size(112, 19);
			this._LabelCurve.TabIndex = 7;
			this._LabelCurve.Text = "Include In Curve:";
			// 
			// _LabelPurpose
			// 
			this._LabelPurpose.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelPurpose.AutoSize = true;
			this._LabelPurpose.Location = new System.Drawing.Point(53, 159);
			this._LabelPurpose.Name = "_LabelPurpose";
			this._LabelPurpose.Size = new System.Drawing.Size(62, 19);
			this._LabelPurpose.TabIndex = 9;
			this._LabelPurpose.Text = "Purpose:";
			// 
			// _IncludeInCurveCheckBox
			// 
			this._IncludeInCurveCheckBox.AutoSize = true;
			this._IncludeInCurveCheckBox.Location = new System.Drawing.Point(121, 134);
			this._IncludeInCurveCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._IncludeInCurveCheckBox.Name = "_IncludeInCurveCheckBox";
			this._IncludeInCurveCheckBox.Size = new System.Drawing.Size(15, 14);
			this._IncludeInCurveCheckBox.TabIndex = 8;
			this._IncludeInCurveCheckBox.UseVisualStyleBackColor = true;
			this._IncludeInCurveCheckBox.Click += new System.EventHandler(this._IncludeInCurveCheckBox_CheckedChanged);
			// 
			// _PurposeComboBox
			// 
			this._PurposeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._PurposeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._PurposeComboBox.FormattingEnabled = true;
			this._PurposeComboBox.Location = new System.Drawing.Point(121, 156);
			this._PurposeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._PurposeComboBox.Name = "_PurposeComboBox";
			this._PurposeComboBox.Size = new System.Drawing.Size(358, 25);
			this._PurposeComboBox.TabIndex = 10;
			this._PurposeComboBox.SelectedIndexChanged += new System.EventHandler(this._PurposeComboBox_SelectedIndexChanged);
			// 
			// _EditPurposeLookupButton
			// 
			this._EditPurposeLookupButton.AutoSize = true;
			this._EditPurposeLookupButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._EditPurposeLookupButton.Location = new System.Drawing.Point(483, 153);
			this._EditPurposeLookupButton.Margin = new System.Windows.Forms.Padding(1);
			this._EditPurposeLookupButton.Name = "_EditPurposeLookupButton";
			this._EditPurposeLookupButton.Padding = new System.Windows.Forms.Padding(1);
			this._EditPurposeLookupButton.Size = new System.Drawing.Size(8, 8);
			this._EditPurposeLookupButton.TabIndex = 11;
			this._ToolTip.SetToolTip(this._EditPurposeLookupButton, "Add/Edit Rating Purpose Lookup Values");
			this._EditPurposeLookupButton.UseVisualStyleBackColor = true;
			this._EditPurposeLookupButton.Click += new System.EventHandler(this._EditPurposeLookupButton_Click);
			// 
			// _LabelMemo
			// 
			this._LabelMemo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._LabelMemo.AutoSize = true;
			this._LabelMemo.Location = new System.Drawing.Point(63, 189);
			this._LabelMemo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this._LabelMemo.Name = "_LabelMemo";
			this._LabelMemo.Size = new System.Drawing.Size(52, 19);
			this._LabelMemo.TabIndex = 12;
			this._LabelMemo.Text = "Memo:";
			// 
			// _MemoTextBox
			// 
			this._MemoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MemoTextBox.Location = new System.Drawing.Point(121, 189);
			this._MemoTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._MemoTextBox.Multiline = true;
			this._MemoTextBox.Name = "_MemoTextBox";
			this._MemoTextBox.Size = new System.Drawing.Size(358, 107);
			this._MemoTextBox.TabIndex = 13;
			this._MemoTextBox.TextChanged += new System.EventHandler(this._MemoTextBox_TextChanged);
			// 
			// _LabelRating
			// 
			this._LabelRating.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelRating.AutoSize = true;
			this._LabelRating.Location = new System.Drawing.Point(64, 104);
			this._LabelRating.Name = "_LabelRating";
			this._LabelRating.Size = new System.Drawing.Size(51, 19);
			this._LabelRating.TabIndex = 5;
			this._LabelRating.Text = "Rating:";
			// 
			// _LabelTreatment
			// 
			this._LabelTreatment.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelTreatment.AutoSize = true;
			this._LabelTreatment.Location = new System.Drawing.Point(41, 40);
			this._LabelTreatment.Name = "_LabelTreatment";
			this._LabelTreatment.Size = new System.Drawing.Size(74, 19);
			this._LabelTreatment.TabIndex = 2;
			this._LabelTreatment.Text = "Treatment:";
			// 
			// _TreatementComboBox
			// 
			this._TreatementComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TreatementComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._TreatementComboBox.FormattingEnabled = true;
			this._TreatementComboBox.Location = new System.Drawing.Point(121, 37);
			this._TreatementComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._TreatementComboBox.Name = "_TreatementComboBox";
			this._TreatementComboBox.Size = new System.Drawing.Size(358, 25);
			this._TreatementComboBox.TabIndex = 3;
			this._TreatementComboBox.SelectedIndexChanged += new System.EventHandler(this._TreatementComboBox_SelectedIndexChanged);
			// 
			// _RatingComboBox
			// 
			this._RatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._RatingComboBox.FormattingEnabled = true;
			this._RatingComboBox.Location = new System.Drawing.Point(121, 101);
			this._RatingComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._RatingComboBox.Name = "_RatingComboBox";
			this._RatingComboBox.Size = new System.Drawing.Size(180, 25);
			this._RatingComboBox.TabIndex = 6;
			this._RatingComboBox.SelectedIndexChanged += new System.EventHandler(this._RatingComboBox_SelectedIndexChanged);
			// 
			// _TreatmentCheckBox
			// 
			this._TreatmentCheckBox.AutoSize = true;
			this._TreatmentCheckBox.Location = new System.Drawing.Point(121, 70);
			this._TreatmentCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._TreatmentCheckBox.Name = "_TreatmentCheckBox";
			this._TreatmentCheckBox.Size = new System.Drawing.Size(225, 23);
			this._TreatmentCheckBox.TabIndex = 4;
			this._TreatmentCheckBox.Text = "Treatment does not affect rating";
			this._TreatmentCheckBox.UseVisualStyleBackColor = true;
			this._TreatmentCheckBox.Visible = false;
			this._TreatmentCheckBox.Click += new System.EventHandler(this._TreatmentCheckBox_CheckedChanged);
			// 
			// HistoryEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(492, 583);
			this.Controls.Add(this._TableLayoutPanel);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = Properties.Resources.history_icon;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HistoryEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Rating/Treatment";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._TableLayoutPanelButtons.ResumeLayout(false);
			this._TableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
