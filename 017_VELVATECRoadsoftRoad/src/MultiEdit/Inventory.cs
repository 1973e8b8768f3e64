/*
 * Holds one set of inventory values that a multi-edit applies to every loaded road segment at
 * once. LoadBindingSource fills the shared binding source from a select stored procedure.
 * PreloadMultiEditValues then seeds each field from those rows where they all agree, skipping
 * fields the user has already set. BindPropertyGridForEditing shows the properties in a property
 * grid, and each setter records its name in _ChangedProperties. Save sends only the recorded
 * fields, plus the loaded segment IDs, to the update procedure and then clears the record.
 * LoadBindingSource must run before PreloadMultiEditValues and Save, because both cast its data
 * source to a DataView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;
using MedianType = VELVATEC.Roadsoft.Road.OM.MedianType;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
	internal class Inventory : MultiEditBase
	{
		/// <summary>
		/// The same instance is filled by LoadBindingSource and read by PreloadMultiEditValues and
		/// Save, so its DataSource is the one list of segment rows this edit works on.
		/// </summary>
		private readonly BindingSource _BindingSource = new BindingSource();
		private AccessControl _AccessControl;
		private CityTownshipOwnershipLookupValue _CityTownship;
		private DividedDirection _DividedDirection;
		private byte _Lanes;
		private byte _ThruLanes;
		private bool _MaintainedBy;
		/// <summary>
		/// Set when the loaded rows disagree on MaintainedBy. In that case _MaintainedBy is false,
		/// and this flag is what lets the setter tell "all No" apart from "mixed".
		/// </summary>
		private bool _MaintainedByMixed;
		private MedianType _MedianType;
		private string _Memo;
		private decimal _RightOfWay;
		private FacilityType _FacilityType;
		private decimal _Width;

		/// <summary>
		/// Names of properties the user has assigned, each stored at most once. It stops
		/// PreloadMultiEditValues from overwriting user input and decides which parameters Save
		/// sends.
		/// </summary>
		private List<string> _ChangedProperties = new List<string>();

		internal Inventory() { }

		public AccessControl AccessControl
		{
			get => _AccessControl;
			set
			{
				// Assigning the current value returns early, so no change event fires and nothing
				// is recorded; re-entering a preloaded value therefore does not write it back to
				// the database.
				if (_AccessControl == value) return;

				_AccessControl = value;

				OnPropertyChanged(nameof(AccessControl));

				// The name is added only once however many times the property changes, so Save
				// emits each parameter at most once.
				if (!_ChangedProperties.Contains(nameof(AccessControl)))
					_ChangedProperties.Add(nameof(AccessControl));
			}
		}

		public CityTownshipOwnershipLookupValue CityTwp
		{
			get => _CityTownship;
			set
			{
				if (_CityTownship == value) return;

				_CityTownship = value;

				OnPropertyChanged(nameof(CityTwp));

				if (!_ChangedProperties.Contains(nameof(CityTwp)))
					_ChangedProperties.Add(nameof(CityTwp));
			}
		}

		public DividedDirection DividedDirection
		{
			get => _DividedDirection;
			set
			{
				if (_DividedDirection == value) return;

				_DividedDirection = value;

				OnPropertyChanged(nameof(DividedDirection));

				if (!_ChangedProperties.Contains(nameof(DividedDirection)))
					_ChangedProperties.Add(nameof(DividedDirection));
			}
		}

		public byte Lanes
		{
			get => _Lanes;
			set
			{
				if (_Lanes == value) return;

				_Lanes = value;

				OnPropertyChanged(nameof(Lanes));

				if (!_ChangedProperties.Contains(nameof(Lanes)))
					_ChangedProperties.Add(nameof(Lanes));
			}
		}

		/// <summary>
		/// The grid binds to this text wrapper rather than to Lanes. Text that byte.TryParse
		/// rejects, such as "abc", "-1" or "300", is silently ignored and Lanes keeps its value.
		/// Valid text such as "4" goes through the Lanes setter and is recorded there.
		/// </summary>
		public string LanesString
		{
			get => Lanes.ToString();
			set
			{
				var lanes = (byte)0;

				if (!byte.TryParse(value, out lanes)) return;

				Lanes = lanes;
			}
		}

		public bool MaintainedBy
		{
			get => _MaintainedBy;
			set
			{
				// The mixed flag lets an equal value through. Example: the rows hold true and
				// false, so preload leaves _MaintainedBy false with mixed true. Choosing "No"
				// (false) would otherwise be dropped as unchanged; here it clears the flag and is
				// recorded for Save.
				if (_MaintainedBy == value && !_MaintainedByMixed) return;

				_MaintainedBy = value;
				_MaintainedByMixed = false;

				OnPropertyChanged(nameof(MaintainedBy));

				if (!_ChangedProperties.Contains(nameof(MaintainedBy)))
					_ChangedProperties.Add(nameof(MaintainedBy));
			}
		}

		public MedianType MedianType
		{
			get => _MedianType;
			set
			{
				if (_MedianType == value) return;

				_MedianType = value;

				OnPropertyChanged(nameof(MedianType));

				if (!_ChangedProperties.Contains(nameof(MedianType)))
					_ChangedProperties.Add(nameof(MedianType));
			}
		}

		[Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
		public string Memo
		{
			get => _Memo;
			set
			{
				if (_Memo == value) return;

				_Memo = value;

				OnPropertyChanged(nameof(Memo));

				if (!_ChangedProperties.Contains(nameof(Memo)))
					_ChangedProperties.Add(nameof(Memo));
			}
		}

		public decimal RightOfWay
		{
			get => _RightOfWay;
			set
			{
				if (_RightOfWay == value) return;

				_RightOfWay = value;

				OnPropertyChanged(nameof(RightOfWay));

				if (!_ChangedProperties.Contains(nameof(RightOfWay)))
					_ChangedProperties.Add(nameof(RightOfWay));
			}
		}

		/// <summary>
		/// Both the parse and ToString use the current culture, so the grid text follows local
		/// decimal separators.
		/// </summary>
		public string RightOfWayString
		{
			get => RightOfWay.ToString();
			set
			{
				var rightOfWay = 0M;

				if (!decimal.TryParse(value, out rightOfWay)) return;

				RightOfWay = rightOfWay;
			}
		}

		public byte ThruLanes
		{
			get => _ThruLanes;
			set
			{
				if (_ThruLanes == value) return;

				_ThruLanes = value;

				OnPropertyChanged(nameof(ThruLanes));

				if (!_ChangedProperties.Contains(nameof(ThruLanes)))
					_ChangedProperties.Add(nameof(ThruLanes));
			}
		}

		public string ThruLanesString
		{
			get => ThruLanes.ToString();
			set
			{
				var thruLanes = (byte)0;

				if (!byte.TryParse(value, out thruLanes)) return;

				ThruLanes = thruLanes;
			}
		}

		public FacilityType FacilityType
		{
			get => _FacilityType;
			set
			{
				if (_FacilityType == value) return;

				_FacilityType = value;

				OnPropertyChanged(nameof(FacilityType));

				if (!_ChangedProperties.Contains(nameof(FacilityType)))
					_ChangedProperties.Add(nameof(FacilityType));
			}
		}

		public decimal Width
		{
			get => _Width;
			set
			{
				if (_Width == value) return;

				_Width = value;

				OnPropertyChanged(nameof(Width));

				if (!_ChangedProperties.Contains(nameof(Width)))
					_ChangedProperties.Add(nameof(Width));
			}
		}

		public string WidthString
		{
			get => Width.ToString();
			set
			{
				var width = 0M;

				if (!decimal.TryParse(value, out width)) return;

				Width = width;
			}
		}

		protected override void BindPropertyGridForEditing()
		{
			// Every property goes under this single root category, in the order it is appended
			// below.
			var categoryEnumerator = PropertyGrid.AppendRootCategory(0, "Inventory");
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "City/Twp", this, nameof(CityTwp),
				"The jurisdiction where the mileage for the road segment should be listed.",
				new PropertyValueDisplayedAsAttribute(false, Lookups.CityTownshipOwnershipLookup.ToArray()));
			// The validator is attached to the string wrapper property and limits the count to
			// 0–8, with bounds typed as byte like the underlying field.
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Number of Lanes", this, nameof(LanesString), "").Property
				.Value.Validator = new PropertyValidatorMinMaxEx((byte)0, (byte)8);
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Num of Thru Lanes", this, nameof(ThruLanesString),
				"").Property.Value.Validator =
			new PropertyValidatorMinMaxEx((byte)0, (byte)8);
			// Width and right of way share decimal bounds of 0 to 999.99.
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Surface Width (ft)", this, nameof(WidthString),
				"")
				.Property
				.Value.Validator =
				new PropertyValidatorMinMaxEx(0M, 999.99M);
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Right of Way (ft)", this,
				nameof(RightOfWayString), "").Property.Value.Validator = new PropertyValidatorMinMaxEx(0M, 999.99M);
			VisualHint
				.SmartPropertyGrid.PropertyEnumerator maintainedByProp = PropertyGrid.AppendProperty(categoryEnumerator, 0,
					"Maintained By", this, nameof(MaintainedBy),
					"Whether this road segment is maintained by my jurisdiction.");
			// Replaces the grid's displayed strings for this boolean with "Yes" and "No".
			maintainedByProp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Travel Direction", this, nameof(DividedDirection),
				"The direction of traffic. Only entered if the road is divided and defined by 2 separate roads on the map.");
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Access Control", this,
				nameof(AccessControl), "The degree of access control.");
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Median Type", this, nameof(MedianType),
				"The type of median present on the segment.");
			PropertyGrid.AppendProperty(categoryEnumerator, 0, "Facility Type", this,
				nameof(FacilityType), "Indication of whether the segment operates as a one- or two-way roadway.");
			VisualHint.SmartPropertyGrid.PropertyEnumerator memoProp = PropertyGrid.AppendProperty(categoryEnumerator, 0, "Memo",
				this, nameof(Memo), "Value for multi-edit memo will be appended to existing segment memos.");

			// Gives the memo a multiline editor and a row three times the normal height.
			memoProp.Property.Look = new PropertyMultilineEditLook();
			memoProp.Property.HeightMultiplier = 3;
		}

		protected override BindingSource LoadBindingSource()
		{
			// The procedure's result is stored as-is. PreloadMultiEditValues and Save both cast it
			// to DataView, so it has to be one.
			_BindingSource.DataSource =
				ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Inventory");

			return _BindingSource;
		}

		public override void PopulateSegmentsView(DataGridView dataGridView)
		{
			base.PopulateSegmentsView(dataGridView);
			// These ID columns feed the common-value checks in PreloadMultiEditValues and are
			// hidden from the user.
			dataGridView.Columns["Fips"].Visible = false;
			dataGridView.Columns["ddID"].Visible = false;
			dataGridView.Columns["acID"].Visible = false;
			dataGridView.Columns["mtID"].Visible = false;
			dataGridView.Columns["ftID"].Visible = false;
		}

		public override void PreloadMultiEditValues()
		{
			var dt = (DataView)_BindingSource.DataSource;

			if (!_ChangedProperties.Contains(nameof(CityTwp)))
			{
				// Collects the distinct Fips codes. Exactly one sets the lookup value; otherwise
				// the current value stays. Example: Fips 10, 10, 12 gives two codes, so the field
				// is left alone.
				var cityTwps = dt.ToTable().AsEnumerable().Select(r => int.Parse(r["Fips"].ToString()))
					.Distinct().ToList();
				if (cityTwps.Count == 1) _CityTownship = Lookups.CityTownshipOwnershipLookup.GetByID(cityTwps[0]);
			}

			if (!_ChangedProperties.Contains(nameof(Lanes)))
			{
				var lanes = dt.ToTable().AsEnumerable().Select(r => byte.Parse(r["Lanes"].ToString())).Distinct().ToList();
				// Assigns the field directly, so no change event fires and the value is not
				// recorded. A single shared value is copied; several values, or no rows at all,
				// reset it to 0. Example: lanes 2, 2, 4 give {2, 4}, so the result is 0.
				if (lanes.Count == 1)
					_Lanes = lanes[0];
				else
					_Lanes = 0;
			}

			if (!_ChangedProperties.Contains(nameof(ThruLanes)))
			{
				var thruLanes = dt.ToTable().AsEnumerable().Select(r => byte.Parse(r["ThruLanes"].ToString())).Distinct()
					.ToList();
				if (thruLanes.Count == 1)
					_ThruLanes = thruLanes[0];
				else
					_ThruLanes = 0;
			}

			if (!_ChangedProperties.Contains(nameof(Width)))
			{
				var width = dt.ToTable().AsEnumerable().Select(r => decimal.Parse(r["Width"].ToString())).Distinct()
					.ToList();
				if (width.Count == 1)
					_Width = width[0];
				else
					_Width = 0M;
			}

			if (!_ChangedProperties.Contains(nameof(RightOfWay)))
			{
				var rightOfWay = dt.ToTable().AsEnumerable().Select(r => decimal.Parse(r["RightOfWay"].ToString()))
					.Distinct().ToList();
				if (rightOfWay.Count == 1)
					_RightOfWay = rightOfWay[0];
				else
					_RightOfWay = 0M;
			}

			if (!_ChangedProperties.Contains(nameof(MaintainedBy)))
			{
				var maintainedBy = dt.ToTable().AsEnumerable().Select(r => bool.Parse(r["MaintainedBy"].ToString()))
					.Distinct().ToList();
				// Examples: true and false give _MaintainedBy false with mixed true; all true
				// gives true with mixed false; no rows gives false with mixed false.
				_MaintainedBy = maintainedBy.Count == 1 && maintainedBy[0];
				_MaintainedByMixed = maintainedBy.Count > 1;
			}

			if (!_ChangedProperties.Contains(nameof(AccessControl)))
			{
				// IDs are cast straight to the enum. Unlike the numeric fields, several distinct
				// IDs do not reset the value, so the previous enum value stays.
				var acID = dt.ToTable().AsEnumerable().Select(r => int.Parse(r["acID"].ToString())).Distinct().ToList();
				if (acID.Count == 1)
					_AccessControl = (AccessControl)acID[0];
			}

			if (!_ChangedProperties.Contains(nameof(DividedDirection)))
			{
				var ddID = dt.ToTable().AsEnumerable().Select(r => int.Parse(r["ddID"].ToString())).Distinct().ToList();
				if (ddID.Count == 1)
					_DividedDirection = (DividedDirection)ddID[0];
			}

			if (!_ChangedProperties.Contains(nameof(MedianType)))
			{
				var mtID = dt.ToTable().AsEnumerable().Select(r => int.Parse(r["mtID"].ToString())).Distinct().ToList();
				if (mtID.Count == 1)
					_MedianType = (MedianType)mtID[0];
			}

			if (!_ChangedProperties.Contains(nameof(FacilityType)))
			{
				var ftID = dt.ToTable().AsEnumerable().Select(r => int.Parse(r["ftID"].ToString())).Distinct().ToList();
				if (ftID.Count == 1)
					_FacilityType = (FacilityType)ftID[0];
			}
		}

		public override bool Save()
		{
			// Nothing is sent when DataChanged is false, and the caller gets false.
			if (!DataChanged) return false;

			// Built as alternating name and value entries, which is the form the base Save call
			// receives.
			var parameters = new List<object>();

			// The "ID" column is cast directly to int. Every loaded row is included, so the update
			// targets all the segments shown, and the IDs travel as one XML string in @IDs.
			var segIDs = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"])
				.ToList();
			var segmentIDs = SharedUtils.CreateXmlIDString(segIDs, "Segments", "SegmentID");

			parameters.Add("@IDs");
			parameters.Add(segmentIDs);

			if (_ChangedProperties.Contains((nameof(Lanes))))
			{
				parameters.Add("@Lanes");
				parameters.Add(_Lanes);
			}

			if (_ChangedProperties.Contains((nameof(ThruLanes))))
			{
				parameters.Add("@ThruLanes");
				parameters.Add(_ThruLanes);
			}

			if (_ChangedProperties.Contains((nameof(Width))))
			{
				parameters.Add("@Width");
				parameters.Add(_Width);
			}

			if (_ChangedProperties.Contains((nameof(RightOfWay))))
			{
				parameters.Add("@RightOfWay");
				parameters.Add(_RightOfWay);
			}

			if (_ChangedProperties.Contains((nameof(CityTwp))))
			{
				parameters.Add("@CityTwp");
				parameters.Add(_CityTownship.ID);
			}

			if (_ChangedProperties.Contains((nameof(MaintainedBy))))
			{
				parameters.Add("@MaintainedBy");
				parameters.Add(_MaintainedBy);
			}

			if (_ChangedProperties.Contains((nameof(Memo))))
			{
				parameters.Add("@Memo");
				parameters.Add(_Memo);
			}

			if (_ChangedProperties.Contains((nameof(AccessControl))))
			{
				parameters.Add("@AccessControl");
				// The enum values are added as enums, with no cast to their integer IDs.
				parameters.Add(_AccessControl);
			}

			if (_ChangedProperties.Contains((nameof(DividedDirection))))
			{
				parameters.Add("@DividedDirection");
				parameters.Add(_DividedDirection);
			}

			if (_ChangedProperties.Contains((nameof(MedianType))))
			{
				parameters.Add("@MedianType");
				parameters.Add(_MedianType);
			}

			if (_ChangedProperties.Contains((nameof(FacilityType))))
			{
				parameters.Add("@FacilityType");
				parameters.Add(_FacilityType);
			}

			Save("dbo.ROAD_MultiEditUpdate_Inventory", parameters.ToArray());

			// Replacing the list means the next edit starts with nothing recorded, so
			// PreloadMultiEditValues may refresh every field again.
			_ChangedProperties = new List<string>();

			return true;
		}
	}
}
