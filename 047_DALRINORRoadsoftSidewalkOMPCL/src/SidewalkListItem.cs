/*
 * Models one sidewalk segment as an editable, change-notifying record whose attributes map each
 * property to a database column, shape field or grid view. Every setter raises PropertyChanged,
 * and most do so only when the value changes. BeginEdit, CancelEdit and EndEdit use a ModelCache
 * to snapshot the current values and restore them on cancel. Side of street is kept as a lookup
 * object, with SideOfStreetID as its integer view, and falls back to the lookup entry with ID 0
 * when nothing has been assigned.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	[DisplayName("Sidewalk"),
	RoadsoftLayerShapeType(RoadsoftLayerShapeType.Line)]
	public class SidewalkListItem : ISidewalkListItem
	{
		#region Databaseproperties
		/// <summary>
		/// Starts at -1, matching the column's declared default of -1.
		/// </summary>
		private int _FWSegID = -1;

		private decimal _BMP;

		private short _DrawnShapeOffset;

		private decimal _EMP;

		/// <summary>
		/// Stays -1 until an ID is assigned.
		/// </summary>
		private int _ID = -1;

		private bool _InEdit;

		private bool _SelectedOnMap;

		private PR _PRNo = PR.NULL_PRNo;

		private int _Side;

		private int _UID;

		private SideOfStreet _SideOfStreet;

		[Column("BMP", SqlDbType.Decimal)]
		[DefaultValue(0)]
		[View(ViewType.Default)]
		[Description("The mile point this sidewalk begins at.")]
		[Sort(ListSortDirection.Ascending, 1)]
		[ShapeField(DRAROVELFieldType.String, 50, 0, true, "BMP")]
		[Display(Order = 2)]
		public decimal BMP
		{
			get
			{
				return _BMP;
			}
			set
			{
				if (BMP != value)
				{
					_BMP = value;

					OnPropertyChanged();
				}
			}
		}


		[Browsable(false)]
		public short DrawnShapeOffset
		{
			get
			{
				return _DrawnShapeOffset;
			}
			set
			{
				if (_DrawnShapeOffset != value)
				{
					_DrawnShapeOffset = value;

					OnPropertyChanged();
				}
			}
		}

		[Column("EMP", SqlDbType.Decimal)]
		[DefaultValue(0)]
		[View(ViewType.Default)]
		[Description("The mile point this sidewalk ends at.")]
		[Sort(ListSortDirection.Ascending, 2)]
		[ShapeField(DRAROVELFieldType.String, 50, 0, true, "EMP")]
		[Display(Order = 3)]
		public decimal EMP
		{
			get
			{
				return _EMP;
			}
			set
			{
				if (EMP != value)
				{
					_EMP = value;

					OnPropertyChanged();
				}
			}
		}

		[Column("FWSegID", SqlDbType.Int)]
		[DefaultValue(-1)]
		[ShapeField(DRAROVELFieldType.Number, 15, 0, true, "FWSegID")]
		[Display(Order = 1)]
		[Browsable(false)]
		public int FWSegID
		{
			get
			{
				return _FWSegID;
			}
			set
			{
				if (FWSegID != value)
				{
					_FWSegID = value;

					OnPropertyChanged();
				}
			}
		}

		[Key]
		[Identity(true)]
		[Column("ID", SqlDbType.Int)]
		[ShapeField(DRAROVELFieldType.Number, 15, 0, true, "ID")]
		[View(ViewType.Default)]
		[Description("The ID Roadsoft uses to track this sidewalk.")]
		[Display(Order = 0)]
		[Browsable(false)]
		[DisplayName("ID")]
		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				if (ID != value)
				{
					_ID = value;

					OnPropertyChanged();
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[DisplayName("Selected")]
		[Display(Order = -1)]
		[View(ViewType.CheckBox)]
		public bool IsSelectedOnMap
		{
			get
			{
				return _SelectedOnMap;
			}
			set
			{
				if (_SelectedOnMap != value)
				{
					_SelectedOnMap = value;

					OnPropertyChanged();
				}
			}
		}

		[ShapeField(DRAROVELFieldType.Number, 15, 0, true, "PRNo")]
		[Browsable(false)]
		public PR PRNo
		{
			get
			{
				return _PRNo;
			}
			set
			{
				// Unlike the other setters, this raises PropertyChanged on every assignment, even
				// when the value is unchanged.
				_PRNo = value;

				OnPropertyChanged();
			}
		}

		[Column("Side", SqlDbType.SmallInt)]
		[Range(-1, 1)]
		[Browsable(false)]
		public int Side
		{
			get
			{
				return _Side;
			}
			set
			{
				if (_Side != value)
				{
					_Side = value;

					OnPropertyChanged();
				}
			}
		}

		[DefaultValue(0)]
		[Column("UID", SqlDbType.Int)]
		[Browsable(false)]
		public int UID
		{
			get
			{
				return _UID;
			}
			set
			{
				if (_UID != value)
				{
					_UID = value;

					OnPropertyChanged();
				}
			}
		}

		[Column("PRNo", SqlDbType.Int)]
		[Browsable(false)]
		public int AltPRNo
		{
			// The PRNo database column is read and written through this int view, which casts to
			// and from PR.
			get { return (int)PRNo; }
			set { PRNo = (PR)value; }
		}

		[Display(Order = 4)]
		[Cache]
		[Browsable(true)]
		[View(ViewType.Default, PropertyGridAppendRule.Combine)]
		[ForeignKey("SideOfStreetID")]
		[LookupProperty("SideOfStreetValues", false)]
		[Editable(false)]
		[DisplayName("Side of Street")]
		public SideOfStreet SideOfStreet
		{
			get
			{
				// When nothing has been assigned, the getter returns the lookup entry with ID 0
				// and does not store it.
				return _SideOfStreet ?? Lookups.SideOfStreetLookup.GetByID(0);

			}
			set
			{
				if (value != null)
				{
					// Values are compared by ID, so assigning a different instance with the same
					// ID changes nothing and raises no event.
					if (_SideOfStreet == null || _SideOfStreet.ID != value.ID)
					{
						_SideOfStreet = value;

						OnPropertyChanged();
					}
				}
				else
				{
					// A null assignment stores the ID 0 entry instead, and raises no
					// PropertyChanged.
					_SideOfStreet = Lookups.SideOfStreetLookup.GetByID(0);
				}
			}
		}

		[Browsable(false)]
		[Range(0, 255)]
		[DefaultValue(0)]
		[Column("SideOfStreetID", SqlDbType.Int)]
		public int SideOfStreetID
		{
			get
			{
				// Reads the field directly, so an unassigned side reports 0, the same ID the
				// SideOfStreet getter falls back to.
				return _SideOfStreet?.ID ?? 0;
			}
			set
			{
				if (value != SideOfStreetID)
				{
					// Resolves the ID through the shared lookup. For example, setting 2 assigns
					// the lookup's entry for 2 via the SideOfStreet setter, which raises the
					// change event.
					SideOfStreet = SideOfStreetValues.GetByID(value);
				}
			}
		}

		[Browsable(false)]
		[Parent("SideOfStreet", 0)]
		[View(ViewType.Lookup)]
		public Lookup<SideOfStreet> SideOfStreetValues
		{
			get
			{
				return Lookups.SideOfStreetLookup;
			}
		}

		public enum SideOfStreetOffset
		{
			[Description("Left")]
			Left = -1,
			[Description("Center")]
			Center = 0,
			[Description("Right")]
			Right = 1
		}

		[Display(Order = 5)]
		[Cache]
		[View(ViewType.ReadOnly)]
		[DisplayName("Shape Side")]
		[Editable(false)]
		[Browsable(true)]
		public SideOfStreetOffset ShapeSide
		{
			// Casts the stored Side, which is ranged -1 to 1. For example, -1 gives Left and 1
			// gives Right.
			get => (SideOfStreetOffset)_Side;
		}

		#endregion Databaseproperties

		/// <summary>
		/// Used only to build the cache's companion instance. It creates no companion of its own,
		/// so construction does not recurse.
		/// </summary>
		private SidewalkListItem(SidewalkListItem cacheDataSource)
		{
			_InEdit = false;
			Cache = new ModelCache(cacheDataSource);
		}

		public SidewalkListItem()
		{
			// Each public instance gets a private twin built from itself to serve as the cache's
			// data holder.
			Cache = new ModelCache(new SidewalkListItem(this));
		}


		[Browsable(false)]
		public bool IsDatabaseStateInitialized { get; protected set; } = false;

		[Browsable(false)]
		private ModelCache Cache { get; }

		public void BeginEdit()
		{
			// A repeated BeginEdit while an edit is already open keeps the first snapshot, so a
			// later cancel returns to the state before the first call.
			if (!_InEdit)
			{
				_InEdit = true;

				Cache.SaveToCache(this);
			}
		}


		public void CancelEdit()
		{
			if (_InEdit)
			{
				// Restores the values saved by BeginEdit. This does nothing if no edit is open.
				Cache.LoadFromCache(this);

				_InEdit = false;
			}
		}


		public void DatabaseStateInitialized()
		{

		}


		public void EndEdit()
		{
			if (_InEdit)
			{
				// Ending an edit keeps the current values and only closes the edit, so a later
				// CancelEdit has no effect.
				_InEdit = false;
			}
		}


		[Browsable(false)]
		public string Guid { get; set; }


		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void Dispose()
		{
			// Disposes the stored side-of-street object, if any. A value only returned by the
			// getter's fallback is not disposed.
			_SideOfStreet?.Dispose();
		}
	}
}
