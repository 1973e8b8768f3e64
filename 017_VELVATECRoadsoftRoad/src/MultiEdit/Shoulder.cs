/*
 * Lets the user edit shoulder type and width for a set of road segments at once. LoadBindingSource
 * fills the shared binding source from a select procedure. PreloadMultiEditValues then seeds four
 * shoulder objects (left 1 and 2, right 1 and 2) from the common values across all rows and
 * rebuilds the property grid bound to them. Grid edits raise PropertyChanged on those objects; the
 * handlers forward a suffixed name and set a per-field flag. Save sends only the flagged fields
 * for all loaded segment IDs, then clears the flags, so LoadBindingSource must run before
 * PreloadMultiEditValues and Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit {
	internal class Shoulder : MultiEditBase {
		/// <summary>
		/// DataSource is set in LoadBindingSource and cast to DataView by PreloadMultiEditValues
		/// and Save, so both of those need it loaded first.
		/// </summary>
		readonly BindingSource _BindingSource = new BindingSource();

		/// <summary>
		/// Set by the slot handlers when the user edits a field. A set flag stops
		/// PreloadMultiEditValues from reseeding that slot and makes Save include the parameter.
		/// All eight are cleared after a save.
		/// </summary>
		bool _TypeL1Changed;
		bool _TypeL2Changed;
		bool _TypeR1Changed;
		bool _TypeR2Changed;
		bool _WidthL1Changed;
		bool _WidthL2Changed;
		bool _WidthR1Changed;
		bool _WidthR2Changed;
		
		/// <summary>
		/// Initial objects have type 0 and width 0 and no PropertyChanged handler; handlers are
		/// attached only to the objects created in PreloadMultiEditValues.
		/// </summary>
		Road.OM.Shoulder _Left1 = new Road.OM.Shoulder(0, 0);
		Road.OM.Shoulder _Left2 = new Road.OM.Shoulder(0, 0);
		Road.OM.Shoulder _Right1 = new Road.OM.Shoulder(0, 0);
		Road.OM.Shoulder _Right2 = new Road.OM.Shoulder(0, 0);

		/// <summary>
		/// Ids given to grid rows: Root for both categories, and EditLookupShoulderType for every
		/// hyperlink row, which is how the click handler recognizes them.
		/// </summary>
		enum Properties {
			Root = 0,
			EditLookupShoulderType = 1
		}

		public Shoulder() { }

		/// <summary>
		/// Each getter returns the current object, which PreloadMultiEditValues may replace, so a
		/// reference taken earlier can go stale.
		/// </summary>
		public Road.OM.Shoulder Left1 => _Left1;

		public Road.OM.Shoulder Left2 => _Left2;

		public Road.OM.Shoulder Right1 => _Right1;

		public Road.OM.Shoulder Right2 => _Right2;

		/// <summary>
		/// Pairs with the removal in UnBindPropertyGridEvents, so each bind should be matched by
		/// one unbind to avoid double handling.
		/// </summary>
		protected override void BindPropertyGridEvents() {
			base.BindPropertyGridEvents();

			PropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
		}

		/// <summary>
		/// Builds a Left and a Right category. Each has Type 1 with an Edit Lookup hyperlink, and
		/// Width 1. Type 2 and Width 2 are nested under Width 1 rather than the category. Type rows
		/// show ShoulderTypeLookup values, and width rows bind to WidthString with a 0.00 to 999.99
		/// validator.
		/// </summary>
		protected override void BindPropertyGridForEditing() {
			// Left Shoulder
			PropertyEnumerator left = PropertyGrid.AppendRootCategory((int)Properties.Root, "Left Shoulder");

			PropertyEnumerator left1 = PropertyGrid.AppendProperty(left, 0, "Type 1", _Left1, "Type", "",
				new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Road.OM.Lookups.ShoulderTypeLookup.ToArray()) });
			// left1 is reassigned to the hyperlink row, so the following ExpandProperty call acts
			// on that row.
			left1 = PropertyGrid.AppendHyperLinkProperty(left1, (int)Properties.EditLookupShoulderType, "Edit Lookup Values...", "");
			PropertyGrid.ExpandProperty(left1, false);
			PropertyEnumerator left1Width = PropertyGrid.AppendProperty(left, 0, "Width 1", _Left1, "WidthString", "");
			left1Width.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.00m, 999.99m);

			// Parented to left1Width, so the second shoulder appears as children of the first
			// width row.
			PropertyEnumerator left2 = PropertyGrid.AppendProperty(left1Width, 0, "Type 2", _Left2, "Type", "",
				new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Road.OM.Lookups.ShoulderTypeLookup.ToArray()) });
			left2 = PropertyGrid.AppendHyperLinkProperty(left2, (int)Properties.EditLookupShoulderType, "Edit Lookup Values...", "");
			PropertyGrid.ExpandProperty(left2, false);
			PropertyEnumerator left2Width = PropertyGrid.AppendProperty(left1Width, 0, "Width 2", _Left2, "WidthString", "");
			left2Width.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.00m, 999.99m);

			// Width 1 starts expanded, showing the second shoulder, only when the first type ID
			// lies from 1 to 254. For example, 0, set when rows disagree on the code, keeps it
			// collapsed.
			if (_Left1.Type.ID > 0 && _Left1.Type.ID < byte.MaxValue)
				PropertyGrid.ExpandProperty(left1Width, true);

			// Right Shoulder
			PropertyEnumerator right = PropertyGrid.AppendRootCategory((int)Properties.Root, "Right Shoulder");

			PropertyEnumerator right1 = PropertyGrid.AppendProperty(right, 0, "Type 1", _Right1, "Type", "",
				new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Road.OM.Lookups.ShoulderTypeLookup.ToArray()) });
			right1 = PropertyGrid.AppendHyperLinkProperty(right1, (int)Properties.EditLookupShoulderType, "Edit Lookup Values...", "");
			PropertyGrid.ExpandProperty(right1, false);
			PropertyEnumerator right1Width = PropertyGrid.AppendProperty(right, 0, "Width 1", _Right1, "WidthString", "");
			right1Width.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.00m, 999.99m);

			PropertyEnumerator right2 = PropertyGrid.AppendProperty(right1Width, 0, "Type 2", _Right2, "Type", "",
				new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Road.OM.Lookups.ShoulderTypeLookup.ToArray()) });
			right2 = PropertyGrid.AppendHyperLinkProperty(right2, (int)Properties.EditLookupShoulderType, "Edit Lookup Values...", "");
			PropertyGrid.ExpandProperty(right2, false);

			PropertyEnumerator right2Width = PropertyGrid.AppendProperty(right1Width, 0, "Width 2", _Right2, "WidthString", "");
			right2Width.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.00m, 999.99m);

			if (_Right1.Type.ID > 0 && _Right1.Type.ID < byte.MaxValue) {
				PropertyGrid.ExpandProperty(right1Width, true);
			}
		}

		protected override BindingSource LoadBindingSource() {
			_BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Shoulder");
			return _BindingSource;
		}

		/// <summary>
		/// The code columns are hidden but still read by PreloadMultiEditValues for the type IDs;
		/// the other columns get short slot headers.
		/// </summary>
		public override void PopulateSegmentsView(DataGridView dataGridView) {
			base.PopulateSegmentsView(dataGridView);

			dataGridView.Columns["L1Code"].Visible = false;
			dataGridView.Columns["L2Code"].Visible = false;
			dataGridView.Columns["R1Code"].Visible = false;
			dataGridView.Columns["R2Code"].Visible = false;

			dataGridView.Columns["TypeL1"].HeaderText = "L1 Type";
			dataGridView.Columns["WidthL1"].HeaderText = "L1 Width";

			dataGridView.Columns["TypeL2"].HeaderText = "L2 Type";
			dataGridView.Columns["WidthL2"].HeaderText = "L2 Width";

			dataGridView.Columns["TypeR1"].HeaderText = "R1 Type";
			dataGridView.Columns["WidthR1"].HeaderText = "R1 Width";

			dataGridView.Columns["TypeR2"].HeaderText = "R2 Type";
			dataGridView.Columns["WidthR2"].HeaderText = "R2 Width";
		}

		/// <summary>
		/// For each slot, gathers the distinct type codes and widths over all rows. A field with
		/// exactly one distinct value seeds the new object, and any other count seeds 0. For
		/// example, L1Code 3,3,3 with WidthL1 2.5,3.0 gives type 3 and width 0, and no rows gives 0
		/// and 0. Cell text that byte.Parse or decimal.Parse cannot read throws.
		/// </summary>
		public override void PreloadMultiEditValues() {
			byte typeLookupValue = 0;
			decimal width = 0;

			DataRowCollection dataRows = ((DataView)_BindingSource.DataSource).ToTable().Rows;
			List<byte> values = dataRows.Cast<DataRow>().Select(r => byte.Parse(r["L1Code"].ToString())).Distinct().ToList();
			List<decimal> widths = dataRows.Cast<DataRow>().Select(r => decimal.Parse(r["WidthL1"].ToString())).Distinct().ToList();

			// A slot the user has edited keeps its current object, so a re-preload does not
			// discard pending changes.
			if (!_TypeL1Changed && !_WidthL1Changed) {
				if (values.Count == 1) typeLookupValue = values[0];
				if (widths.Count == 1) width = widths[0];

				// The handler is detached from the old object so it can no longer set flags once
				// replaced.
				if (_Left1 != null)
					Left1.PropertyChanged -= _Left1_PropertyChanged;
				_Left1 = new Road.OM.Shoulder(typeLookupValue, width);
				_Left1.PropertyChanged += _Left1_PropertyChanged;
			}

			// Reset so a slot whose rows disagree does not inherit the previous slot's seed.
			typeLookupValue = 0;
			width = 0;

			values = dataRows.Cast<DataRow>().Select(r => byte.Parse(r["L2Code"].ToString())).Distinct().ToList();
			widths = dataRows.Cast<DataRow>().Select(r => decimal.Parse(r["WidthL2"].ToString())).Distinct().ToList();

			if (!_TypeL2Changed && !_WidthL2Changed) {
				if (values.Count == 1) typeLookupValue = values[0];
				if (widths.Count == 1) width = widths[0];

				if (_Left2 != null)
					_Left2.PropertyChanged -= _Left2_PropertyChanged;
				_Left2 = new Road.OM.Shoulder(typeLookupValue, width);
				_Left2.PropertyChanged += _Left2_PropertyChanged;
			}

			typeLookupValue = 0;
			width = 0;

			values = dataRows.Cast<DataRow>().Select(r => byte.Parse(r["R1Code"].ToString())).Distinct().ToList();
			widths = dataRows.Cast<DataRow>().Select(r => decimal.Parse(r["WidthR1"].ToString())).Distinct().ToList();
			if (!_TypeR1Changed && !_WidthR1Changed) {
				if (values.Count == 1) typeLookupValue = values[0];
				if (widths.Count == 1) width = widths[0];

				if (_Right1 != null)
					_Right1.PropertyChanged -= _Right1_PropertyChanged;
				_Right1 = new Road.OM.Shoulder(typeLookupValue, width);
				_Right1.PropertyChanged += _Right1_PropertyChanged;
			}

			typeLookupValue = 0;
			width = 0;

			values = dataRows.Cast<DataRow>().Select(r => byte.Parse(r["R2Code"].ToString())).Distinct().ToList();
			widths = dataRows.Cast<DataRow>().Select(r => decimal.Parse(r["WidthR2"].ToString())).Distinct().ToList();
			if (!_TypeR2Changed && !_WidthR2Changed) {
				if (values.Count == 1) typeLookupValue = values[0];
				if (widths.Count == 1) width = widths[0];

				if (_Right2 != null)
					_Right2.PropertyChanged -= _Right2_PropertyChanged;
				_Right2 = new Road.OM.Shoulder(typeLookupValue, width);
				_Right2.PropertyChanged += _Right2_PropertyChanged;
			}

			// The grid is cleared and rebuilt so its rows bind to the new objects instead of the
			// replaced ones.
			if (PropertyGrid != null) {
				PropertyGrid.Clear();
				BindPropertyGridForEditing();
			}
		}

		/// <summary>
		/// Returns false without touching the database when DataChanged reports no change. The
		/// parameter list alternates name and value.
		/// </summary>
		public override bool Save() {
			if (!DataChanged)
                return false;

			List<object> parameters = new List<object>();

			// Every loaded row's ID goes into an XML list with Segments and SegmentID elements, so
			// the update applies to the whole selection.
			string segmentIds = SharedUtils.CreateXmlIDString(((DataView)_BindingSource.DataSource).ToTable().Rows.Cast<DataRow>().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");
			parameters.Add("@IDs");
			parameters.Add(segmentIds);

			// Only fields the user changed are added; unchanged ones are left out of the list.
			if (_TypeL1Changed) {
				parameters.Add("@TypeL1");
				parameters.Add(_Left1.Type.ID);
			}

			if (_WidthL1Changed) {
				parameters.Add("@WidthL1");
				parameters.Add(_Left1.Width);
			}

			if (_TypeL2Changed) {
				parameters.Add("@TypeL2");
				parameters.Add(_Left2.Type.ID);
			}

			if (_WidthL2Changed) {
				parameters.Add("@WidthL2");
				parameters.Add(_Left2.Width);
			}

			if (_TypeR1Changed) {
				parameters.Add("@TypeR1");
				parameters.Add(_Right1.Type.ID);
			}

			if (_WidthR1Changed) {
				parameters.Add("@WidthR1");
				parameters.Add(_Right1.Width);
			}

			if (_TypeR2Changed) {
				parameters.Add("@TypeR2");
				parameters.Add(_Right2.Type.ID);
			}

			if (_WidthR2Changed) {
				parameters.Add("@WidthR2");
				parameters.Add(_Right2.Width);
			}

			Save("dbo.ROAD_MultiEditUpdate_Shoulder", parameters.ToArray());

			// Cleared after the update so the next save does not resend these values and the next
			// preload reseeds every slot.
			_TypeL1Changed = _WidthL1Changed = _TypeL2Changed = _WidthL2Changed = _TypeR1Changed = _WidthR1Changed = _TypeR2Changed = _WidthR2Changed = false;

			return true;
		}

		public override void UnBindPropertyGridEvents() {
			base.UnBindPropertyGridEvents();

			PropertyGrid.HyperLinkPropertyClicked -= _PropertyGrid_HyperLinkPropertyClicked;
		}

		/// <summary>
		/// Forwards the name with the slot suffix, for example Width becomes WidthL1, which matches
		/// the segment column names. Only Type and Width set a flag; other names are forwarded
		/// without one.
		/// </summary>
		void _Left1_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName + "L1");
			switch (e.PropertyName) {
				case "Type":
					_TypeL1Changed = true;
					break;
				case "Width":
					_WidthL1Changed = true;
					break;
			}
		}

		/// <summary>
		/// Same as the left-1 handler, with suffix L2 and the slot-2 flags.
		/// </summary>
		void _Left2_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName + "L2");
			switch (e.PropertyName) {
				case "Type":
					_TypeL2Changed = true;
					break;
				case "Width":
					_WidthL2Changed = true;
					break;
			}
		}

		/// <summary>
		/// Opens the shoulder type lookup editor with the user's Road module permissions, then sets
		/// ItemsUpdated on the list box editor. Any exception is shown via DisplayException instead
		/// of propagating out of the event.
		/// </summary>
		void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e) {
			try {
				var id = e.PropertyEnum.Property.Id;
				ModulePermissions perm = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

				if (id == (int)Properties.EditLookupShoulderType) {
					EnhancedLookupTableEditForm.EditLookup(Road.OM.Lookups.Instance.ModuleType, Road.OM.Lookups.ShoulderTypeLookup, perm);
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// Same pattern for the first right shoulder, with suffix R1.
		/// </summary>
		void _Right1_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName + "R1");
			switch (e.PropertyName) {
				case "Type":
					_TypeR1Changed = true;
					break;
				case "Width":
					_WidthR1Changed = true;
					break;
			}
		}

		/// <summary>
		/// Same pattern for the second right shoulder, with suffix R2.
		/// </summary>
		void _Right2_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName + "R2");
			switch (e.PropertyName) {
				case "Type":
					_TypeR2Changed = true;
					break;
				case "Width":
					_WidthR2Changed = true;
					break;
			}
		}
	}
}
