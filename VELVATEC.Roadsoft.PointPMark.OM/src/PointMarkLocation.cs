using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// Where a point marking lies: its route, milepoint, intersection and map feature, as
    /// IPointMarkLocationDAL.GetPointMarkLocation reads them. Two locations are equal when they
    /// are the same marking (same ID), so a marking can be found in a list of locations.
    /// </summary>
    public class PointMarkLocation : PointMarkModelBase
    {
        protected int _ID;
        protected int _PRNo;
        protected int _UID;
        private string _PRName;
        private int _FrameworkSegmentID;
        private decimal _Milepoint;
        private decimal _ReferenceMiles;
        private string _PtID;
        private bool _IsGPS;
        private double _Longitude;
        private double _Latitude;

        public PointMarkLocation()
        {
        }

        /// <summary>Reads the location of the point marking id.</summary>
        public PointMarkLocation(int id)
        {
            LoadLocation(id);
        }

        protected void LoadLocation(int id)
        {
            _ID = id;
            using (DataTable dt = DAL.OMDAL.PointMarkLocation.GetPointMarkLocation(id))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    _PRNo = row["PRNo"].ToValueOrDefault<int>();
                    _UID = row["UID"].ToValueOrDefault<int>();
                    _PRName = row["PRName"].ToValueOrDefault<string>();
                    _FrameworkSegmentID = row["FWSegID"].ToValueOrDefault<int>();
                    _Milepoint = row["MP"].ToValueOrDefault<decimal>();
                    _ReferenceMiles = row["RefMiles"].ToValueOrDefault<decimal>();
                    _PtID = row["PtID"].ToValueOrDefault<string>();
                    _IsGPS = row["GPS"].ToValueOrDefault<bool>();
                    _Longitude = row["Longitude"].ToValueOrDefault<double>();
                    _Latitude = row["Latitude"].ToValueOrDefault<double>();
                }
            }
        }

        /// <summary>The locations of every point marking on the route prno, by milepoint.</summary>
        public static List<PointMarkLocation> GetPointMarks(int prno)
        {
            var list = new List<PointMarkLocation>();
            using (DataTable dt = DAL.OMDAL.PointMarkLocation.GetPointMarkLocations(prno))
            {
                foreach (DataRow row in dt.Rows)
                    list.Add(new PointMarkLocation(row["ID"].ToValueOrDefault<int>()));
            }
            return list;
        }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int PRNo { get { return _PRNo; } set { SetField(ref _PRNo, value, nameof(PRNo)); } }
        public int UID { get { return _UID; } set { SetField(ref _UID, value, nameof(UID)); } }
        /// <summary>The route, with the name the location query reads.</summary>
        public PR PR { get { return new PR(_PRNo, _PRName ?? String.Empty); } }
        public int FrameworkSegmentID { get { return _FrameworkSegmentID; } }
        public decimal Milepoint { get { return _Milepoint; } }
        public decimal ReferenceMiles { get { return _ReferenceMiles; } }
        public string PtID { get { return _PtID; } }
        public bool IsGPS { get { return _IsGPS; } }
        public double Longitude { get { return _Longitude; } }
        public double Latitude { get { return _Latitude; } }

        public override bool Equals(object obj)
        {
            var other = obj as PointMarkLocation;
            return other != null && other._ID == _ID;
        }

        public override int GetHashCode()
        {
            return _ID.GetHashCode();
        }
    }
}
