using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// The vehicle class list is read once per process and then cached in static fields; it is
	/// never reloaded and its use is not synchronised.
	/// </summary>
	internal class VehicleClass
	{
		/// <summary>
		/// The collection of VehicleClass objects in the database.
		/// </summary>
		private static IList<VehicleClass> _VehicleClass;

		/// <summary>
		/// The backing dictionary which stores the traffic Count using their ID as the Key
		/// </summary>
		private static Dictionary<Int32, VehicleClass> _VehicleDic;

		/// <summary>
		/// The ID of this vehicle class
		/// </summary>
		private Int32 _ID;

		/// <summary>
		/// The description of this vehicle class, i.e. '3 Axle Trucks'
		/// </summary>
		private String _Description;

		/// <summary>
		/// This is the method to load the VehicleType, based on its vehicleTypeID
		/// </summary>
		/// <param name="id">The Primary key of the vehicle type you want to load.</param>
		/// <returns>A VehicleClass Object</returns>
		public static VehicleClass GetVehicleClass(Int32 id)
		{
			// The dictionary is built only once, from the cached list, so classes added to the
			// database afterwards are never found.
			if (_VehicleDic == null)
			{
				Dictionary<Int32, VehicleClass> dic = new Dictionary<Int32, VehicleClass>();
				if (_VehicleClass == null)
				{
					VehicleClass.GetVehicleClass();
				}
				foreach (VehicleClass vc in _VehicleClass)
				{
					// Add throws if two rows share an ID; the partly filled dictionary is then not
					// kept, and it is built again on the next call.
					dic.Add(vc.ID, vc);
				}
				_VehicleDic = dic;
			}
			// An unknown ID gives null rather than throwing.
			return _VehicleDic.ContainsKey(id) ? _VehicleDic[id] : null;
		}

		/// <summary>
		/// Returns the collection of VehicleClass objects in the database.
		/// </summary>
		/// <returns></returns>
		public static IList<VehicleClass> GetVehicleClass()
		{
			if (_VehicleClass != null)
			{
				return _VehicleClass;
			}
			// The list is cached only after the query completes, so if the query fails, the next
			// call runs it again.
			List<VehicleClass> list = new List<VehicleClass>();
			using (SqlConnection conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
			{
				conn.Open();
				using (SqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "TRAFFIC_ListVehicleClass";
					command.CommandType = CommandType.StoredProcedure;
					using (SqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Column 0 must be a smallint and column 1 a non-null string. A null
							// or empty description throws from the constructor.
							list.Add(new VehicleClass(reader.GetInt16(0), reader.GetString(1)));
						}
						reader.Close();
					}
				}
				conn.Close();
			}
			_VehicleClass = list;
			return _VehicleClass;
		}

		/// <summary>
		/// Returns the collection of VehicleClass objects in the database, preceded by an "All" entry.
		/// </summary>
		/// <returns></returns>
		public static IList<VehicleClass> GetVehicleClassPlusAll()
		{
			List<VehicleClass> vehicleClasses = new List<VehicleClass>();
			// The pseudo-entry "All" uses ID 99 and is not in the cache or dictionary, so looking
			// up 99 finds it only if the database also has that ID.
			vehicleClasses.Add(new VehicleClass(99, "All"));
			vehicleClasses.AddRange(GetVehicleClass());
			return vehicleClasses;
		}

		/// <summary>
		/// Description of this vehicle class (should be less than 50 characters.)
		/// </summary>
		public String Description
		{
			get
			{
				return _Description;
			}
			internal set
			{
				_Description = value;
			}
		}

		/// <summary>
		/// Returns the ID of this vehicle class
		/// </summary>
		public Int32 ID
		{
			get
			{
				return _ID;
			}
		}

		/// <summary>
		/// Constructs a new VehicleClass object
		/// </summary>
		/// <param name="id">The primary key of the vehicle type to load.</param>
		/// <param name="description">The description of the vehicle type to load.</param>
		public VehicleClass(Int32 id, String description)
		{
			Load(id, description);
		}

		/// <summary>
		/// Loads a new VehicleClass object
		/// </summary>
		/// <param name="id">The primary key of the vehicle type to load.</param>
		/// <param name="description">The description of the vehicle type to load.</param>
		private void Load(Int32 id, String description)
		{
			if (String.IsNullOrEmpty(description))
			{
				// Empty descriptions are rejected because ToString returns the description as the
				// display text.
				throw new ArgumentException("Description can not be null/empty-string", "description");
			}
			_ID = id;
			_Description = description;
		}

		public override String ToString()
		{
			return _Description;
		}
	}
}
