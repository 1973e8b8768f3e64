/*
 * Describes where a crash happened on a road: its PR number, framework segment, milepoint,
 * reference intersection name and latitude and longitude. An instance is built in one of two ways.
 * The crash-ID constructor fills its fields through Load, which makes one data-access call.
 * GetCrashLocationsOnPR makes one instance per returned row through the full constructor. Internal
 * setters raise PropertyChanged only when a value actually changes. Equality, hashing and the ==
 * and != operators compare the crash ID alone, so two instances with the same ID count as equal
 * even if their other fields differ.
 */
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash.OM
{
    /// <summary>
    /// Flat list representation of a Roadsoft Crashes Record.
    /// </summary>
    public class CrashLocation : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// _ID is the crash ID and is the only field used for equality and hashing.
        /// </summary>
        private Int32 _UID, _ID;
        private Int32 _PRNo;
        /// <summary>
        /// Stays null until first needed; the PR getter creates it from _PRNo, and the PRNo setter
        /// resets it.
        /// </summary>
        private PR _PR = null;
        private Int32 _FWSegID;
        private Decimal _MP;
        private String _IntersectionName;
        private String _Longitude;
        private String _Latitude;
        #endregion

        /// <param name="crashID">The ID of the crash.</param>
        public static CrashLocation Create(Int32 crashID)
        {
            return new CrashLocation(crashID);
        }

        public static List<CrashLocation> GetCrashLocationsOnPR(Int32 prno, bool includeAnimalCrashes)
        {
            List<CrashLocation> Locations = new List<CrashLocation>();
            // The using block disposes the DataTable after every row has been copied into new
            // objects.
            using (DataTable dtResult = DAL.OMDAL.CrashLocation.GetCrashLocationsOnPR(prno, includeAnimalCrashes))
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    Int32 ID = (Int32)dr["ID"];
                    Int32 uid = (Int32)dr["UID"];
                    PR RoadPR = null;
                    // When the result has a PRName column, the PR gets the name from the row;
                    // otherwise it is built from the number alone.
                    if(dr.Table.Columns.Contains("PRName"))
                    {
                        RoadPR = new PR(prno, dr["PRName"].ToString());
                    }else
                    {
                        RoadPR = new PR(prno);
                    }
                    
                    Int32 fwSegID = (Int32)dr["FWSegID"];
                    Decimal mp = (Decimal)dr["MP"];
                    // Rows whose IntName is DBNull keep this placeholder text instead of an empty
                    // or null name.
                    String intName = "No Reference Found...";
                    if (dr["IntName"] != DBNull.Value) intName = dr["IntName"].ToString();
                    String Lat = dr["Lat"].ToSafeString();
                    String Lon = dr["Lon"].ToSafeString();
                    CrashLocation crashLocation = new CrashLocation(ID, uid, RoadPR, fwSegID, mp, intName, Lat, Lon);
                    // The full constructor does not take a PR number, so it is set here to keep
                    // PRNo in line with RoadPR.
                    crashLocation._PRNo = prno;
                    Locations.Add(crashLocation);
                }

            }
            return Locations;
        }


        public CrashLocation(Int32 crashID)
        {
             _ID = crashID;
            // Load may assign _ID again with the same value.
            Load(crashID);
        }

        public CrashLocation(Int32 crashID, 
                Int32 uid, 
                PR pr,
                Int32 fwsegID,
                Decimal mp, 
                String intersectionName,
                String Latitude,String Longitude)
        {
            _ID = crashID;
            _UID = uid;
            _PR = pr;
            _FWSegID = fwsegID;
            _MP = mp;
            _IntersectionName = intersectionName;
            _Latitude = Latitude;
            _Longitude = Longitude;
        }

        #region Properties
        [Category("Location")]
        [DisplayName("Framework Segment")]
        [Browsable(false)]
        public Int32 FrameworkSegmentID
        {
            get
            {
                return _FWSegID;

            }
            internal set
            {
                if(_FWSegID != value)
                {
                    _FWSegID = value;
                    OnPropertyChanged("FrameworkSegmentID");
                }
            }
        }

        [Category("Location")]
        [DisplayName("Roadsoft ID")]
        public Int32 ID
        {
            get
            {
                return _ID;
            }
        }

        [Category("Location")]
        [DisplayName("Reference Int.")]
        [Browsable(false)]
        public String IntersectionName
        {
            get
            {
                return _IntersectionName;
            }
        }

        [Category("Location")]
        public Decimal Milepoint
        {
            get
            {
                return _MP;

            }

            internal set
            {
                if(_MP != value)
                {
                    _MP = value;
                    OnPropertyChanged("Milepoint");
                }
            }
        }

        [Browsable(false)]
        public PR PR
        {
            get
            {
                // A PR is created lazily from _PRNo, so an instance with no PR reads PR 0 until
                // PRNo is set.
                if(_PR == null)
                {
                    _PR = new PR(_PRNo);
                }
                return _PR;
            }
        }

        [Category("Location")]
        [DisplayName("PR Number")]
        [Browsable(false)]
        public Int32 PRNo
        {
            get
            {
                return _PRNo;
            }

            internal set
            {
                if(_PRNo != value)
                {
                    // Clearing the cached PR makes the next PR read rebuild it from the new
                    // number.
                    _PR = null;
                    _PRNo = value;
                    OnPropertyChanged("PRNo");
                }
            }
        }

        [Category("Location")]
        [DisplayName("UID")]
        public Int32 UID
        {
            get
            {
                return _UID;
            }
        }


        #endregion Properties

        //Get a crash location based on CrashID
        private void Load(Int32 CrashID)
        {
            try
            {
                using (DataTable dtCrashLocation = DAL.OMDAL.CrashLocation.GetCrashLocation(CrashID))
                {
                    // Each row overwrites the fields, so when there are several rows the last one
                    // wins. With no rows, the fields other than _ID keep their defaults, for
                    // example a UID of 0. Load never sets latitude or longitude, so these stay
                    // null for instances built from a crash ID.
                    foreach (DataRow dr in dtCrashLocation.Rows)
                    {
                        _ID = CrashID;
                        _UID = (Int32)dr["UID"];
                        _PRNo = (Int32)dr["PRNo"];
                        if (dr.Table.Columns.Contains("PRName"))
                        {
                            _PR = new PR((Int32)dr["PRNo"],dr["PRName"].ToString());
                        }else
                        {
                            // This cast compiles only because PR defines an explicit conversion
                            // from Int32.
                            _PR = (PR)(Int32)dr["PRNo"];
                        }
                        
                        _FWSegID = (Int32)dr["FWSegID"];
                        _MP = (Decimal)dr["MP"];
                        _IntersectionName = "No Reference Found...";
                        if (dr["IntName"] != DBNull.Value) _IntersectionName = dr["IntName"].ToString();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a bad cast of a column value, is rethrown with the crash
                // ID in the message and the original exception kept as the inner exception.
                throw new CrashOMException("Exception getting Crash info for Crash ID: " + CrashID.ToString(),exp);
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// The attribute applies to the event's backing field, so subscribers are left out when the
        /// object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave the call with a null delegate.
            PropertyChangedEventHandler risePropertyChanged = PropertyChanged;
            if (risePropertyChanged != null)
            {
                risePropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //INotifyPropertyChanged

        #region IEquatable<CrashLocation>
        public override bool Equals(object obj)
        {
            return Equals(obj as CrashLocation);
        }

        public bool Equals(CrashLocation other)
        {
            // Casting to object makes this a reference check and stops the overloaded == from
            // calling Equals again in a loop.
            if ((object)other == null)
                return false;

            return this._ID == other._ID;
        }
        #endregion IEquatable<CrashLocation>

        #region overloaded comparison operators
        public static bool operator ==(CrashLocation lhs, CrashLocation rhs)
        {
            // Two nulls compare as equal; a null left side and a non-null right side compare as
            // unequal.
            if ((object)lhs == null) return ((object)rhs == null);

            return lhs.Equals(rhs);
        }
        public static bool operator !=(CrashLocation lhs, CrashLocation rhs)
        {
            return !(lhs == rhs);
        }
        #endregion overloaded comparison operators

        public override int GetHashCode()
        {
            // The hash uses only _ID, which keeps it in line with Equals.
            return _ID.GetHashCode();
        }

        public override string ToString()
        {
            // The second value adds 32 to the PR number and then adds the milepoint; for crash 5
            // on PR 100 at milepoint 1.5 this gives "CrashID: 5 : 133.5".
            return String.Format("CrashID: {0} : {1}",_ID,((Decimal)(_PRNo + 32))+_MP );
        }

    }


}
