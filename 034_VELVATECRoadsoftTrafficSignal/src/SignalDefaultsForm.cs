/*
 * Lets the user view and edit per-device signal default records in a property grid, and set which
 * record is used for new signals. Load reads the use-as-new record and the use-defaults flag,
 * picks a device (the smallest positive device code when the constructor got 0), builds a
 * SignalDefault for it and fills the grid. Grid button, hyperlink and value-change handlers either
 * change the shared _SignalDefault field or replace it, and then rebuild every row through
 * PopulateDefaultsGrid. Lens and direction-face choices live on the record as comma-separated code
 * lists, which the grid expands into one row per code.
 */
namespace VELVATEC.Roadsoft.TrafficSignal
{
	using DALRINOR.Common.DB.PCL;
	using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.Utils;
	using DALRINOR.SmartPropertyGrid;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Windows.Forms;
	using VELVATEC.Common.DB;
	using VELVATEC.Roadsoft.Core;
	using VELVATEC.Roadsoft.Shared;
	using VELVATEC.Roadsoft.TrafficSignal.OM;
	using VisualHint.SmartPropertyGrid;

	public partial class SignalDefaultsForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Shown in _NewSignalDefault when no record is flagged use-as-new; the designer also uses
		/// it as the box's starting text.
		/// </summary>
		internal const string NONE_DEFINED = "New Signal Default:  None defined";
		internal const string USING_DEFAULTS = "Using Defaults";
		/// <summary>
		/// Pixel widths for _Use that go with its two captions; SetUseDefault and _Use_Click always
		/// set the caption and width together.
		/// </summary>
		internal const int USING_WIDTH = 90;
		internal const string CLICK_TO_USE = "Click to Use Defaults";
		internal const int TOUSE_WIDTH = 118;

		/// <summary>
		/// The record being edited; grid rows bind to it by property name, so after replacing it
		/// PopulateDefaultsGrid must run to rebind. It stays null until Load runs.
		/// </summary>
		private SignalDefault _SignalDefault;
		/// <summary>
		/// Device code passed to the constructor; 0 makes Load replace it with the result of
		/// GetDefaultSignal.
		/// </summary>
		private short _DeviceID;

		/// <summary>
		/// Fixed rows get negative ids so they cannot clash with lens and direction rows, which are
		/// numbered 1, 2, 3…, or with category and hyperlink rows, which use 0.
		/// </summary>
		private enum PropertyIDs
		{
			SignalType = -1,
			Category = -2,
			DeviceID = -3,
			UseAsNewSignal = -4,
			DateOpr = -5,
			SigMtrNo = -6,
			Mfr = -7,
			Model = -8,
			TrafCtl = -9,
			LensDate = -10
		};

		/// <summary>
		/// Only wires up the grid and button images; nothing is loaded until the Load event, so
		/// _SignalDefault is still null here.
		/// </summary>
		public SignalDefaultsForm(short deviceID)
		{
			this.InitializeComponent();

			this._Clear.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			this._Delete.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;

			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			this._DeviceID = deviceID;

			this._SmartPropertyGrid.InPlaceCtrlVisible += this._SmartPropertyGrid_InPlaceCtrlVisible;
			this._SmartPropertyGrid.PropertyButtonClicked += this._SmartPropertyGrid_PropertyButtonClicked;
		}

