/*
 * Caches the vehicle classes returned by the TRAFFIC_ListVehicleClass stored procedure in static
 * fields. GetVehicleClass() loads the list once, and GetVehicleClass(int) builds an ID dictionary
 * from that list on first use. GetVehicleClassPlusAll runs the same query separately into its own
 * cached list headed by a special 'All' entry with ID 99. Each class is an ID paired with a
 * non-empty description.
 */
using System;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficCount.OM {
	internal class VehicleClass {

     /// <summary>
     /// These caches are shared by all callers, filled on first request and never cleared here.
     /// </summary>
     static IList<VehicleClass> _VehicleClass;
     static IList<VehicleClass> _VehicleClassPlusAll;
    static Dictionary<int, VehicleClass> _VehicleDic;
    int _ID;
		string _Description;

    /// <summary>
    /// Returns null for an unknown ID rather than throwing.
    /// </summary>
    public static VehicleClass GetVehicleClass(int id) {

      if (_VehicleDic == null) {
        Dictionary<int,VehicleClass> dic = new Dictionary<int,VehicleClass>();
        // Makes sure the list is loaded before the dictionary is built from it.
        if (_VehicleClass == null)
          GetVehicleClass();
        foreach  (VehicleClass  v in _VehicleClass) 
        {
          // Add throws ArgumentException if the procedure returns the same ID twice, and the
          // dictionary is then left unset.
          dic.Add(v.ID, v);
        }
        _VehicleDic = dic;
      }
      if (!_VehicleDic.ContainsKey(id))
        return null;

      return _VehicleDic[id];
    }

    public static IList<VehicleClass> GetVehicleClass() {
      if (_VehicleClass != null)
        return _VehicleClass;

      // The field is set only after loading completes, so a failed query is retried on the next call.
      List<VehicleClass> list = new List<VehicleClass>();

      using (SqlConnection cn = new SqlConnection(ConnectionProvider.ADONETConnectionString)) {
        cn.Open();
        using (SqlCommand cmd = cn.CreateCommand()) {
          cmd.CommandText = "TRAFFIC_ListVehicleClass";
          cmd.CommandType = CommandType.StoredProcedure;

          using (SqlDataReader r = cmd.ExecuteReader()) {
            while (r.Read()) {
              // Column 0 is read as Int16 and column 1 as a string; a NULL description makes
              // GetString throw, and an empty one makes the constructor throw.
              list.Add(new VehicleClass(r.GetInt16(0), r.GetString(1)));
            }
            r.Close();
          }
        }

        cn.Close();
      }
      _VehicleClass = list;
      return _VehicleClass;
    }

     /// <summary>
     /// Kept apart from the plain list, so 'All' never shows up in GetVehicleClass results or the
     /// ID lookup; the query runs again on this method's first call.
     /// </summary>
     public static IList<VehicleClass> GetVehicleClassPlusAll() {
      if (_VehicleClassPlusAll != null)
        return _VehicleClassPlusAll;

      List<VehicleClass> list =  new List<VehicleClass>();
      // Add the  'All' special Lookup Value
      list.Add(new VehicleClass(99, "All"));

      using (SqlConnection cn = new SqlConnection(ConnectionProvider.ADONETConnectionString)) {
        cn.Open();
        using (SqlCommand cmd = cn.CreateCommand()) {
          cmd.CommandText = "TRAFFIC_ListVehicleClass";
          cmd.CommandType = CommandType.StoredProcedure;

          using (SqlDataReader r = cmd.ExecuteReader()) {
            while (r.Read()) {
              list.Add(new VehicleClass(r.GetInt16(0), r.GetString(1)));
            }
            r.Close();
          }
        }

        cn.Close();
      }
      _VehicleClassPlusAll = list;
      return _VehicleClassPlusAll;
    }
		
		public string Description {
			get {
				return this._Description;
			}
			// Description can be changed inside the assembly, while ID stays fixed after
			// construction.
			internal set {
				this._Description = value;
			}
		}
    
    public int ID {
			get {
				return this._ID;
			}
		}

		public VehicleClass(int id, string description) {
			Load(id, description);
		}

		/// <summary>
		/// Rejecting null or empty descriptions means ToString never returns null or an empty
		/// string.
		/// </summary>
		void Load(int id, string description) {
			if (string.IsNullOrEmpty(description))
				throw new ArgumentException("Description can not be null/empty-string", "description");

			this._ID = id;
			this._Description = description;

		}

		public override string ToString() {
			return this._Description;
		}
	}
}
