using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Bridge.OM
{
	/// <summary>
	/// One maintenance record of a bridge (a row of dbo.Bridge_Maintenance), shown and edited in a
	/// property grid. The string properties are the grid's editors of the numbers and the date;
	/// text that does not parse leaves the value as it was.
	/// </summary>
	public class BridgeMaintenance : INotifyPropertyChanged
	{
		/// <summary>The ID of a record not yet saved.</summary>
		public const int DEFAULT_NEW_ID = -1;

		#region Fields
		/// <summary>
		/// This stays -1 for a record made with the public constructor; ID has no setter and
		/// nothing in this class changes it afterwards.
		/// </summary>
		private int _ID = DEFAULT_NEW_ID;
		private int _StructureNumber;
		/// <summary>
		/// A new record defaults to today, with no time part.
		/// </summary>
		private DateTime _MaintenanceDate = DateTime.Today;
		private RALLANEXProjClassLookupValue _RALLANEXProjClass;
		private RALLANEXTreatTypeLookupValue _RALLANEXTreatType;
		private decimal _Cost;
		private decimal _EstimatedCost;
		private int _LifeExpectancy;
		private string _Comment;
		private bool _MultiYear;
		private string _ProjectID = string.Empty;
		private bool _IsReactionaryProj;
		private bool _IsWarrantyProj;
		private bool _InternalUse;
		private string _JobNetID;
		#endregion

		#region Shared
		/// <summary>
		/// The maintenance records of a bridge, newest first.
		/// </summary>
		public static List<BridgeMaintenance> GetMaintenance(int structureNumber)
		{
			var list = new List<BridgeMaintenance>();
			using (DataTable table = DAL.OMDAL.BridgeMaintenance.GetBridgeMaintenanceList(structureNumber))
			{
				foreach (DataRow row in table.Rows)
					list.Add(new BridgeMaintenance(row));
			}
			return list;
		}

		public static void Delete(int id)
		{
			DAL.OMDAL.BridgeMaintenance.Delete(id);
		}
		#endregion

		#region Constructors
		/// <summary>A new record for the bridge with this structure number.</summary>
		public BridgeMaintenance(int structureNumber)
		{
			_StructureNumber = structureNumber;
			// Code 0 is the starting class and treatment. When the lookup has no entry for it, a
			// placeholder with empty text stands in, so a new record never starts with a null
			// value.
			_RALLANEXProjClass = Lookups.RALLANEXProjClassLookup.GetByID(0) ?? new RALLANEXProjClassLookupValue(0, string.Empty);
			_RALLANEXTreatType = Lookups.RALLANEXTreatTypeLookup.GetByID(0) ?? new RALLANEXTreatTypeLookupValue(0, string.Empty);
		}

		private BridgeMaintenance(DataRow row)
		{
			_ID = ObjectExtensions.ToValueOrDefault<int>(row["ID"]);
			_StructureNumber = ObjectExtensions.ToValueOrDefault<int>(row["StructureNumber"]);
			_MaintenanceDate = ObjectExtensions.ToValueOrDefault<DateTime>(row["MaintenanceDate"]);
			int projClass = ObjectExtensions.ToValueOrDefault<int>(row["RALLANEXProjClass"]);
			// A stored code missing from the lookup is kept as a placeholder with empty text, so
			// saving writes the same code back.
			_RALLANEXProjClass = Lookups.RALLANEXProjClassLookup.GetByID(projClass) ?? new RALLANEXProjClassLookupValue(projClass, string.Empty);
			int treatType = ObjectExtensions.ToValueOrDefault<int>(row["RALLANEXTreatType"]);
			_RALLANEXTreatType = Lookups.RALLANEXTreatTypeLookup.GetByID(treatType) ?? new RALLANEXTreatTypeLookupValue(treatType, string.Empty);
			_Cost = ObjectExtensions.ToValueOrDefault<decimal>(row["Cost"]);
			_EstimatedCost = ObjectExtensions.ToValueOrDefault<decimal>(row["EstimatedCost"]);
			_LifeExpectancy = ObjectExtensions.ToValueOrDefault<int>(row["LifeExpectancy"]);
			_Comment = ObjectExtensions.ToSafeString(row["Comment"]);
			_MultiYear = ObjectExtensions.ToValueOrDefault<bool>(row["MultiYear"]);
			_ProjectID = ObjectExtensions.ToSafeString(row["ProjectID"]);
			_IsReactionaryProj = ObjectExtensions.ToValueOrDefault<bool>(row["IsReactionaryProj"]);
			_IsWarrantyProj = ObjectExtensions.ToValueOrDefault<bool>(row["IsWarrantyProj"]);
			_InternalUse = ObjectExtensions.ToValueOrDefault<bool>(row["InternalUse"]);
			_JobNetID = ObjectExtensions.ToSafeString(row["JobNetID"]);
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public int ID { get { return _ID; } }

		[Browsable(false)]
		public int StructureNumber { get { return _StructureNumber; } }

		/// <summary>
		/// This is hidden from the grid, which edits it through MaintenanceDateString.
		/// </summary>
		[Browsable(false)]
		public DateTime MaintenanceDate
		{
			get { return _MaintenanceDate; }
			set { Set(ref _MaintenanceDate, value, "MaintenanceDate"); }
		}

		[DisplayName("Maintenance Date")]
		[Description("Date the maintenance was done.")]
		public string MaintenanceDateString
		{
			// Both the text and the parse use the current culture, so the text round-trips on one
			// machine. Text that does not parse, such as "tomorrow", is dropped without an error
			// and the date stays.
			get { return _MaintenanceDate.ToShortDateString(); }
			set
			{
				DateTime date;
				if (DateTime.TryParse(value, out date))
					MaintenanceDate = date;
			}
		}

		[DisplayName("RALLANEX Class")]
		[Description("RALLANEX project class of the work.")]
		public RALLANEXProjClassLookupValue RALLANEXProjClass
		{
			get { return _RALLANEXProjClass; }
			set { Set(ref _RALLANEXProjClass, value, "RALLANEXProjClass"); }
		}

		[DisplayName("RALLANEX Treatment")]
		[Description("RALLANEX treatment type of the work.")]
		public RALLANEXTreatTypeLookupValue RALLANEXTreatType
		{
			get { return _RALLANEXTreatType; }
			set { Set(ref _RALLANEXTreatType, value, "RALLANEXTreatType"); }
		}

		[Browsable(false)]
		public decimal Cost
		{
			get { return _Cost; }
			set { Set(ref _Cost, value, "Cost"); }
		}

		[DisplayName("Cost")]
		[Description("Actual cost of the work.")]
		public string CostString
		{
			// decimal.TryParse takes the current culture's number format without a currency
			// symbol. In en-US "1,200.50" parses, but "$1,200.50" does not and leaves the cost
			// unchanged.
			get { return _Cost.ToString(); }
			set
			{
				decimal cost;
				if (decimal.TryParse(value, out cost))
					Cost = cost;
			}
		}

		[Browsable(false)]
		public decimal EstimatedCost
		{
			get { return _EstimatedCost; }
			set { Set(ref _EstimatedCost, value, "EstimatedCost"); }
		}

		[DisplayName("Estimated Cost")]
		[Description("Estimated cost of the work.")]
		public string EstimatedCostString
		{
			get { return _EstimatedCost.ToString(); }
			set
			{
				decimal cost;
				if (decimal.TryParse(value, out cost))
					EstimatedCost = cost;
			}
		}

		[Browsable(false)]
		public int LifeExpectancy
		{
			get { return _LifeExpectancy; }
			set { Set(ref _LifeExpectancy, value, "LifeExpectancy"); }
		}

		[DisplayName("Life Expectancy")]
		[Description("Years the work is expected to last.")]
		public string LifeExpectancyString
		{
			get { return _LifeExpectancy.ToString(); }
			set
			{
				int years;
				// Only whole years parse: "2.5" fails and the value stays. Negative numbers are
				// accepted.
				if (int.TryParse(value, out years))
					LifeExpectancy = years;
			}
		}

		[Description("Comment on the work.")]
		public string Comment
		{
			get { return _Comment; }
			set { Set(ref _Comment, value, "Comment"); }
		}

		[DisplayName("Multi-Year")]
		[Description("Whether the work spans more than one year.")]
		public bool MultiYear
		{
			get { return _MultiYear; }
			set { Set(ref _MultiYear, value, "MultiYear"); }
		}

		[DisplayName("Project ID")]
		[Description("Project ID of the work; unique within the jurisdiction.")]
		public string ProjectID
		{
			get { return _ProjectID; }
			set { Set(ref _ProjectID, value, "ProjectID"); }
		}

		[DisplayName("Reactionary Project")]
		[Description("Whether the work was a reaction to an event.")]
		public bool IsReactionaryProj
		{
			get { return _IsReactionaryProj; }
			set { Set(ref _IsReactionaryProj, value, "IsReactionaryProj"); }
		}

		[DisplayName("Warranty Project")]
		[Description("Whether the work was done under warranty.")]
		public bool IsWarrantyProj
		{
			get { return _IsWarrantyProj; }
			set { Set(ref _IsWarrantyProj, value, "IsWarrantyProj"); }
		}

		[DisplayName("Internal Use")]
		[Description("Whether the record is for internal use only.")]
		public bool InternalUse
		{
			get { return _InternalUse; }
			set { Set(ref _InternalUse, value, "InternalUse"); }
		}

		[DisplayName("JobNet ID")]
		[Description("JobNet ID of the project.")]
		public string JobNetID
		{
			get { return _JobNetID; }
			set { Set(ref _JobNetID, value, "JobNetID"); }
		}
		#endregion

		#region Methods
		/// <summary>A copy to edit; the copy keeps the ID, so saving it updates this record.</summary>
		public BridgeMaintenance Clone()
		{
			// MemberwiseClone is shallow, so the lookup values are the same instances as the
			// original's. The original's subscribers are dropped so that edits to the copy do not
			// reach them.
			var clone = (BridgeMaintenance)MemberwiseClone();
			clone.PropertyChanged = null;
			return clone;
		}

		public void Save()
		{
			DAL.OMDAL.BridgeMaintenance.Save(this);
		}

		private void Set<T>(ref T field, T value, string propertyName)
		{
			// Assigning an equal value raises no PropertyChanged, so the grid is not told of a
			// change that did not happen.
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				OnPropertyChanged(propertyName);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// This keeps subscribers out of any serialization of the record.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The handler is copied first so that one removed between the check and the call
			// cannot leave the call on null.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