		/// <summary>
		/// Clears the use-as-new flag through a parameterless procedure call, not only for the
		/// shown device, then resets the label and disables Clear. It also unticks the grid row
		/// when the grid has one, so the row matches the database.
		/// </summary>
		private void _Clear_Click(object sender, EventArgs e)
		{
			try
			{
				DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_DeleteUseAsNew", null);
				this._NewSignalDefault.Text = NONE_DEFINED;
				this._Clear.Enabled = false;

				var propEnum = this._SmartPropertyGrid.FindProperty((int)SignalDefaultsForm.PropertyIDs.UseAsNewSignal);
				if (propEnum.Property != null)
				{
					propEnum.Property.Value.SetValue(false);
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// Hands deletion of the current record to SignalDefault; any error is shown to the user
		/// and the form stays open.
		/// </summary>
		private void _Delete_Click(object sender, EventArgs e)
		{
            try
            {
				this._SignalDefault.Delete();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
		}
		/// <summary>
		/// CheckApplies only warns and never stops the save. Save stays disabled until the next
		/// grid change turns it back on. The label is refreshed only when this record is the
		/// use-as-new one.
		/// </summary>
		private void _Save_Click(object sender, EventArgs e)
		{
			try
			{
				this.CheckApplies();

				this._SignalDefault.Save();
				this._Save.Enabled = false;

				if (this._SignalDefault.UseAsNewSignal)
					this.SetNewSignalDefault();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		private void _Use_Click(object sender, EventArgs e)
		{
			try
			{
				if (this._Use.Text == USING_DEFAULTS)
				{
					DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_UpdateUseDefaults", new object[] { "@Use", false });
					this._Use.Text = CLICK_TO_USE;
					this._Use.Width = TOUSE_WIDTH;
				}
				else
				{
					DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_UpdateUseDefaults", new object[] { "@Use", true });
					this._Use.Text = USING_DEFAULTS;
					this._Use.Width = USING_WIDTH;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// The order matters: _DeviceID must be settled before the SignalDefault is built, and
		/// PopulateDefaultsGrid reads _SignalDefault, so it has to come after.
		/// </summary>
		private void SignalDefaultsForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.SetNewSignalDefault();

				this.SetUseDefault();

				if (this._DeviceID == 0)
				{
					this.GetDefaultSignal();
				}

				this._SignalDefault = new SignalDefault(this._DeviceID);

				this.PopulateDefaultsGrid();

				// A non-positive device id means there is no record to delete, so Delete starts
				// disabled.
				if (this._SignalDefault.DeviceID <= 0)
                {
					this._Delete.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Opens ActivityForm to add a lens or direction face for the device whose id
		/// PopulateDefaultsGrid stored in the Signal Type row's Comment. It then reloads the
		/// SignalDefault so the new item shows. SPdef keeps the old instance so the user's unsaved
		/// scalar edits can be copied onto the reloaded one.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				short deviceID;
				// If the parse fails, deviceID stays 0.
				short.TryParse(this._SmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType).Property.Comment, out deviceID);

				var SPdef = this._SignalDefault;
				switch (e.PropertyEnum.Property.Tag.ToString())
				{
					case "AddDirFaces":
						using (ActivityForm af = new ActivityForm(ActivityFormLoad.DefaultDirectionAdd, deviceID))
						{
							af.ShowDialog(this);
						}

						if (this._SignalDefault != null)
							this._SignalDefault = null;

						this._SignalDefault = new SignalDefault(deviceID);
						break;
					case "AddLens":
						using (ActivityForm af = new ActivityForm(ActivityFormLoad.DefaultLensAdd, deviceID))
						{
							af.ShowDialog(this);
						}

						if (this._SignalDefault != null)
							this._SignalDefault = null;

						this._SignalDefault = new SignalDefault(deviceID);
						break;
					default:
						break;
				}
				// Puts the pending edits back after the reload. For any other tag no reload
				// happened, and these lines assign the record's values to itself.
				this._SignalDefault.UseAsNewSignal = SPdef.UseAsNewSignal;
				this._SignalDefault.DateIntoOpr = SPdef.DateIntoOpr;
				this._SignalDefault.LensDate = SPdef.LensDate;
				this._SignalDefault.Manufacturer = SPdef.Manufacturer;
				this._SignalDefault.ModelNo = SPdef.ModelNo;
				this._SignalDefault.SignalMeterNo = SPdef.SignalMeterNo;
				this._SignalDefault.TrafCtlOrderNo = SPdef.TrafCtlOrderNo;
				this.PopulateDefaultsGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// Sets the caption of the in-place button: "Delete" for properties whose name starts with
		/// "Lens" or "Direction", "Edit" for all others.
		/// </summary>
		private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
		{
			if (e.InPlaceCtrl is PropInPlaceButton)
			{
				string propertyName = this._SmartPropertyGrid.SelectedPropertyEnumerator.Property.Name.ToString();
				if (propertyName.StartsWith("Lens", StringComparison.Ordinal) || propertyName.StartsWith("Direction", StringComparison.Ordinal))
				{
					(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Delete";
				}
				else
                {
					(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
				}
			}
		}
		/// <summary>
		/// Dispatches on the Tag string that PopulateDefaultsGrid gave each row; a row with no tag
		/// becomes "" and matches no case, so only the Save/Delete state below is updated.
		/// </summary>
		private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
		{
			try
			{
				var tag = "";
				if (e.PropertyEnum.Property.Tag != null)
					tag = e.PropertyEnum.Property.Tag.ToString();

				switch (tag)
				{
					case "SignalType":
						{
							// Seeds a DeviceCategory with the current device id and the
							// descriptions from the grid, then shows the chooser and reads SC's
							// Device, Category and DeviceID back afterwards.
							short devID = 0;
							string vDev = "";
							string vCat = "";

							var propEnum = this._SmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType);
							if (propEnum.Property != null)
							{
                                vDev = propEnum.Property.Value.GetValue().ToString();

								short.TryParse(propEnum.Property.Comment, out devID);
							}

							propEnum = this._SmartPropertyGrid.FindProperty((int)PropertyIDs.Category);
							if (propEnum.Property != null)
							{
								vCat = propEnum.Property.Value.GetValue().ToString();
							}

							DeviceCategory SC = new DeviceCategory(devID,vDev, vCat, "", "", false, false, false);

							using (DeviceCategoryListForm DCL = new DeviceCategoryListForm(SC, 0))
							{
								DCL.ShowDialog(this);
							}

							propEnum = this._SmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType);
							if (propEnum.Property != null)
							{
								propEnum.Property.Value.SetValue(SC.Device);
							}

							propEnum = this._SmartPropertyGrid.FindProperty((int)PropertyIDs.Category);
							propEnum.Property.Value.SetValue(SC.Category);

							// A different device loads that device's record in place of the
							// current one, so unsaved edits on the old record are dropped and the
							// grid is rebuilt.
							if (devID != SC.DeviceID)
							{
								SignalDefault SD = new SignalDefault(SC.DeviceID);
								this._SignalDefault = SD;

								this.PopulateDefaultsGrid();
							}

							break;
						}
					case "DirFaces":
						// Any answer other than No goes ahead.
						if (MessageBox.Show(this, "Delete this Direction Faces Default item?", "Delete Direction Faces Default", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
						{
							// The row's displayed abbreviation is matched against DirFacesLookup;
							// the last match wins, and with no match codeToRemove stays 0.
							var item = this._SmartPropertyGrid.SelectedPropertyEnumerator.Property.Value.DisplayString.ToString();
							int codeToRemove = 0;
							for (int i = 0; i < Lookups.DirFacesLookup.Count; i++)
							{
								if (Lookups.DirFacesLookup[i].Abbreviation == item)
								{
									codeToRemove = Lookups.DirFacesLookup[i].ID;
								}
							}
							// Removes every entry equal to the code, comparing trimmed text. For
							// example, the list "3,7,3" with code 3 becomes "7".
							string result = string.Join(",", _SignalDefault.DirFacesCsvList.Split(',').Where(v => { return v.Trim() != codeToRemove.ToString(); }));
							this._SignalDefault.DirFacesCsvList = result;
							this._SignalDefault.UpdateDirFaces();
							this.PopulateDefaultsGrid();
						}
						else
						{
							// Returning here skips the Save/Delete enable step at the end.
							return;
						}
						break;
					case "Lens":
						if (MessageBox.Show(this, "Delete this Lens Default item?", "Delete Lens Default", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
						{
							var item = this._SmartPropertyGrid.SelectedPropertyEnumerator.Property.Value.DisplayString.ToString();
							int codeToRemove = 0;
							for (int i = 0; i < Lookups.LightStyleLookup.Count; i++)
							{
								if (Lookups.LightStyleLookup[i].Abbreviation == item)
								{
									codeToRemove = Lookups.LightStyleLookup[i].ID;
								}
							}
							// Uses the same removal as direction faces, but with codes from
							// LightStyleLookup.
							string result = string.Join(",", this._SignalDefault.LensCsvList.Split(',').Where(v => { return v.Trim() != codeToRemove.ToString(); }));
							this._SignalDefault.LensCsvList = result;
						}
						else
						{
							return;
						}
						// Only reached after a Yes, because No returns above.
						this._SignalDefault.UpdateLens();
						this.PopulateDefaultsGrid();
						break;
				}

				// Save and Delete are enabled only for a positive device id; PropertyChanged
				// applies the same rule.
				if (this._SignalDefault.DeviceID > 0)
				{
					this._Save.Enabled = true;
					this._Delete.Enabled = true;
				}
                else
                {
					this._Save.Enabled = false;
					this._Delete.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// Runs after any grid edit. It sets the button state, raises dates before 1900 to 1 Jan
		/// 1900, writes an edited lens date back to the record, and then rebuilds the grid.
		/// </summary>
		private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (this._SignalDefault.DeviceID > 0)
				{
					this._Save.Enabled = true;
					this._Delete.Enabled = true;
				}
				else
                {
					this._Save.Enabled = false;
					this._Delete.Enabled = false;
				}

				DateTime res;
				// The year test is what catches values such as DateTime.MinValue (year 1), which
				// becomes 1/1/1900.
				if (!DateTime.TryParse(this._SignalDefault.DateIntoOpr.ToString(), out res) || this._SignalDefault.DateIntoOpr.Year < 1900)
				{
					this._SignalDefault.DateIntoOpr = DateTime.Parse("1/1/1900 12:00:00 AM");
				}
				if (!DateTime.TryParse(this._SignalDefault.LensDate.ToString(), out res) || this._SignalDefault.LensDate.Year < 1900)
				{
					this._SignalDefault.LensDate = DateTime.Parse("1/1/1900 12:00:00 AM");
				}

				// The Lens Effective Date row has tag "Lens" and a fixed id, so its displayed text
				// is parsed into the record's LensDate here.
				if (this._SmartPropertyGrid.SelectedPropertyEnumerator.Property.Tag != null && this._SmartPropertyGrid.SelectedPropertyEnumerator.Property.Tag.ToString() == "Lens")
				{
					SignalDefault SD = new SignalDefault(this._SignalDefault.DeviceID);
					SD.DeviceID = this._SignalDefault.DeviceID;
					SD.LensCsvList = this._SignalDefault.LensCsvList;
					if (e.PropertyEnum.Property.Id == (int)SignalDefaultsForm.PropertyIDs.LensDate)
					{
						this._SignalDefault.LensDate = DateTime.Parse(e.PropertyEnum.Property.Value.DisplayString.ToString());
					}
					SD.LensDate = this._SignalDefault.LensDate;
				}

				// The rebuild makes the grid show any dates changed above.
				this.PopulateDefaultsGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Shows warnings only. When both lists apply and both are empty, the combined warning is
		/// shown and the method returns so the two single warnings are not also shown. For example,
		/// with DirFacesApplies true, LensApplies false and no direction faces, only "Direction
		/// Faces Applies" appears.
		/// </summary>
		private void CheckApplies()
		{
			DeviceCategory doesItApply = new DeviceCategory(this._SignalDefault.DeviceID);
			if (doesItApply.DirFacesApplies && doesItApply.LensApplies && _SignalDefault.DirFacesCsvList.Length == 0 && _SignalDefault.LensCsvList.Length == 0)
			{
				MessageBox.Show("Warning:  Both Direction Faces and Lens apply to this device, but none are selected. " + Environment.NewLine + Environment.NewLine + "Data will be saved.", "Direction Faces and Lens Apply", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (doesItApply.DirFacesApplies && _SignalDefault.DirFacesCsvList.Length == 0)
			{
				MessageBox.Show("Warning:  Direction Faces applies to this device, but none are selected. " + Environment.NewLine + Environment.NewLine + "Data will be saved.", "Direction Faces Applies", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			if (doesItApply.LensApplies && _SignalDefault.LensCsvList.Length == 0)
			{
				MessageBox.Show("Warning:  Lens applies to this device, but none are selected. " + Environment.NewLine + Environment.NewLine + "Data will be saved.", "Lens Applies", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Takes the smallest positive Code from zlkSIGNAL_Device. On any error the message is
		/// shown and _DeviceID keeps its old value.
		/// </summary>
		private void GetDefaultSignal()
		{
			try
			{
				this._DeviceID = Convert.ToInt16(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select  Min(Code) from zlkSIGNAL_Device where Code>0"));
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// Clears the grid and rebuilds every row from _SignalDefault. Bound rows name
		/// SignalDefault properties by string, such as "DeviceDescr" and "UseAsNewSignal", so those
		/// strings must match the property names.
		/// </summary>
		private void PopulateDefaultsGrid()
		{
			this._SmartPropertyGrid.Clear();

			var Category1Enum = this._SmartPropertyGrid.AppendRootCategory(0, "Signal Choice");
			var ent = this._SmartPropertyGrid.AppendProperty(Category1Enum, (int)PropertyIDs.SignalType, "Signal Type", this._SignalDefault, "DeviceDescr", "Desciption of this signal.");
			ent.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
			// Comment holds the device id as text; the button and hyperlink handlers parse it
			// back. Both this row and Category are tagged "SignalType", so either button opens the
			// device chooser.
			ent.Property.Comment = this._SignalDefault.DeviceID.ToString();
			ent.Property.Tag = "SignalType";
			var ent2 = this._SmartPropertyGrid.AppendProperty(Category1Enum, (int)PropertyIDs.Category, "Category", this._SignalDefault, "CategoryDescr", "Category of signal.");
			ent2.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
			ent2.Property.Comment = this._SignalDefault.DeviceID.ToString();
			ent2.Property.Tag = "SignalType";
			var ent4 = this._SmartPropertyGrid.AppendProperty(Category1Enum, (int)PropertyIDs.UseAsNewSignal, "Use as new Signal?", this._SignalDefault, "UseAsNewSignal", "When adding a signal and no signal type is selected, use this as the default.");
			// Shows the boolean as Yes/No in place of True/False.
			ent4.Property.Value.ResetDisplayedValues(true, true, "Yes",false, "No");

			var Category2Enum = this._SmartPropertyGrid.AppendRootCategory(0, "Signal Specifications");

			this._SmartPropertyGrid.AppendProperty(Category2Enum, (int)PropertyIDs.DateOpr, "Date Into Operation", this._SignalDefault, "DateIntoOpr", "The date the signal was put into operation.");

			var lens = this._SmartPropertyGrid.AppendSubCategory(Category2Enum, 0, "Lens");

			// Lens rows appear only when the list is non-empty; the Add Lens link below is always
			// added.
			if (this._SignalDefault.LensCsvList.Length > 0)
			{
				DateTime tm;
				byte loop = 1;

				if (!DateTime.TryParse(this._SignalDefault.DateIntoOpr.ToString(), out tm) || this._SignalDefault.DateIntoOpr.Year < 1900)
				{
					this._SignalDefault.DateIntoOpr = DateTime.Parse("1/1/1900 12:00:00 AM");
				}

				// This row holds the lens date itself rather than binding to the record;
				// PropertyChanged writes edits back to LensDate.
				this._SmartPropertyGrid.AppendManagedProperty(lens, (int)PropertyIDs.LensDate, "Lens Effective Date", typeof(DateTime), this._SignalDefault.LensDate, "Date the signal lens was put into operation.").Property.Tag = "Lens";

				// Every entry must parse as a byte, 0–255; an empty entry, such as one left by a
				// trailing comma, throws, and the caller's handler reports it. For example, "4,12"
				// gives rows Lens 1 and Lens 2.
				IEnumerable<byte> items = this._SignalDefault.LensCsvList.Split(',').Select(val => byte.Parse(val));
				foreach (byte value in items)
				{
					// Runs one query per code to fetch its abbreviation from zlkSIGNAL_LightStyle.
					object RV = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Abbreviation from zlkSIGNAL_LightStyle Where Code = @num", new object[] { "@num", value });

					// loop is both the row id and the number in the label, starting at 1, which
					// keeps these rows apart from the negative fixed ids.
					var entLens = this._SmartPropertyGrid.AppendManagedProperty(lens, loop, "Lens " + loop.ToString(), typeof(string), RV.ToString(), "Style of lens for the signal.");
					entLens.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
					entLens.Property.Tag = "Lens";
					loop++;
				}
			}

			// The Tag picks the ActivityForm mode in the hyperlink handler.
			var ent5 = this._SmartPropertyGrid.AppendHyperLinkProperty(lens, 0, "Add Lens...", "Create a lens for the signal default.");
			ent5.Property.Tag = "AddLens";

			var direcs = this._SmartPropertyGrid.AppendSubCategory(Category2Enum, 0, "Direction Faces");

			if (this._SignalDefault.DirFacesCsvList.Length > 0)
			{
				// Same expansion as the lens rows, using codes from zlkSIGNAL_DirFaces and rows
				// tagged "DirFaces".
				IEnumerable<byte> items = this._SignalDefault.DirFacesCsvList.Split(',').Select(val => byte.Parse(val));
				byte loop = 1;
				foreach (byte value in items)
				{
					object RV = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Abbreviation from zlkSIGNAL_DirFaces Where Code = @num", new object[] { "@num", value });

					var entDir = this._SmartPropertyGrid.AppendManagedProperty(direcs, loop, "Direction " + loop.ToString(), typeof(string), RV.ToString(), "Direction the signal faces.");
					entDir.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
					entDir.Property.Tag = "DirFaces";
					loop++;
				}
			}
			var ent6 = this._SmartPropertyGrid.AppendHyperLinkProperty(direcs, 0, "Add Direction Faces...", "Add a direction faces for the signal default.");
			ent6.Property.Tag = "AddDirFaces";

			this._SmartPropertyGrid.AppendProperty(Category2Enum, (int)PropertyIDs.SigMtrNo, "Signal Meter Number", this._SignalDefault, "SignalMeterNo", "Full or partial meter number specific to the signal");

			this._SmartPropertyGrid.AppendProperty(Category2Enum, (int)PropertyIDs.Model, "Model Number", this._SignalDefault, "ModelNo", "Model number of the signal.");

			// Manufacturer is offered as a choice from ManufacturerLookup.
			this._SmartPropertyGrid.AppendProperty(Category2Enum, (int)PropertyIDs.Mfr, "Manufacturer", this._SignalDefault, "Manufacturer", "Who manufactured this signal.", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, Lookups.ManufacturerLookup.ToArray()));

			this._SmartPropertyGrid.AppendProperty(Category2Enum, (int)PropertyIDs.TrafCtl, "Traffic Control Order Number", this._SignalDefault, "TrafCtlOrderNo", "Traffic Control Order number for the signal.");

			// Called after every row is added, so the label column fits all the labels.
			this._SmartPropertyGrid.AdjustLabelColumn();

			this._SmartPropertyGrid.Refresh();
		}
		/// <summary>
		/// Fills the label from the use-as-new row as "New Signal Default:  &lt;device&gt; -
		/// &lt;category&gt;" and enables Clear; when there is no such row, it shows NONE_DEFINED
		/// and disables Clear.
		/// </summary>
		private void SetNewSignalDefault()
		{
			try
			{
				DataRow useAsNew = DALUtils.Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_GetUseAsNew", null);
				if (useAsNew != null)
				{
					this._NewSignalDefault.Text = ("New Signal Default:  " + useAsNew["DevDescription"].ToString() + " - " + useAsNew["CatDescription"].ToString());
					this._Clear.Enabled = true;
				}
				else
				{
					this._NewSignalDefault.Text = NONE_DEFINED;
					this._Clear.Enabled = false;
				}				
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		/// <summary>
		/// The caption shows "Using Defaults" if any SIGNAL_Defaults row has UseDefaults=1, and
		/// otherwise "Click to Use Defaults".
		/// </summary>
		private void SetUseDefault()
		{
			try
			{
				DataRow dr = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select UseDefaults From SIGNAL_Defaults Where UseDefaults=1", null);
				if (dr != null)
                {
					this._Use.Text = USING_DEFAULTS;
					this._Use.Width = USING_WIDTH;
				}
                else
                {
					this._Use.Text = CLICK_TO_USE;
					this._Use.Width = TOUSE_WIDTH;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
	}
}

namespace VELVATEC.Roadsoft.TrafficSignal
{
	using System.Windows.Forms;

	partial class SignalDefaultsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases designer components only when disposing from managed code.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalDefaultsForm));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._NewSignalDefault = new System.Windows.Forms.TextBox();
			this._FlowLayoutPanel_top = new System.Windows.Forms.FlowLayoutPanel();
			this._Use = new System.Windows.Forms.Button();
			this._Clear = new System.Windows.Forms.Button();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._Delete = new System.Windows.Forms.Button();
			this._Save = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.tableLayoutPanel.SuspendLayout();
			this._FlowLayoutPanel_top.SuspendLayout();
			this._FlowLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel.ColumnCount = 4;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.Controls.Add(this._NewSignalDefault, 0, 0);
			this.tableLayoutPanel.Controls.Add(this._FlowLayoutPanel_top, 2, 1);
			this.tableLayoutPanel.Controls.Add(this._Clear, 0, 1);
			this.tableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 3);
			this.tableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 2);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 4;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.Size = new System.Drawing.Size(381, 533);
			this.tableLayoutPanel.TabIndex = 1;
			// 
			// _NewSignalDefault
			// 
			this._NewSignalDefault.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel.SetColumnSpan(this._NewSignalDefault, 4);
			this._NewSignalDefault.Dock = System.Windows.Forms.DockStyle.Fill;
			this._NewSignalDefault.Enabled = false;
			this._NewSignalDefault.Location = new System.Drawing.Point(3, 3);
			this._NewSignalDefault.Name = "_NewSignalDefault";
			this._NewSignalDefault.Size = new System.Drawing.Size(375, 20);
			this._NewSignalDefault.TabIndex = 38;
			this._NewSignalDefault.Text = SignalDefaultsForm.NONE_DEFINED;
			// 
			// _FlowLayoutPanel_top
			// 
			this.tableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel_top, 2);
			this._FlowLayoutPanel_top.Controls.Add(this._Use);
			this._FlowLayoutPanel_top.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FlowLayoutPanel_top.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel_top.Location = new System.Drawing.Point(230, 19);
			this._FlowLayoutPanel_top.Margin = new System.Windows.Forms.Padding(1);
			this._FlowLayoutPanel_top.Name = "_FlowLayoutPanel_top";
			this._FlowLayoutPanel_top.Size = new System.Drawing.Size(150, 34);
			this._FlowLayoutPanel_top.TabIndex = 42;
			this._FlowLayoutPanel_top.WrapContents = false;
			// 
			// _Use
			// 
			this._Use.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._Use.AutoSize = true;
			this._Use.Location = new System.Drawing.Point(29, 3);
			this._Use.Name = "_Use";
			this._Use.Padding = new System.Windows.Forms.Padding(1);
			this._Use.Size = new System.Drawing.Size(SignalDefaultsForm.TOUSE_WIDTH, 30);
			this._Use.TabIndex = 40;
			this._Use.Text = SignalDefaultsForm.CLICK_TO_USE;
			this._Use.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._Use.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._Use.UseVisualStyleBackColor = true;
			this._Use.Click += new System.EventHandler(this._Use_Click);
			// 
			// _Clear
			// 
			this._Clear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this._Clear.AutoSize = true;
			this._Clear.Enabled = false;
			this._Clear.Location = new System.Drawing.Point(3, 21);
			this._Clear.Name = "_Clear";
			this._Clear.Padding = new System.Windows.Forms.Padding(1);
			this._Clear.Size = new System.Drawing.Size(121, 30);
			this._Clear.TabIndex = 39;
			this._Clear.Text = "Clear New Default";
			this._Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._Clear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._Clear.UseVisualStyleBackColor = true;
			this._Clear.Click += new System.EventHandler(this._Clear_Click);
			// 
			// _FlowLayoutPanel
			// 
			this.tableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 4);
			this._FlowLayoutPanel.Controls.Add(this._Delete);
			this._FlowLayoutPanel.Controls.Add(this._Save);
			this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(1, 499);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(379, 33);
			this._FlowLayoutPanel.TabIndex = 41;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _Delete
			// 
			this._Delete.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._Delete.AutoSize = true;
			this._Delete.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Delete.Location = new System.Drawing.Point(306, 3);
			this._Delete.Name = "_Delete";
			this._Delete.Padding = new System.Windows.Forms.Padding(1);
			this._Delete.Size = new System.Drawing.Size(70, 30);
			this._Delete.TabIndex = 36;
			this._Delete.Text = "Delete";
			this._Delete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._Delete.UseVisualStyleBackColor = true;
			this._Delete.Click += new System.EventHandler(this._Delete_Click);
			// 
			// _Save
			// 
			this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._Save.AutoSize = true;
			this._Save.Enabled = false;
			this._Save.Location = new System.Drawing.Point(226, 3);
			this._Save.Name = "_Save";
			this._Save.Padding = new System.Windows.Forms.Padding(1);
			this._Save.Size = new System.Drawing.Size(74, 30);
			this._Save.TabIndex = 37;
			this._Save.Text = "Save";
			this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._Save.UseVisualStyleBackColor = true;
			this._Save.Click += new System.EventHandler(this._Save_Click);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 4);
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 57);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Grid;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(375, 438);
			this._SmartPropertyGrid.TabIndex = 34;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.PropertyValueAlwaysInplace;
			this._SmartPropertyGrid.Text = "Support Defaults";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.NotTruncatedValuesOnly;
			this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
			this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
			// 
			// SignalDefaultsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(381, 533);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignalDefaultsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TabText = "Signal Defaults";
			this.Text = "Signal Defaults";
			this.Load += new System.EventHandler(this.SignalDefaultsForm_Load);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this._FlowLayoutPanel_top.ResumeLayout(false);
			this._FlowLayoutPanel_top.PerformLayout();
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private TableLayoutPanel tableLayoutPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private Button _Delete;
		private Button _Save;
		/// <summary>
		/// A disabled text box used as a read-only label for the current use-as-new record.
		/// </summary>
		private TextBox _NewSignalDefault;
		private Button _Clear;
		private Button _Use;
		private FlowLayoutPanel _FlowLayoutPanel;
		private FlowLayoutPanel _FlowLayoutPanel_top;
	}
}
