using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Where a culvert stands (the location columns of dbo.Culvert: PRNo, PtID, FWSegID, MP, RefMiles,
    /// Latitude, Longitude, bGPS) and its map feature (UID of RSUser.TTK_Culvert_FEA), as
    /// Culvert_SelectLocation reads them. A property marks the culvert changed only when its value
    /// really changes.
    /// </summary>
    public class CulvertLocation : CulvertModelBase
    {
        private int _ID;
        private int _UID;
        private int _PRNo;
        private PR _PR;
        private decimal _Milepoint;
        private decimal _ReferenceMiles;
        private string _PtID;
        private int _FrameworkSegmentID;
        private bool _IsGPS;
        private decimal _Latitude;
        private decimal _Longitude;
        private string _CityTwp;
        private string _IntersectionName;
        private string _BetweenRoads;
        private string _RoadSurfaceType;

        public CulvertLocation()
        {
        }

        /// <summary>Reads the location of the culvert with this ID.</summary>
        public CulvertLocation(int id)
        {
            _ID = id;
            ReadLocation();
        }

        /// <summary>Reads the location columns again from the database.</summary>
        protected void ReadLocation()
        {
            using (DataTable dt = DAL.OMDAL.CulvertLocation.GetCulvertLocation(_ID))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    PRNo = row["PRNo"].ToValueOrDefault<int>();
                    PR = new PR(_PRNo);
                    PtID = row["PtID"].ToValueOrDefault<string>();
                    FrameworkSegmentID = row["FWSegID"].ToValueOrDefault<int>();
                    Milepoint = row["MP"].ToValueOrDefault<decimal>();
                    ReferenceMiles = row["RefMiles"].ToValueOrDefault<decimal>();
                    UID = row["UID"].ToValueOrDefault<int>();
                    IsGPS = row["bGPS"].ToValueOrDefault<bool>();
                    Latitude = row["Latitude"].ToValueOrDefault<decimal>();
                    Longitude = row["Longitude"].ToValueOrDefault<decimal>();
                    // column names chosen (no file shows the columns of Culvert_SelectLocation): CityTwp and IntName as
                    // the driveway location query names them, BetweenRoads as the culvert conversion query, RoadSurfaceType
                    // as the culvert data for RALLANEX; a location row without them leaves them empty
                    Func<string, string> text = column => row.Table.Columns.Contains(column) ? row[column].ToValueOrDefault<string>() : string.Empty;
                    _CityTwp = text("CityTwp");
                    _IntersectionName = text("IntName");
                    _BetweenRoads = text("BetweenRoads");
                    _RoadSurfaceType = text("RoadSurfaceType");
                }
            }
            DataChanged = false;
        }

        /// <summary>The culverts on a route, each with its ID, feature and location.</summary>
        public static List<CulvertLocation> GetCulverts(int prno)
        {
            var list = new List<CulvertLocation>();
            using (DataTable dt = DAL.OMDAL.CulvertLocation.GetCulvertLocations(prno))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new CulvertLocation
                    {
                        _ID = row["ID"].ToValueOrDefault<int>(),
                        _PRNo = prno,
                        _UID = row["UID"].ToValueOrDefault<int>(),
                        _Milepoint = row["MP"].ToValueOrDefault<decimal>()
                    });
                }
            }
            return list;
        }

        /// <summary>The waterways a culvert can cross (the shared lookup of CULV_Water).</summary>
        public static WaterwayLookup WaterwayLookup { get { return Lookups.WaterwayLookup; } }

        /// <summary>Removes the culvert (Culvert_Delete).</summary>
        public void Delete()
        {
            DAL.OMDAL.CulvertLocation.Delete(_ID);
        }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int UID { get { return _UID; } set { SetField(ref _UID, value, nameof(UID)); } }
        public int PRNo { get { return _PRNo; } set { SetField(ref _PRNo, value, nameof(PRNo)); } }
        public PR PR { get { return _PR ?? (_PR = new PR(_PRNo)); } set { SetField(ref _PR, value, nameof(PR)); } }
        public decimal Milepoint { get { return _Milepoint; } set { SetField(ref _Milepoint, value, nameof(Milepoint)); } }
        public decimal ReferenceMiles { get { return _ReferenceMiles; } set { SetField(ref _ReferenceMiles, value, nameof(ReferenceMiles)); } }
        public string PtID { get { return _PtID; } set { SetField(ref _PtID, value, nameof(PtID)); } }
        public int FrameworkSegmentID { get { return _FrameworkSegmentID; } set { SetField(ref _FrameworkSegmentID, value, nameof(FrameworkSegmentID)); } }
        public bool IsGPS { get { return _IsGPS; } set { SetField(ref _IsGPS, value, nameof(IsGPS)); } }
        public decimal Latitude { get { return _Latitude; } set { SetField(ref _Latitude, value, nameof(Latitude)); } }
        public decimal Longitude { get { return _Longitude; } set { SetField(ref _Longitude, value, nameof(Longitude)); } }

        /// <summary>The city or township of the road at the culvert.</summary>
        public string CityTwp { get { return _CityTwp; } }
        /// <summary>The name of the culvert's reference intersection (PtID).</summary>
        public string IntersectionName { get { return _IntersectionName; } }
        /// <summary>The roads the culvert's segment runs between.</summary>
        public string BetweenRoads { get { return _BetweenRoads; } }
        /// <summary>The surface type of the road over the culvert.</summary>
        public string RoadSurfaceType { get { return _RoadSurfaceType; } }

        /// <summary>The distance from the reference intersection, as the shared point reference shows it ("0.1 mi. (528 ft.)").</summary>
        public string ReferenceDistance
        {
            get { return ReferenceMiles + " mi. (" + Math.Round(ReferenceMiles * 5280m) + " ft.)"; }
        }

        /// <summary>The milepoint to three decimals.</summary>
        public string MilepointString { get { return Milepoint.ToString("0.000"); } }
    }
}
