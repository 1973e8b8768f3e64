/*
 * Holds one alternate name for a road identified by a PR number, as a prefix direction, name, type
 * and suffix direction plus a combined FullName, and loads, saves and deletes such aliases through
 * stored procedures. Setting any of the four parts rebuilds FullName and then raises
 * PropertyChanged, so bound views see a consistent name. The constructors store FullName as given,
 * so loaded rows keep the database's FullName until a part is changed. Equality compares all five
 * strings with EqualsIgnoreCase, and hashing uses FullName alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Road
{
    public class PRAlias : INotifyPropertyChanged, IEquatable<PRAlias>
    {
        #region Fields

        private string _DirectionPrefix;
        private string _DirectionSuffix;
        private string _FullName;
        private string _Name;
        private string _Type;

        #endregion
        #region Methods

        public static void DeleteAliases(IDBConnectionProvider connectionProvider, int prNo, List<int> aliasIDs)
        {
            // The IDs go to the procedure as one XML string built with "Aliases" and "AliasID" as
            // element names, so any number of IDs fit in a single call.
            string ids = SharedUtils.CreateXmlIDString(aliasIDs, "Aliases", "AliasID");
            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(connectionProvider, "dbo.ROAD_AliasPRsDelete",
                "@IDs", ids, 
                "@PRNo", prNo);
        }
        public static PRAlias GetCurbrateTors(int prNo)
        {
            PRAlias alias = null;
            // Uses the global user connection rather than a passed provider; the PDir and SDir
            // columns become the prefix and suffix directions.
            using (DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "dbo.ROAD_PRAliasGet",
                    "@PRNo", prNo))
            {
                // Exactly one row is required: for example 0 or 2 rows throw "0 rows returned when
                // 1 was expected.", so the method never returns null.
                if (dt.Rows.Count != 1)
                {
                    throw new RoadModuleException(dt.Rows.Count.ToString() + " rows returned when 1 was expected.");
                }
                DataRow dr = dt.Rows[0];
                alias = new PRAlias(
                        dr["PDir"].ToSafeString(),
                        dr["SDir"].ToSafeString(),
                        dr["Name"].ToSafeString(),
                        dr["Type"].ToSafeString(),
                        dr["FullName"].ToSafeString()
                        );
            }
            return alias;
        }
        public static List<PRAlias> GetPRAliases(int prNo)
        {
            List<PRAlias> aliases = new List<PRAlias>();
            // Returns an empty list when the procedure yields no rows; rows map to aliases in the
            // order returned.
            using (DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetAliases",
                "@PRNo", prNo))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    PRAlias pa = new PRAlias(
                        dr["PDir"].ToSafeString(),
                        dr["SDir"].ToSafeString(),
                        dr["Name"].ToSafeString(),
                        dr["Type"].ToSafeString(),
                        dr["FullName"].ToSafeString()
                        );
                    aliases.Add(pa);
                }
            }
            return aliases;
        }
        #endregion


        #region Properties

        public string DirectionPrefix
        {
            get { return _DirectionPrefix; }
            // The change check means assigning the same value raises no event; FullName is rebuilt
            // before the event so handlers read the new combined name.
            set { if (_DirectionPrefix != value) { _DirectionPrefix = value; UpdateFullName(); OnPropertyChanged("DirectionPrefix"); } }
        }
        public string DirectionSuffix
        {
            get { return _DirectionSuffix; }
            set { if (_DirectionSuffix != value) { _DirectionSuffix = value; UpdateFullName(); OnPropertyChanged("DirectionSuffix"); } }
        }
        public string FullName
        {
            get { return _FullName; }
            // FullName can only change by way of its parts, through UpdateFullName.
            set { throw new InvalidOperationException("FullName is not settable."); }
        }
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; UpdateFullName(); OnPropertyChanged("Name"); } }
        }
        public string Type
        {
            get { return _Type; }
            set { if (_Type != value) { _Type = value; UpdateFullName(); OnPropertyChanged("Type"); } }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// FullName is taken as passed, not derived from the parts, so it can disagree with them
        /// until a part setter runs.
        /// </summary>
        public PRAlias(string directionPrefix, string directionSuffix, string name, string type, string fullName)
        {
            this._DirectionPrefix = directionPrefix;
            this._DirectionSuffix = directionSuffix;
            this._FullName = fullName;
            this._Name = name;
            this._Type = type;
        }

        public PRAlias()
            : this(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty)
        {
        }
        #endregion


        public PRAlias Clone()
        {
            PRAlias alias = new PRAlias(_DirectionPrefix, _DirectionSuffix, _Name, _Type, _FullName);
            return alias;
        }
        /// <summary>
        /// Writes the current fields, including the stored FullName, under the given PR number.
        /// </summary>
        public void Save(IDBConnectionProvider connectionProvider, int prNo)
        {
            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(connectionProvider, "dbo.ROAD_AliasPRUpdate",
                "@PRNo", prNo,
                "@PrefixDir", _DirectionPrefix,
                "@Name", _Name,
                "@Type", _Type,
                "@SuffixDir", _DirectionSuffix,
                "@FullName", _FullName);
        }
        private void UpdateFullName()
        {
            // Empty or null parts are skipped so no double spaces appear: prefix "N", name "Main",
            // type "St", suffix "" gives "N Main St " and Trim leaves "N Main St"; with only name
            // "Main" the result is "Main".
            _FullName = ((!string.IsNullOrEmpty(_DirectionPrefix) ? _DirectionPrefix + " " : string.Empty) +
                        (!string.IsNullOrEmpty(_Name) ? _Name + " " : string.Empty) +
                        (!string.IsNullOrEmpty(_Type) ? _Type + " " : string.Empty) +
                        (!string.IsNullOrEmpty(_DirectionSuffix) ? _DirectionSuffix : string.Empty)).Trim();
        }

        /// <summary>
        /// Keeps the backing delegate field, and so its subscribers, out of serialization.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed after the null check is still not null
            // when invoked.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        #region IEquatable<PRAlias> Members

        public override bool Equals(object obj)
        {
            return Equals(obj as PRAlias);
        }

        public bool Equals(PRAlias other)
        {
            // The GetType check makes an instance of a derived type unequal to a base instance
            // even when all strings match.
            return !(Object.ReferenceEquals(other, null)) && this.GetType() == other.GetType() && (
                DirectionPrefix.EqualsIgnoreCase(other.DirectionPrefix)
                && DirectionSuffix.EqualsIgnoreCase(other.DirectionSuffix)
                && FullName.EqualsIgnoreCase(other.FullName)
                && Name.EqualsIgnoreCase(other.Name)
                && Type.EqualsIgnoreCase(other.Type)
                );
        }

        public static bool operator ==(PRAlias lhs, PRAlias rhs)
        {
            // A null left side is equal only to a null right side; a null right side with a
            // non-null left side reaches Equals, which returns false.
            if (Object.ReferenceEquals(lhs, null))
            {
                return Object.ReferenceEquals(rhs, null);
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(PRAlias lhs, PRAlias rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Aliases whose FullName differs only in case get the same hash; a null FullName
            // hashes to 0.
            return _FullName == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(_FullName);
        }

        public override string ToString()
        {
            return _FullName;
        }
        #endregion
    }
}
