/*
 * Lets the user edit a driveway default settings object in a property grid, store it, and copy it
 * onto the driveway currently held by the data manager. The constructor keeps the data manager and
 * the settings; on Load the grid is rebuilt from the settings and the Use Defaults checkbox is
 * read from the manager. Save writes the checkbox back to the manager and then asks the settings
 * to save themselves. Apply confirms with the user, settles how a non-empty default memo is
 * handled, and passes the current driveway and a memo flag to the settings' Apply. Grid rows are
 * bound to the settings by property name, so edits are written through to that settings object.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Driveway.OM;
using Microsoft.SqlServer.MessageBox;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Driveway.Properties;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
	public partial class DrivewayDefaultsForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Settings object that every grid row is bound to by property name; Save persists it and
		/// Apply copies it onto a driveway.
		/// </summary>
		DrivewayDefaultSettings _DrivewayDefaultSettings;
		/// <summary>
		/// Supplies the current driveway, both for its ID when the grid is built and as the Apply
		/// target, and holds the Use Defaults flag mirrored by the checkbox.
		/// </summary>
		DrivewayDataManager _DrivewayDataManager;

		public DrivewayDefaultsForm(
			DrivewayDataManager dDM, 
			DrivewayDefaultSettings settings)
		{
			// Must run first: the buttons and the grid are created here, so the image and style
			// lines below would otherwise touch null fields.
			InitializeComponent();

			_SaveButton.Image = Shared.Properties.Resources.accept;
			button1.Image = Properties.Resources.application_cascade;

			// Grid styling is applied once at construction, before any rows exist.
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
			_SmartPropertyGrid.SetTabStopOnUnits();
			_DrivewayDataManager = dDM;
			_DrivewayDefaultSettings = settings;
		}

		/// <summary>
		/// Nothing is changed unless the user answers Yes; choosing Cancel in the memo dialog also
		/// returns before Apply is called.
		/// </summary>
		private void ApplyButton_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("This action will overwrite current driveway values. Continue?", 
				"Overwrite Current Driveway?",
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation) == (DialogResult.Yes))
			{
				// Stays false when the default memo is null or empty, and in that case no memo
				// question is asked.
				bool overrideMemo = false;
				if(!_DrivewayDefaultSettings.Memo.IsNullOrEmpty()){
					var message = "Do you wish to append the default memo or replace (overwrite)?";
					var caption = "Append or Replace Memo";

					var MessageBoxBRATETOR = new ExceptionMessageBox(message, 
						caption, 
						ExceptionMessageBoxButtons.Custom, 
						ExceptionMessageBoxSymbol.Question,
						ExceptionMessageBoxDefaultButton.Button1);

					MessageBoxBRATETOR.ShowCheckBox = false;

					MessageBoxBRATETOR.ShowToolBar = false;

					// The three labels are read back below as Button1, Button2 and Button3, in
					// this order.
					MessageBoxBRATETOR.SetButtonText("Append", "Replace", "Cancel");

					MessageBoxBRATETOR.Show(this);

					// Button3 (Cancel) abandons the whole apply, even though the overwrite was
					// already confirmed.
					if(MessageBoxBRATETOR.CustomDialogResult == ExceptionMessageBoxDialogResult.Button3)
					{
						return;
					}

					// True only for Button1; Button2 leaves the flag false.
					overrideMemo = MessageBoxBRATETOR.CustomDialogResult == ExceptionMessageBoxDialogResult.Button1;

				}

				// Reads CurrentDriveway at click time, so the defaults go to whichever driveway
				// the manager holds now, not necessarily the one whose ID the grid was built with.
				_DrivewayDefaultSettings.Apply(_DrivewayDataManager.CurrentDriveway, overrideMemo);
			}
		}

		/// <summary>
		/// Enables Save on any property change; a failure is shown to the user rather than
		/// propagated.
		/// </summary>
		void _DrivewayDefault_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try{
				// Change Save enabled
				_SaveButton.Enabled = true;
			}catch(Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		void DrivewayDefaultsForm_Load(object sender, EventArgs e)
		{
			try{
				// The grid is rebuilt before the checkbox is set; if CurrentDriveway is null,
				// PopulateDrivewayGrid throws, the exception is displayed, and the checkbox is
				// left unset.
				PopulateDrivewayGrid();
				_UseDefaultsCheckbox.Checked = _DrivewayDataManager.UseDefaults;
			}catch(Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		void _SaveButton_Click(object sender, EventArgs e)
		{
			try{
				// The flag is stored on the manager before Save runs, so it is updated even if
				// Save then throws.
				_DrivewayDataManager.UseDefaults = _UseDefaultsCheckbox.Checked;
				_DrivewayDefaultSettings.Save();
			}catch(Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			// Closes the form without calling Save or Apply.
			this.Close();
		}

		private void PopulateDrivewayGrid()
		{
			// Captured once; every row below is appended with this driveway ID as its second
			// argument.
			int t = _DrivewayDataManager.CurrentDriveway.ID;
			// Clearing first keeps a repeated call from duplicating rows.
			_SmartPropertyGrid.Clear();

			string p;

			var root = _SmartPropertyGrid.AppendRootCategory(0, "Driveway Specifications");

			p = "DriveType";
			// Lookup-backed rows show their choices from a lookup list through
			// PropertyValueDisplayedAsAttribute and are then explicitly enabled.
			var drive_type = _SmartPropertyGrid.AppendProperty(root, t, "Drive Type", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p),
				new PropertyValueDisplayedAsAttribute(false, Lookups.DriveTypeLookup.ToArray()));
			_SmartPropertyGrid.EnableProperty(drive_type, true);

			p = "SurfaceType";
			var surface_type = _SmartPropertyGrid.AppendProperty(root, t, "Surface Type", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p),
				new PropertyValueDisplayedAsAttribute(false, Lookups.DrivewaySurfaceTypeLookup.ToArray()));
			_SmartPropertyGrid.EnableProperty(surface_type, true);

			p = "SurfaceWidthString";
			var surface_width = _SmartPropertyGrid.AppendProperty(root, t, "Surface Width", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			// Measure rows pair the string value with a second "unit" value bound to the matching
			// Unit property, which is shown and edited through the unit look and the "editunit"
			// feel.
			surface_width.Property.AddValue("unit", _DrivewayDefaultSettings, "SurfaceWidthUnit");
			// Width and length accept 0 to 9999; the other measures below are limited to 0 to
			// 999.9.
			surface_width.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
			surface_width.Property.Look = new PropertyUnitLook();
			surface_width.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "SurfaceLengthString";
			var surface_length = _SmartPropertyGrid.AppendProperty(root, t, "Surface Length", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			surface_length.Property.AddValue("unit", _DrivewayDefaultSettings, "SurfaceLengthUnit");
			surface_length.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 9999m);
			surface_length.Property.Look = new PropertyUnitLook();
			surface_length.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "SlopeString";
			var slope = _SmartPropertyGrid.AppendProperty(root, t, "Slope", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			// Slope gets a range check but no unit value, look or feel.
			slope.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);

			p = "TrafficSeparator";
			var traffic_separator = _SmartPropertyGrid.AppendProperty(root, t, "Traffic Separator", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			// The array holds value and label pairs, so true is shown as Yes and false as No.
			traffic_separator.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

			p = "LeftSightString";
			var left_sight = _SmartPropertyGrid.AppendProperty(root, t, "Left Sight Distance", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			left_sight.Property.AddValue("unit", _DrivewayDefaultSettings, "LeftSightUnit");
			left_sight.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			left_sight.Property.Look = new PropertyUnitLook();
			left_sight.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "RightSightString";
			var right_sight = _SmartPropertyGrid.AppendProperty(root, t, "Right Sight Distance", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			right_sight.Property.AddValue("unit", _DrivewayDefaultSettings, "RightSightUnit");
			right_sight.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			right_sight.Property.Look = new PropertyUnitLook();
			right_sight.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "LeftRadiusString";
			var left_radius = _SmartPropertyGrid.AppendProperty(root, t, "Left Radius", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			left_radius.Property.AddValue("unit", _DrivewayDefaultSettings, "LeftRadiusUnit");
			left_radius.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			left_radius.Property.Look = new PropertyUnitLook();
			left_radius.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "RightRadiusString";
			var right_radius = _SmartPropertyGrid.AppendProperty(root, t, "Right Radius", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			right_radius.Property.AddValue("unit", _DrivewayDefaultSettings, "RightRadiusUnit");
			right_radius.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			right_radius.Property.Look = new PropertyUnitLook();
			right_radius.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "LeftFlareString";
			var left_flare = _SmartPropertyGrid.AppendProperty(root, t, "Left Flare", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			left_flare.Property.AddValue("unit", _DrivewayDefaultSettings, "LeftFlareUnit");
			left_flare.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			left_flare.Property.Look = new PropertyUnitLook();
			left_flare.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "RightFlareString";
			var right_flare = _SmartPropertyGrid.AppendProperty(root, t, "Right Flare", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			right_flare.Property.AddValue("unit", _DrivewayDefaultSettings, "RightFlareUnit");
			right_flare.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			right_flare.Property.Look = new PropertyUnitLook();
			right_flare.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			var subcategory = _SmartPropertyGrid.AppendSubCategory(root, 0, "Miscellaneous");

			p = "MultiUnit";
			var multi_unit = _SmartPropertyGrid.AppendProperty(subcategory, t, "Multi-unit", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			multi_unit.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

			p = "Memo";
			// Memo alone takes its label from the settings' display attribute instead of a fixed
			// string.
			var memo = _SmartPropertyGrid.AppendProperty(subcategory, t, _DrivewayDefaultSettings.GetDisplayAttribute(p), _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));

			// Reuses the variable: Culvert is a second subcategory under the same root, created
			// with -7 where Miscellaneous used 0.
			subcategory = _SmartPropertyGrid.AppendSubCategory(root, -7, "Culvert");

			p = "CulvertType";
			var culvert_type = _SmartPropertyGrid.AppendProperty(subcategory, t, "Culvert Type", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p),
				new PropertyValueDisplayedAsAttribute(false, Lookups.CulvertTypeLookup.ToArray()));
			_SmartPropertyGrid.EnableProperty(culvert_type, true);

			p = "Entrance";
			var entrance_type = _SmartPropertyGrid.AppendProperty(subcategory, t, "Entrance Structure", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p),
				new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
			_SmartPropertyGrid.EnableProperty(entrance_type, true);

			p = "Exit";
			var exit_type = _SmartPropertyGrid.AppendProperty(subcategory, t, "Exit Structure", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p),
				new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
			_SmartPropertyGrid.EnableProperty(exit_type, true);

			p = "Size";
			var size = _SmartPropertyGrid.AppendProperty(subcategory, t, "Size", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			size.Property.AddValue("unit", _DrivewayDefaultSettings, "SizeUnit");
			size.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			size.Property.Look = new PropertyUnitLook();
			size.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "Length";
			var length = _SmartPropertyGrid.AppendProperty(subcategory, t, "Length", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			length.Property.AddValue("unit", _DrivewayDefaultSettings, "LengthUnit");
			length.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 999.9m);
			length.Property.Look = new PropertyUnitLook();
			length.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");

			p = "Hazard";
			var hazard = _SmartPropertyGrid.AppendProperty(subcategory, t, "Hazard", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));
			hazard.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });

			p = "Condition";
			var condition = _SmartPropertyGrid.AppendProperty(subcategory, t, "Condition", _DrivewayDefaultSettings, p, _DrivewayDefaultSettings.GetDescriptionAttribute(p));

			// Sizing the label column and refreshing come last, once every row exists.
			_SmartPropertyGrid.AdjustLabelColumn();
			_SmartPropertyGrid.Refresh();
		}
	}
}
