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
    }
}
