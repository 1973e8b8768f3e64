/*
 * Wraps one strategy row (ID, name, network and year) for a drop-down list. GetStrategy runs
 * AM_GetStrategy on the global connection and builds an instance from the first row. When no row
 * comes back it returns a placeholder with ID -1. GetStrategyList returns the raw table of all
 * strategies. Equality and hashing use only the ID, so instances from separate loads match in
 * lookups and LINQ, and only a change to Name raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Core {
	/// <summary>
	/// Represents an item in the Strategy drop down List;
	/// <para/>it contains the primary key 'ID' as well as the 'Name'
	/// </summary>
	public class Strategy : INotifyPropertyChanged {
		/// <summary>
		/// Network ID given to the placeholder strategy that is built when no row is found.
		/// </summary>
		private static readonly short DEFAULT_NETWORK_ID = -1;
		public static readonly short DEFAULT_STRATEGY_ID = -1;

		private short _ID;
		private string _Name;
		private short _NetworkID;
		private short _StratYear;

		/// <summary>
		/// Loads the specified strategy from the database, or a dummy strategy if not found.
		/// </summary>
		public static Strategy GetStrategy(short stratID, SqlDBConnectionInfo connectionInfo)
		{
			Strategy resultStrategy = null;

			DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "AM_GetStrategy" ,"@stratID", stratID);

			// Only the first row is used. An empty result gives the placeholder named "Choose
			// Strategy" rather than null.
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				// The (short) casts unbox the cell values, so NetworkID and StratYear must come
				// back as Int16; a DBNull or any other numeric type throws InvalidCastException.
				resultStrategy = new Strategy(stratID, DALRINOR.Common.Extensions.PCL.ObjectExtensions.ToSafeString(dr["Name"]),
											  (short)dr["NetworkID"], (short)dr["StratYear"]);
			}
			else
			{
				resultStrategy = new Strategy(DEFAULT_STRATEGY_ID, "Choose Strategy", DEFAULT_NETWORK_ID, DEFAULT_STRATEGY_ID);
			}

			return resultStrategy;
		}

		public static DataTable GetStrategyList()
		{
			return VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.AM_GetStrategies");
		}

		public Strategy(short id, string name, short networkID, short stratYear) {
			_ID = id;
	        _Name = name;
			_NetworkID = networkID;
			_StratYear = stratYear;
		}

		public Strategy() { }

		#region WhatsThis Properties

		[Browsable(false)]
		public short ID {
			[DebuggerStepThrough]
			get {
				return _ID;
			}
    }

		public string Name {
			[DebuggerStepThrough]
			get {
				return _Name;
			}
			internal set {
				// Only a real change raises PropertyChanged; the StratYear and NetworkID setters
				// below store their value without notifying.
				if (_Name != value) {
					_Name = value;
					OnPropertyChanged("Name");
				}
			}
		}


		public short StratYear {
			[DebuggerStepThrough]
			get {
				return _StratYear;
			}
			set {
				if (_StratYear != value) {
					_StratYear = value;
				}
			}
		}


		public short NetworkID {
			[DebuggerStepThrough]
			get {
				return _NetworkID;
			}
			set {
				if (_NetworkID != value) {
					_NetworkID = value;
				}
			}
		}


		#endregion

		#region IEquatable
		/* So we can be used in LINQ Expressions */
		public override bool Equals(object obj) {
			return this.Equals(obj as Strategy);
		}

		public bool Equals(Strategy other) {
			// Two strategies are equal only when the other is non-null, has exactly the same
			// runtime type and has the same ID; names are ignored, so ID 5 "A" equals ID 5 "B".
			// The other == null test goes through the overloaded operator, which ends in its null
			// branch without coming back here.
			return (!(other == null) && (this.GetType() == other.GetType())) && this._ID == other._ID;
		}

		public static bool operator ==(Strategy lhs, Strategy rhs) {
			// Casting to object forces a reference comparison, so this null check does not call
			// the operator again.
			if ((object)lhs == null)
				return (object)rhs == null;

			return lhs.Equals(rhs);
		}

		public static bool operator !=(Strategy lhs, Strategy rhs) {
			return !(lhs == rhs);
		}

		public override int GetHashCode() {
			return _ID.GetHashCode();
		}
		#endregion

		#region ToString

		public override string ToString() {
			return String.Format("{0}", this._Name);
		}

		#endregion

		#region property changed events

		/// <summary>
		/// Occurs when a property changes.
		/// </summary>
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		protected virtual void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
