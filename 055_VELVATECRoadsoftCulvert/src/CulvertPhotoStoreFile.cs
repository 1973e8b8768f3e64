using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared.FileStore;
using System;
using System.Data;


namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Culvert extension of the Photo Store File.
    /// </summary>
    public class CulvertPhotoStoreFile : PhotoStoreFile
    {
        /// <summary>
        /// Holds the culvert ID separately from the base FeatureID. The CulvertID setter and the
        /// OnPropertyChanged override keep the two equal.
        /// </summary>
        private int     _CulvertID;
        /// <summary>
        /// Filled by Load from the row's LocationID through the photo location lookup, so it is
        /// whatever that lookup returns for the stored ID.
        /// </summary>
        private PhotoLocationLookupValue _PhotoLocation;
        /// <summary>
        /// Zero is the value the add and promote overloads pass when the caller gives no survey.
        /// </summary>
        private int     _SurveyID;

        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Constructors
        //
        //----------------------------------------------------------------------------------------------

        #region Constructors

            #region Protected Constructors

                /// <summary>
                /// Initializes a new instance of the CulvertPhotoStoreFile class.
                /// </summary>
                /// <param name="cpsManager">The CulvertPhotoStoreManager that manages this CulvertPhotoStoreFile instance.</param>
                /// <exception cref="System.ArgumentNullException">The cpsManager parameter can not be null.</exception>
                protected CulvertPhotoStoreFile(IDBConnectionProvider connectionProvider, CulvertPhotoStoreManager cpsManager) 
                    : this(connectionProvider, cpsManager, null, true)
                { }
            #endregion Protected Constructors


            #region Internal Constructors

                /// <summary>
                /// Initializes a new instance of the CulvertPhotoStoreFile class.
                /// </summary>
                /// <param name="cpsManager">The CulvertPhotoStoreManager that manages this CulvertPhotoStoreFile instance.</param>
                /// <param name="row">Table row of data that will be used to populate this instance.</param>
                /// <remarks>Raises exceptions under a couple conditions, <see cref="System.ArgumentException">ArgumentException</see> and <see cref="CulvertPhotoStoreException">CulvertPhotoStoreException</see>.</remarks>
                /// <exception cref="System.ArgumentNullException">The cpsManager parameter can not be null.</exception>
                protected internal CulvertPhotoStoreFile(IDBConnectionProvider connectionProvider, CulvertPhotoStoreManager cpsManager, DataRow row) 
                    : this(connectionProvider, cpsManager, row, true)
                { }


                /// <summary>
                /// Initializes a new instance of the CulvertPhotoStoreFile class.
                /// </summary>
                /// <param name="cpsManager">The CulvertPhotoStoreManager that manages this CulvertPhotoStoreFile instance.</param>
                /// <param name="row">Table row of data that will be used to populate this instance.</param>
                /// <param name="delayLoadFile">Determines whether the image data for this PhotoStoreFile should be loaded when this instance is created or loaded when the 
                /// File property is accessed the first time.</param>
                /// <exception cref="System.ArgumentNullException">The cpsManager parameter can not be null.</exception>
                /// <remarks>Raises exceptions under a couple conditions, <see cref="System.ArgumentException">ArgumentException</see> and <see cref="CulvertPhotoStoreException">CulvertPhotoStoreException</see>.</remarks>
                protected internal CulvertPhotoStoreFile(IDBConnectionProvider connectionProvider, CulvertPhotoStoreManager cpsManager, DataRow row, bool delayLoadFile)
                    : base(connectionProvider, cpsManager, row, delayLoadFile)
            {
            }
            #endregion Internal Constructors
        #endregion Constructors
        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Public Properties
        //
        //----------------------------------------------------------------------------------------------

        #region Public Properties
            public int CulvertID
            {
                get
                {
                    return _CulvertID;
                }
                set
                {
                    // This equality check also ends the CulvertID/FeatureID sync loop. If
                    // assigning FeatureID raises a "FeatureID" notification, the override assigns
                    // CulvertID back with the same value, and this check stops there.
                    if (_CulvertID != value)
                    {
                        _CulvertID = value;
                        // Listeners are told about CulvertID before FeatureID is updated, so
                        // during this notification FeatureID may still hold the old value.
                        OnPropertyChanged("CulvertID");
                        // Keeps the base FeatureID equal to the culvert ID. Save sends FeatureID,
                        // not CulvertID, as @FeatureID.
                        FeatureID = value;
                    }
                }
            }
            /// <summary>
            /// Photo Location
            /// </summary>
            public PhotoLocationLookupValue PhotoLocation
            {
                get
                {
                    return _PhotoLocation;
                }
                set
                {
                    // This is a reference comparison unless the lookup value type overloads !=.
                    // Assigning a different instance with the same ID still raises a notification.
                    if (_PhotoLocation != value)
                    {
                        _PhotoLocation = value;
                        OnPropertyChanged("PhotoLocation");
                    }
                }
            }

            public int SurveyID
            {
                get
                {
                    return _SurveyID;
                }
                set
                {
                    if (_SurveyID != value)
                    {
                        _SurveyID = value;
                        OnPropertyChanged("SurveyID");
                    }
                }
            }
        #endregion

        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Public Methods
        //
        //----------------------------------------------------------------------------------------------

        #region Public Methods

            #region Utility
            /// <summary>
            /// Implementation to satisfy the IEquatable interface.
            /// </summary>
            /// <param name="obj">The object to test for equality.</param>
            /// <returns>True if the objects are considered equal, otherwise false.</returns>
            public override bool Equals(object obj)
            {
                // The "as" cast turns any object that is not a CulvertPhotoStoreFile, including a
                // plain PhotoStoreFile, into null, and the typed overload then returns false.
                return Equals(obj as CulvertPhotoStoreFile);
            }


            /// <summary>
            /// Strongly typed Equals method to satisfy the IEqualityComparer of the IEquatable interface.
            /// </summary>
            /// <param name="other">The object to be tested for equality.</param>
            /// <returns>True if the passed object instance is equal to this instance, otherwise false.</returns>
            /// <remarks>Overriding the base members in this class is overkill for the little additional information that we keep about a culvert photo,
            /// but I want this class to mirror the structure of the PhotoStoreFile classes.</remarks>
            public bool Equals(CulvertPhotoStoreFile other)
            {
                // Written with == on the class's own type, so this goes through the overloaded
                // operator. That operator treats a null left side specially, which avoids
                // recursion.
                if (other == null)
                {
                    return false;
                }
                // Only base identity is compared. CulvertID, SurveyID and PhotoLocation play no
                // part, so two instances that differ only in those fields are equal.
                return base.Equals(other);
            }


            public override int GetHashCode()
            {
                // Delegates to the base so the hash stays consistent with Equals, which also
                // compares only base state.
                return base.GetHashCode();
            }
            #endregion Utility
        #endregion


        #region Private Methods

            /// <summary>
            /// Populates this instance with data from the specified data row.
            /// </summary>
            /// <param name="row"></param>
            /// <param name="dontLoadFile"></param>
            /// <remarks>Raises exceptions under a couple conditions, <see cref="System.ArgumentException">ArgumentException</see> and <see cref="CulvertPhotoStoreException">CulvertPhotoStoreException</see>.</remarks>
            protected override void Load(DataRow row, bool dontLoadFile)
            {
                // The base must load first. The culvert columns are read from the same row
                // afterwards, and the base may rely on its own fields being set before these are.
                base.Load(row, dontLoadFile);

                // The fields are assigned directly rather than through the setters, so loading
                // raises no change notifications and does not push CulvertID into FeatureID.
                _CulvertID      = (int)row["CulvertID"];
                // An (int) unbox throws InvalidCastException if the column is DBNull or holds
                // another numeric type such as long or short. This column must be a non-null int.
                _SurveyID       = (int)row["SurveyID"];
                // Same rule: LocationID must be a non-null int column.
                int locID       = (int)row["LocationID"];
                // Lookups is shared state, so the photo location depends on the lookup table
                // already being loaded when a row is read.
                _PhotoLocation  = Lookups.PhotoLocationLookup.GetByID(locID);
            }


            /// <summary>
            /// Overriden ToString method.
            /// </summary>
            /// <returns>A string representation of this instance.</returns>
            public override string ToString()
            {
                return string.Format("{0}(FSID{1}):(CulvertID{1} Survey:{2} Loc:{3}) Taken {4} AlbumID{5} Geo{6} {7}", OriginalFilename, FeatureID, SurveyID, PhotoLocation.Description, 
                                        DateTaken.ToString("MMM dd yyyy"), AlbumID, Location, AuditData);
            }
        #endregion

        #region Operator overrides

            /// <summary>
            /// Overriden Equality Oerator.
            /// </summary>
            /// <param name="lhs">Left hand side of the equation.</param>
            /// <param name="rhs">Right hand side of the equation.</param>
            /// <returns>True if the objects are considered equal, otherwise false.</returns>
            public static bool operator == (CulvertPhotoStoreFile lhs, CulvertPhotoStoreFile rhs)
            {
                // Casting to object forces a reference null test. Using == on the class type here
                // would call this operator again and recurse without end.
                if ((object)lhs == null)
                {
                    // Two nulls are equal, and null is never equal to a non-null instance.
                    return (object)rhs == null;
                }

                // lhs is known to be non-null here, and the typed Equals handles a null rhs by
                // returning false.
                return lhs.Equals(rhs);
            }


            /// <summary>
            /// Overriden Inequality Operator.
            /// </summary>
            /// <param name="lhs">Left hand side of the equation.</param>
            /// <param name="rhs">Right hand side of the equation.</param>
            /// <returns>True if the objects are NOT considered equal, otherwise false.</returns>
            public static bool operator != (CulvertPhotoStoreFile lhs, CulvertPhotoStoreFile rhs)
            {
                // Defined through == so the two operators can never disagree.
                return !(lhs == rhs);
            }
        #endregion operator overrides


        protected override void OnPropertyChanged(string propertyName)
        {
            // When the base changes FeatureID, CulvertID is copied from it. Together with the
            // setter this keeps both IDs equal whichever one is assigned. The comparison ignores
            // case, so "featureid" also triggers it.
            if (propertyName.EqualsIgnoreCase("FeatureID"))
            {
                // This runs before the base notification is forwarded, so listeners of "FeatureID"
                // already see the matching CulvertID.
                CulvertID = FeatureID;
            }
            // Every property name, including "FeatureID", is still forwarded to the base.
            base.OnPropertyChanged(propertyName);
        }
    }
}
