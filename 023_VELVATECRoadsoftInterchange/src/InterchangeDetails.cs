/*
 * Holds the editable attributes of one interchange, read from a DataRow, as properties whose
 * setters raise PropertyChanged only on a real change; grid attributes give each a category,
 * display name, optional read-only flag and drop-down editor. Edits run as a transaction:
 * BeginEdit keeps a Clone() snapshot, IsChanged compares the instance fields with it by
 * reflection, EndEdit saves through a stored procedure when something differs, and CancelEdit
 * copies the snapshot back through the writable properties. Every property change is echoed as an
 * IsChanged notification so bound views can refresh their dirty state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.SmartPropertyGrid;
using System.Data;
using System.Data.SqlClient;
using System.Media;
using PropertyInfo = System.Reflection.PropertyInfo;
using DALRINOR.Common.DB.PCL;
using VisualHint.SmartPropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Interchange
{
	public class InterchangeDetails : DetailsBase, IEditableObject, IRevertibleChangeTracking, IChangeTracking
	{
		// Fields...
		private Interchange _Interchange;
		private int _PRNo;
		private decimal _PRNoMp;
        private decimal _ICNLength;
		private string _ID;
		private RegionLookupValue _Region;
		private CountyLookupValue _County;
		private LightingLookupValue _Lighting;
		private JunctionTypeLookupValue _JunctionType;
		private RoadsideDevelopmentLookupValue _RoadsideDevelopmentType;
		private InterchangeTypeSALookupValue _InterchangeTypeSA;
		private InterchangeTypeLookupValue _InterchangeType;
		private RouteTypeLookupValue _RouteType;
		private string _CrossRoadName;
		private string _RouteName;
		private int _RouteNumber;
		private string _Comment;
        private int _fsID;

		/// <summary>
		/// True between BeginEdit and EndEdit or CancelEdit; _DetailsClone is null before the first
		/// edit and after EndEdit.
		/// </summary>
		private bool _InEdit;
		private InterchangeDetails _DetailsClone;

        public event EventHandler Saved;
        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call can't cause a null invocation.
        /// </summary>
        protected virtual void OnSaved()
        {
            EventHandler ev = Saved;
            if (ev != null) { ev(this, EventArgs.Empty); }
        }

		/// <summary>
		/// Both arguments are checked before any column is read. Fields are assigned directly, not
		/// through the setters, and the handler is attached last, so loading raises no change
		/// notifications.
		/// </summary>
		internal InterchangeDetails(Interchange interchange, DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException("row", "Parameter 'row' can not be null.");
			}

			if (interchange == null)
			{
				throw new ArgumentNullException("interchange", "Parameter 'interchange' can not be null.");
			}

			_Interchange = interchange;
			_ID = row["ID"].ToString();
			// Unboxing needs the column's exact type: PRNo and fsID must hold Int32 and the two
			// measures Decimal, and a DBNull value throws InvalidCastException.
			_PRNo = (int)row["PRNo"];
			_PRNoMp = (decimal)row["PRNoMp"];
			_ICNLength = (decimal)row["ICNLength"];
            _Region = Utils.ValidateLookupValue<RegionLookupValue>(row, "Region", Lookups.RegionLookup);
            _County = Utils.ValidateLookupValue<CountyLookupValue>(row, "County", Lookups.CountyLookup);
            _Lighting = Utils.ValidateLookupValue<LightingLookupValue>(row, "LightingType", Lookups.LightingLookup);
            _InterchangeType = Utils.ValidateLookupValue<InterchangeTypeLookupValue>(row, "InterchangeType", Lookups.InterchangeTypeLookup);
            _InterchangeTypeSA = Utils.ValidateLookupValue<InterchangeTypeSALookupValue>(row, "InterchangeTypeSA", Lookups.InterchangeTypeSALookup);
            _JunctionType = Utils.ValidateLookupValue<JunctionTypeLookupValue>(row, "JunctionType", Lookups.JunctionTypeLookup);
            _RoadsideDevelopmentType = Utils.ValidateLookupValue<RoadsideDevelopmentLookupValue>(row, "RoadsideDevelopment", Lookups.RoadsideDevelopmentLookup);
            // DBNull.ToString() returns an empty string, so null text columns load as "" rather
            // than null.
            _RouteName = row["RouteName"].ToString();
            _RouteType = Utils.ValidateLookupValue<RouteTypeLookupValue>(row, "RouteType", Lookups.RouteTypeLookup);
			// Unboxed as Int16 and then widened to int; an Int32 column would throw here.
			_RouteNumber = (short)row["RouteNumber"];
			_CrossRoadName = row["CrossRoadName"].ToString();
			_Comment = row["Comment"].ToString();
			_fsID = (int)row["fsID"];

            PropertyChanged += new PropertyChangedEventHandler(InterchangeDetails_PropertyChanged);
		}

        /// <summary>
        /// The name check stops the handler from reacting to its own IsChanged notification, which
        /// would otherwise recurse without end.
        /// </summary>
        private void InterchangeDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.Equals("IsChanged"))
            {
                OnPropertyChanged("IsChanged");
            }
        }

		public string Comment
		{
			get { return _Comment; }
			set
			{
				if (_Comment != value)
				{
					_Comment = value;
					OnPropertyChanged("Comment");
				}
			}
		}

        /// <summary>
        /// ReadOnly only affects the grid; the setter stays public, and CancelEdit still restores
        /// the value through it.
        /// </summary>
        [SortedCategory("Framework", 1)]
        [DisplayName("County")]
        [ReadOnly(true)]
        [Editor(typeof(CountyLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public CountyLookupValue County
		{
			get { return _County; }
			set
			{
                if ((CountyLookupValue)_County != value)
                {
                    _County = value;
                    OnPropertyChanged("County");
                }
			}
		}

        [SortedCategory("Roads", 2)]
        [DisplayName("Cross Road Name")]
        [Editor(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CrossRoadName
		{
			get { return _CrossRoadName; }
			set
			{
				if (_CrossRoadName != value)
				{
					_CrossRoadName = value;
					OnPropertyChanged("CrossRoadName");
				}
			}
		}

        [SortedCategory("Framework", 1)]
        [ReadOnly(true)]
        [DisplayName("ICN Length")]
        public decimal ICNLength
        {
            get { return _ICNLength; }
            set
            {
                if (_ICNLength != value)
                {
                    _ICNLength = value;
                    OnPropertyChanged("ICNLength");
                }
            }
        }

		/// <summary>
		/// Getter-only, so CancelEdit's reflection pass never writes it; equality rests on this
		/// reference alone.
		/// </summary>
		[Browsable(false)]
		public Interchange Interchange
		{
			get { return _Interchange; }
		}

		public string ID
		{
			get { return _ID; }
			set
			{
				if (_ID != value)
				{
					_ID = value;
					OnPropertyChanged("ID");
				}
			}
		}

        [SortedCategory("Types", 3)]
        [DisplayName("Interchange Type")]
        [Editor(typeof(InterchangeTypeLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public InterchangeTypeLookupValue InterchangeType
		{
			get { return _InterchangeType; }
			set
			{
                if ((InterchangeTypeLookupValue)_InterchangeType != value)
                {
                    _InterchangeType = value;
                    OnPropertyChanged("InterchangeType");
                }
			}
		}

        [SortedCategory("Types", 3)]
        [DisplayName("Interchange Type SA")]
        [Editor(typeof(InterchangeTypeSALookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public InterchangeTypeSALookupValue InterchangeTypeSA
		{
			get { return _InterchangeTypeSA; }
			set
			{
                if ((InterchangeTypeSALookupValue)_InterchangeTypeSA != value)
                {
                    _InterchangeTypeSA = value;
                    OnPropertyChanged("InterchangeTypeSA");
                }
			}
		}

        [SortedCategory("Types", 3)]
        [DisplayName("Junction Type")]
        [Editor(typeof(JunctionTypeLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public JunctionTypeLookupValue JunctionType
		{
			get { return _JunctionType; }
			set
			{
                if ((JunctionTypeLookupValue)_JunctionType != value)
                {
                    _JunctionType = value;
                    OnPropertyChanged("JunctionType");
                }
			}
		}

        [SortedCategory("Details", 5)]
        [DisplayName("Lighting")]
        [Editor(typeof(LightingLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public LightingLookupValue Lighting
		{
			get { return _Lighting; }
			set
			{
                if ((LightingLookupValue)_Lighting != value)
                {
                    _Lighting = value;
                    OnPropertyChanged("Lighting");
                }
			}
		}

		public int PRNo
		{
			get { return _PRNo; }
			set
			{
				if (_PRNo != value)
				{
					_PRNo = value;
					OnPropertyChanged("PRNo");
				}
			}
		}

        public decimal PRNoMp
		{
			get { return _PRNoMp; }
			set
			{
				if (_PRNoMp != value)
				{
					_PRNoMp = value;
					OnPropertyChanged("PRNoMp");
				}
			}
		}

        [SortedCategory("Framework", 1)]
        [DisplayName("Region")]
        [ReadOnly(true)]
        [Editor(typeof(RegionLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RegionLookupValue Region
		{
			get { return _Region; }
			set
			{
                if ((RegionLookupValue)_Region != value)
                {
                    _Region = value;
                    OnPropertyChanged("Region");
                }
			}
		}

        [SortedCategory("Details", 5)]
        [DisplayName("Roadside Development")]
        [Editor(typeof(RoadsideDevelopmentLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RoadsideDevelopmentLookupValue RoadsideDevelopmentType
		{
			get { return _RoadsideDevelopmentType; }
			set
			{
                if ((RoadsideDevelopmentLookupValue)_RoadsideDevelopmentType != value)
                {
                    _RoadsideDevelopmentType = value;
                    OnPropertyChanged("RoadsideDevelopmentType");
                }
			}
		}

        [SortedCategory("Roads", 2)]
        [DisplayName("Route Name")]
        [Editor(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string RouteName
		{
			get { return _RouteName; }
			set
			{
				if (_RouteName != value)
				{
					_RouteName = value;
					OnPropertyChanged("RouteName");
				}
			}
		}

        [SortedCategory("Types", 3)]
        [DisplayName("Route Type")]
        [Editor(typeof(RouteTypeLookupListBoxEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RouteTypeLookupValue RouteType
		{
			get { return _RouteType; }
			set
			{
                if ((RouteTypeLookupValue)_RouteType != value)
                {
                    _RouteType = value;
                    OnPropertyChanged("RouteType");
                }
			}
		}

		public int RouteNumber
		{
			get { return _RouteNumber; }
			set
			{
				if (_RouteNumber != value)
				{
					_RouteNumber = value;
					OnPropertyChanged("RouteNumber");
				}
			}
		}

		/// <summary>
		/// Set only from the row and without a setter, so CancelEdit does not restore it and Save
		/// does not send it.
		/// </summary>
		public int fsID
		{
			get { return _fsID; }
		}

        /// <summary>
        /// Calls INTCHG_UpdateInterchanges keyed by the interchange's ICN, passing scalar
        /// properties as they are and each lookup as its ID; Region, ID and fsID are not sent.
        /// </summary>
        public void Save()
        {
            using (DataTable dt = new DataTable())
            {
                // The connection info must be a SqlServerConnectionInfo or this cast throws. The
                // connection is not opened here, because SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again.
                using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "INTCHG_UpdateInterchanges";
                        cmd.Parameters.AddWithValue("@ICN", this.Interchange.ICN);
                        cmd.Parameters.AddWithValue("@PRNo", this.PRNo);
                        cmd.Parameters.AddWithValue("@PRNoMp", this.PRNoMp);
                        cmd.Parameters.AddWithValue("@ICNLength", this.ICNLength);
                        // Each lookup is dereferenced for its ID, so a null lookup property throws
                        // NullReferenceException before the command runs.
                        cmd.Parameters.AddWithValue("@County", this.County.ID);
                        cmd.Parameters.AddWithValue("@LightingType", this.Lighting.ID);
                        cmd.Parameters.AddWithValue("@JunctionType", this.JunctionType.ID);
						cmd.Parameters.AddWithValue("@InterchangeTypeSA", this.InterchangeTypeSA.ID);
                        cmd.Parameters.AddWithValue("@InterchangeType", this.InterchangeType.ID);
                        cmd.Parameters.AddWithValue("@CrossRoadName", this.CrossRoadName);
                        cmd.Parameters.AddWithValue("@RouteName", this.RouteName);
                        cmd.Parameters.AddWithValue("@RouteType", this.RouteType.ID);
                        cmd.Parameters.AddWithValue("@RouteNumber", this.RouteNumber);
                        cmd.Parameters.AddWithValue("@RoadsideDevelopmentType", this.RoadsideDevelopmentType.ID);
                        cmd.Parameters.AddWithValue("@Comment", this.Comment);

                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            // Rows returned by the procedure land in dt; a SqlException propagates
                            // from here and skips the output, the Saved event and the beep.
                            sda.Fill(dt);
                        }
                    }
                }

                // Show the user what was changed...
                OutputModifiedRows(dt);
            }
			
            // Fire the Saved event to allow any interested listeners to update their own states, etc.
            OnSaved();

            SystemSounds.Beep.Play();
        }

        #region Equality and comparison stuff

        /// <summary>
        /// Field values play no part: two details objects are equal exactly when their Interchange
        /// objects are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as InterchangeDetails);
        }

        public bool Equals(InterchangeDetails other)
        {
            return (object)other != null && this.Interchange.Equals(other.Interchange);
        }

        /// <summary>
        /// Casting to object makes these null checks compare references instead of re-entering this
        /// operator; two nulls are equal, and one null against a non-null is not.
        /// </summary>
        public static bool operator ==(InterchangeDetails lhs, InterchangeDetails rhs)
        {
            return ((object)lhs == null) ? ((object)rhs == null) : lhs.Equals(rhs);
        }

        public static bool operator !=(InterchangeDetails lhs, InterchangeDetails rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Dereferences the interchange and four lookup fields, so it throws if any of them is
        /// null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ICN:{0} Route:{1} IntChg Type:{2} Junc Type:{3} County/Region:{4}/{5}", 
                this._Interchange.ICN, this._RouteName, this._InterchangeType.ToString(true), this._JunctionType.ToString(true), this._County.ToString(true), this._Region.ToString(true));
        }

        #endregion

        #region IEditableObject, IRevertibleChangeTracking and IChangeTracking members

        [Browsable(false)]
        public bool InEdit
        {
            get { return _InEdit; }
        }

        /// <summary>
        /// A second BeginEdit inside an edit is ignored, so the snapshot keeps the state from the
        /// first call.
        /// </summary>
        public void BeginEdit()
        {
            if (_InEdit)
            {
                return;
            }

            _InEdit = true;
            _DetailsClone = (InterchangeDetails)Clone();
        }

        /// <summary>
        /// Outside an edit this does nothing.
        /// </summary>
        public void CancelEdit()
        {
            if (!_InEdit)
            {
                return;
            }

            // Setting _InEdit to false first prevents constant change flagging...
            _InEdit = false;
            // Only public instance properties with a setter are copied, so getter-only members
            // such as Interchange, fsID, InEdit and IsChanged are skipped. Each setter notifies
            // only where the value differs. Because _InEdit is already false, the echoed IsChanged
            // notifications report false. The snapshot is not cleared; the next BeginEdit replaces
            // it.
            PropertyInfo[] pis = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(property => property.CanWrite).ToArray();
            foreach (PropertyInfo pi in pis)
            {
                object value = pi.GetValue(_DetailsClone, null);
                pi.SetValue(this, value, null);
            }

            OnPropertyChanged("IsChanged");
        }

        /// <summary>
        /// Saves only when IsChanged finds a difference. If Save throws, the edit stays open with
        /// its snapshot, because the flag and the snapshot are cleared only after it returns.
        /// </summary>
        public void EndEdit()
        {
            if (!_InEdit)
            {
                return;
            }

            if (IsChanged)
            {
                Save();
            }

            _InEdit = false;
            _DetailsClone = null;
            OnPropertyChanged("IsChanged");
        }

        /// <summary>
        /// These map change tracking onto the edit cycle, so outside an edit both do nothing.
        /// </summary>
        public void RejectChanges()
        {
            CancelEdit();
        }

        public void AcceptChanges()
        {
            EndEdit();
        }

        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // Without an active edit there is no snapshot to compare, so the result is false.
                if (_InEdit)
                {
                    // Values are compared with object.Equals, so strings compare by content.
                    // Example: during an edit, changing CrossRoadName from "A" to "B" makes this
                    // true, and setting it back to "A" makes it false again if nothing else
                    // differs.
                    FieldInfo[] fis = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    foreach (FieldInfo fi in fis)
                    {
                        object clonedValue = fi.GetValue(_DetailsClone);
                        object newValue = fi.GetValue(this);
                        // The snapshot reference itself is skipped; any other field counts as
                        // changed when it differs from the snapshot, from or to null included.
                        if (fi.Name != "_DetailsClone" && !object.Equals(clonedValue, newValue))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #endregion
	}
}
