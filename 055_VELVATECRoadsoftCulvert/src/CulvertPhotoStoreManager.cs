using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.PCL.UtilityTypes;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Core;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace VELVATEC.Roadsoft.Culvert
{
    public class CulvertPhotoStoreManager : PhotoStoreManager
    {

        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Events
        //
        //----------------------------------------------------------------------------------------------

        #region Events
            public event CulvertPhotoStoreEventHandler CulvertPhotoAdded;
            /// <summary>
            /// Raised for a plain delete and also for a demotion back to a plain photo, because
            /// both remove the culvert record.
            /// </summary>
            public event CulvertPhotoStoreEventHandler CulvertPhotoDeleted;
            /// <summary>
            /// Raised for every update action listed in OnFileOperations. Save always reports
            /// UpdateSurvey, whichever field changed.
            /// </summary>
            public event CulvertPhotoStoreEventHandler CulvertPhotoModified;
        #endregion

        //----------------------------------------------------------------------------------------------
        // 
        // Implementation
        //
        // Protected Data Members
        //
        //----------------------------------------------------------------------------------------------

        #region Protected Data Members

            protected object _MakeCPSFileSync = new object();

        #endregion Protected Data Members
        //----------------------------------------------------------------------------------------------
        // 
        // Implementation
        //
        // Constructors
        //
        //----------------------------------------------------------------------------------------------

        #region Constructors

            #region Internal Constructors

                /// <summary>
                /// Initializes a new instance of the CulvertPhotoStoreManager class.
                /// </summary>
                /// <param name="connectionProvider">A connection support object responsible for providing database connections.
                /// If the parameter is null a DBConnection.ConnectionInfo value will be created from values in the application config file using
                /// DALRINOR.Common.DB.PCL.DBConnection.CreateConnectionInfo and if that fails ConsDB and associated LargeImageStore properties 
                /// will be used with DALRINOR.Common.DB.PCL.DBConnection.CreateLightweightConnectionInfo.</param>
                /// <param name="userInfo">The RSM user id to be associated with this instance.</param>
                /// <exception cref="System.ArgumentNullException">The user param can not be null.</exception>
                /// <exception cref="System.ArgumentException">The userId param can not be null or empty.</exception>
                internal CulvertPhotoStoreManager(IDBConnectionProvider connectionProvider, RSUserInfo userInfo) 
                    : base(connectionProvider, userInfo)
                { 

                }
            #endregion Internal Constructors
        
        #endregion Constructors
        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Public Methods
        //
        // Methods that address adding, deleting and updating CulvertPhotoStoreFile
        //
        //----------------------------------------------------------------------------------------------

        #region Public Methods

            #region CulvertPhotoStoreFile Adding
                /// <summary>
                /// Add a culvert photo to the CulvertPhotoStore.
                /// </summary>
                /// <param name="culvertID">The ID of the culvert that the photo represents.</param>
                /// <param name="fileName">The path to the photo to be stored.</param>
                /// <returns>CulvertPhotoStoreFile</returns>
                /// <exception cref="System.ArgumentNullException">The fileName is null or empty.</exception>
                /// <exception cref="System.IO.FileNotFoundException">The fileName parameter does not point to a valid file.</exception>
                /// <exception cref="System.ArgumentException">CulvertID can not be 0 or the file extension is not supported.</exception>
                /// <remarks>The file type must be one of the types in PhotoStoreManager.ImageExtensions member.</remarks>
                public CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, string fileName)
                {
                    // Zero album, an Unknown location and zero survey are the defaults. CulvertID
                    // must still be non-zero.
                    return AddCulvertPhoto(culvertID, 0, PhotoLocationLookupValue.Unknown, 0, fileName);
                }


                /// <summary>
                /// Add a culvert photo to the CulvertPhotoStore.
                /// </summary>
                /// <param name="culvertID">The ID of the Culvert that the photo represents.</param>
                /// <param name="location">The phyisical culvert's location that the photo represents.</param>
                /// <param name="fileName">The path to the photo to be stored.</param>
                /// <returns>CulvertPhotoStoreFile</returns>
                /// <exception cref="System.ArgumentNullException">The fileName is null or empty.</exception>
                /// <exception cref="System.IO.FileNotFoundException">The fileName parameter does not point to a valid file.</exception>
                /// <exception cref="System.ArgumentException">CulvertID can not be 0 or the file extension is not supported.</exception>
                /// <remarks>The file type must be one of the types in PhotoStoreManager.ImageExtensions member.</remarks>
                public CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, PhotoLocationLookupValue location, string fileName)
                {
                    return AddCulvertPhoto(culvertID, 0, location, 0, fileName);
                }


                /// <summary>
                /// Add a culvert photo to the CulvertPhotoStore.
                /// </summary>
                /// <param name="culvertID">The ID of the culvert that the photo represents.</param>
                /// <param name="surveyID">The ID of the culvert survey that the photo represents.</param>
                /// <param name="fileName">The path to the photo to be stored.</param>
                /// <returns>CulvertPhotoStoreFile</returns>
                /// <exception cref="System.ArgumentNullException">The fileName is null or empty.</exception>
                /// <exception cref="System.IO.FileNotFoundException">The fileName parameter does not point to a valid file.</exception>
                /// <exception cref="System.ArgumentException">CulvertID can not be 0 or the file extension is not supported.</exception>
                /// <remarks>The file type must be one of the types in PhotoStoreManager.ImageExtensions member.</remarks>
                public CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, int surveyID, string fileName)
                {
                    // The album defaults to 0 and the location to Unknown. Only the survey is
                    // taken from the caller.
                    return AddCulvertPhoto(culvertID, 0, PhotoLocationLookupValue.Unknown, surveyID, fileName);
                }


                /// <summary>
                /// Add a culvert photo to the CulvertPhotoStore.
                /// </summary>
                /// <param name="culvertID">The ID of the Culvert that the photo represents.</param>
                /// <param name="albumID">The ID of the photo album to be associated with this photo.</param>
                /// <param name="location">The phyisical culvert's location that the photo represents.</param>
                /// <param name="surveyID">The ID of the culvert survey that the photo represents.</param>
                /// <param name="fileName">The path to the photo to be stored.</param>
                /// <returns>CulvertPhotoStoreFile</returns>
                /// <exception cref="System.ArgumentNullException">The fileName is null or empty.</exception>
                /// <exception cref="System.IO.FileNotFoundException">The fileName parameter does not point to a valid file.</exception>
                /// <exception cref="System.ArgumentException">CulvertID can not be 0 or the file extension is not supported.</exception>
                /// <remarks>The file type must be one of the types in PhotoStoreManager.ImageExtensions member.</remarks>
                public CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, int albumID, PhotoLocationLookupValue location, int surveyID, string fileName)
                {
                    // Null or empty is rejected before File.Exists. File.Exists returns false for
                    // both, which would otherwise surface as a less specific
                    // FileNotFoundException.
                    if (fileName.IsNullOrEmpty())
                    {
                        throw new System.ArgumentNullException("fileName", "Parameter 'fileName' can not be null.");
                    }
                    // The file is checked only here. If it is removed between this check and
                    // ReadAllBytes below, the read throws an IO exception instead.
                    if (!File.Exists(fileName))
                    {
                        throw new System.IO.FileNotFoundException(fileName);
                    }
                    // Only zero is rejected here. A negative ID gets through this path, while the
                    // promote path rejects any ID <= 0.
                    if (culvertID == 0)
                    {
                        throw new System.ArgumentException("A culvert photo must be associated with a culvert.");
                    }

                    //...Verify we support the file extension
                    string ext = Path.GetExtension(fileName);
                    // The comparison ignores case, so "photo.JPG" passes when ".jpg" is listed.
                    // Path.GetExtension keeps the leading dot and returns an empty string for a
                    // name without an extension, which then fails this check.
                    if (!ImageExtensions.Contains(ext, new CaselessStringComparer()))
                    {
                        throw new System.ArgumentException("'" + fileName + "' doesn't appear to be a supported image type.");
                    }

                    //...Save info to DB
                    string origFileName = Path.GetFileName(fileName);
                    // The whole image is held in memory, together with its thumbnail, until the
                    // stored procedure call returns.
                    byte[] bytes = File.ReadAllBytes(fileName);
                    // The thumbnail, date and position are all read from the same path, so the
                    // file is opened several times. All of them describe its content at roughly
                    // the same moment.
                    byte[] thumbBytes = GetThumbnail(fileName);
                    System.DateTime dateTaken = GetImageDate(fileName);
                    double latitude, longitude;
                    // The out values are passed straight to the database as @Latitude and
                    // @Longitude, whatever GetImageLocation leaves in them when the image has no
                    // position.
                    GetImageLocation(fileName, out latitude, out longitude);
                    // This is the location description with the file's extension appended. For
                    // example, a description "Outlet" and ".jpg" give "Outlet.jpg". The path's
                    // own file name is stored as the original file name. Because
                    // the description is dereferenced here, a null location throws
                    // NullReferenceException.
                    string comment = location.Description + ext;

                    // The arguments are positional. Swapping any two ints (album, location,
                    // survey) or the two doubles (latitude, longitude) still compiles but stores
                    // wrong data.
                    CulvertPhotoStoreFile cpsFile = AddCulvertPhoto(culvertID, dateTaken, albumID, latitude, longitude, 
                                                                    origFileName, location.ID, surveyID, thumbBytes, bytes);
                    return cpsFile;
                }

                /// <summary>
                /// Add a culvert photo to the CulvertPhotoStore.
                /// </summary>
                /// <param name="culvertID">The ID of the Culvert that the photo represents.</param>
                /// <param name="location">The phyisical culvert's location that the photo represents.</param>
                /// <param name="surveyId">The ID of the culvert survey that the photo represents.</param>
                /// <param name="fileName">The path to the photo to be stored.</param>
                /// <returns>CulvertPhotoStoreFile</returns>
                /// <exception cref="System.ArgumentNullException">The fileName is null or empty.</exception>
                /// <exception cref="System.IO.FileNotFoundException">The fileName parameter does not point to a valid file.</exception>
                /// <exception cref="System.ArgumentException">CulvertID can not be 0 or the file extension is not supported.</exception>
                /// <remarks>The file type must be one of the types in PhotoStoreManager.ImageExtensions member.</remarks>
                public CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, PhotoLocationLookupValue location, int surveyId, string fileName)
                {
                    return AddCulvertPhoto(culvertID, 0, location, surveyId, fileName);
                }


                /// <summary>
                /// Add an culvert photo to the PhotoStore.
                /// </summary>
                /// <param name="culvertID">The culvert ID that the photo represents.</param>
                /// <param name="dateTaken">The date that the photo was captured.</param>
                /// <param name="albumID">The album to place the photo in.</param>
                /// <param name="latitude">The latitude where the photo was taken.</param>
                /// <param name="longitude">The longitude where the photo was taken.</param>
                /// <param name="originalFilename">The original file name for the image before it was imported.</param>
                /// <param name="locationID">The location of the culvert that the photo represents.</param>
                /// <param name="surveyID">The culvert survey that the photo represents.</param>
                /// <param name="thumbnailBytes">Binary formatted thumbnail representation of the photo.</param>
                /// <param name="fileBytes">Binary formatted representation of the photo.</param>
                /// <returns>The CulvertPhotoStoreFile that was added to the PhotoStore.</returns>
                private CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, System.DateTime dateTaken, int albumID, double latitude, double longitude, string originalFilename, 
                                                                int locationID, int surveyID, byte[] thumbnailBytes, byte[] fileBytes)
                {
                    // Alternating name and value pairs for the DAL helper. Each name must sit
                    // directly before its value, and the names must match the stored procedure's
                    // parameters.
                    object[] args = new object[]
                                         {
                                                         "@ModuleID",       RoadsoftModuleType.Culvert.ID,
                                                         "@FeatureID",      culvertID,
                                                         "@DateTaken",      dateTaken,
                                                         "@AlbumID",        albumID,
                                                         "@Latitude",       latitude,
                                                         "@Longitude",      longitude,
                                                         "@RSUser",         UserInfo.UserName,
                                                         "@WinUser",        System.Environment.UserDomainName + "\\" + System.Environment.UserName,
                                                         "@OriginalFilename", originalFilename,
                                                         "@LocationID",     locationID,
                                                         "@SurveyID",       surveyID,
                                                         "@Hash",           Security.CreateHashString(fileBytes), 
                                                         "@Photo",          fileBytes,
                                                         "@Thumbnail",      thumbnailBytes,
                                                         "@Comment",        string.Empty
                                     };
                    
                    //...Add the file. CulvertPhoto_Add will return the unique file id of the file in a datatable, we'll use it to Get the file that was just added
                    CulvertPhotoStoreFile file = null;
                    // The third argument, 3, goes with reading Tables[2] below: the procedure
                    // returns several result sets, and the new file's row is in the third one.
                    using (DataSet ds = DAL.Procs.GetDataSet(ConnectionProvider, "CulvertPhoto_Add", (byte)3, args))           
                    {
                        // Rows[0] throws IndexOutOfRangeException if that result set is empty, so
                        // a failed insert that returns no row surfaces as an exception, not as
                        // null.
                        DataTable tbl = ds.Tables[2];
                        // The file is built from the row before the DataSet is disposed. Only the
                        // built instance is used afterwards.
                        file = new CulvertPhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
                    }
                    // Listeners are notified only after the row exists and the instance is built.
                    // An exception in the procedure call means no Add event.
                    OnFileOperations(CulvertPhotoStoreActionType.Add, file);
                    return file;
                }
            #endregion Data Resource Methods

            #region CulvertPhotoStoreFile Deleting

                /// <summary>
                /// Deletes a culvert photo from the CulvertPhotoStore.
                /// </summary>
                /// <param name="queryType">The type of query to execute.</param>
                /// <param name="id">ID within the query.</param>
                /// <exception cref="CulvertPhotoStoreException">A CulvertPhotoStoreFile was not found with the specified Query Type and ID.</exception>
                public void DeleteCulvertPhoto(PhotoStoreIDQueryType queryType, int id)
                {
                    // The lookup throws CulvertPhotoStoreException when no row matches, unless
                    // _MakeCPSFileSync is hushed. In that case it returns null and the null is
                    // passed to the delete.
                    CulvertPhotoStoreFile file = GetCulvertPhoto(queryType, id);
                    DeleteCulvertPhoto(file);
                }


                /// <summary>
                /// Deletes a culvert photo from the CulvertPhotoStore.
                /// </summary>
                /// <param name="fsGuid">The unique GUID of the file to delete.</param>
                /// <exception cref="CulvertPhotoStoreException">A CulvertPhotoStoreFile was not found with the specified Query Type and ID.</exception>
                /// <remarks>Culvert photo's do not delete from the filesystem, use this method to delete by name.</remarks>
                public void DeleteCulvertPhoto(System.Guid fsGuid)
                {
                    // Same lookup-then-delete order as above. A GUID with no matching row stops
                    // here before anything is deleted.
                    CulvertPhotoStoreFile file = GetCulvertPhoto(fsGuid);
                    DeleteCulvertPhoto(file);
                }


                /// <summary>
                /// Delete a culvert photo from the CulvertPhotoStore.
                /// </summary>
                /// <param name="file">A CulvertPhotoStoreFile to delete.</param>
                /// <exception cref="System.ArgumentNullException">The file param can not be null.</exception>
                /// <remarks> Culvert photo's do not delete from the filesystem, use this method to delete by name.</remarks>
                public void DeleteCulvertPhoto(CulvertPhotoStoreFile cpsFile)
                {
                    //...Kill the event hush because we need to notify that the photo is getting deleted.
                    using (var hushHelper = new HushHelper(FileOpEventHushSync))
                        DeleteFile(cpsFile);
                    // Raised after the using block has disposed the hush helper, so this culvert
                    // Delete event and the base event it forwards are raised outside that hush.
                    // Because of that order, listeners hear of the delete only after DeleteFile
                    // has returned.
                    OnFileOperations(CulvertPhotoStoreActionType.Delete, cpsFile);
                }
            #endregion CulvertPhotoStoreFile Deleting

            #region "CulvertPhotoStoreFile Demoting"


                /// <summary>
                /// Demotes a CulvertPhotoStoreFile to a PhotoStoreFile.
                /// </summary>
                /// <param name="cpsFile">The CulvertPhotoStoreFile to demote.</param>
                /// <returns>The specified file demoted to PhotoStoreFile.</returns>
                /// <exception cref="System.ArgumentNullException">The cpsFile param can not be null.</exception>
                /// <exception cref="ArgumentException">The FSID of the specified cpsFile param is invalid.</exception>
                public IPhotoStoreFile DemoteToPhotoStoreFile(CulvertPhotoStoreFile cpsFile)
                {
                    // Checked first, because the FSID is needed both for the stored procedure and
                    // for demoting the base photo.
                    if (cpsFile == null)
                    {
                        throw new System.ArgumentNullException("cpsFile", "Parameter 'cpsFile' can not be null.");
                    }
                    int fsid = cpsFile.FSID;
                    object[] args = new object[]
                                {
                                    "@FSID", fsid
                                };
                    
                    //NOTE: stored procedure deletes row from DB, but doesn't replace
                    //      the actual file... this would be a bad idea.

                    IPhotoStoreFile psFile = null;
                    // The result table is not read. The call is made for its effect of removing
                    // the culvert row, and the using block only disposes what it returns.
                    using (DataTable tbl = DAL.Procs.GetDataTable(ConnectionProvider, "CulvertPhoto_Demote", args))
                    {
                        // Marked deleted before the base photo is fetched, so anything reacting to
                        // the demotion already sees this culvert instance as deleted.
                        cpsFile.IsDeleted = true;
                        // The same FSID now identifies a plain photo store file. The returned
                        // object is a new instance, not the culvert instance passed in.
                        psFile = DemotePhoto(PhotoStoreIDQueryType.FSID, fsid);
                    }

                    if (cpsFile != null)
                    {
                        // Demotion is reported as CulvertPhotoDeleted, because the culvert record
                        // is gone while the photo itself remains.
                        OnFileOperations(CulvertPhotoStoreActionType.DemotedToPhotoStoreFile, cpsFile);
                    }
                    return psFile;
                }
            #endregion

            #region CulvertPhotoStoreFile Getting
                /// <summary>
                /// Gets a CulvertPhotoStoreFile with the specified search criteria.
                /// </summary>
                /// <param name="queryType">The type of query to perform.</param>
                /// <param name="id">The id of the item to search for with the query.</param>
                /// <returns>A CulvertPhotoStoreFile instance containing the criteria.</returns>
                /// <exception cref="CulvertPhotoStoreException">No rows resulted from the CulvertPhotoStore_Select for the specified argumnets.</exception>
                public CulvertPhotoStoreFile GetCulvertPhoto(PhotoStoreIDQueryType queryType, int id)
                {
                    object[] args = null;
                    // Only FSID is supported. Any other query type throws before the database is
                    // touched.
                    if (queryType == PhotoStoreIDQueryType.FSID)
                    {
                        args = MakeCPSGetPhotoArgs(null, id, null, null, null, null, null, null, null, null, null, null);
                    }
                    else
                    {
                        string msg = "Unknown " + typeof(PhotoStoreIDQueryType).Name + " value encountered: '" + queryType.ToString() + "'";
                        throw new CulvertPhotoStoreException(msg);
                    }
                    // May return null only when _MakeCPSFileSync is hushed. Otherwise a missing
                    // row throws.
                    return GetCulvertPhoto(args);
                }


                /// <summary>
                /// Gets a CulvertPhotoStoreFile with the specified search criteria.
                /// </summary>
                /// <param name="fsGuid">The unique GUID of the file to search for.</param>
                /// <returns>A CulvertPhotoStoreFile instance containing the criteria.</returns>
                /// <exception cref="CulvertPhotoStoreException">No rows resulted from the CulvertPhotoStore_Select for the specified argumnets.</exception>
                /// <remarks>This method provides a mechanism to obtain a CulvertPhotoStoreFile when only the name is known.</remarks>
                public CulvertPhotoStoreFile GetCulvertPhoto(System.Guid fsGuid)
                {
                    // The GUID is the only filter besides the culvert module ID.
                    object[] args = MakeCPSGetPhotoArgs(null, null, fsGuid, null, null, null, null, null, null, null, null, null);
                    return GetCulvertPhoto(args);
                }
                

                /// <summary>
                /// Gets an CulvertPhotoStoreFile instance with the specified arguments.
                /// </summary>
                /// <param name="args">Arguments to pass to the stored procedure.</param>
                /// <returns>A CulvertPhotoStoreFiles instance with the values from the table where the fsid argument is found.</returns>
                /// <exception cref="CulvertPhotoStoreException">No rows resulted from the CulvertPhotoStore_Select for the specified argumnets.</exception>
                /// <remarks>Raises exceptions under a couple conditions, <see cref="System.ArgumentException">ArgumentException</see> and <see cref="CulvertPhotoStoreException">CulvertPhotoStoreException</see>.</remarks>
                private CulvertPhotoStoreFile GetCulvertPhoto(object[] args)
                {
                    CulvertPhotoStoreFile file = null;
                    using (DataTable tbl = DAL.Procs.GetDataTable(ConnectionProvider, "CulvertPhoto_Select", args))
                    {
                        // Only the first row is used if the arguments match several rows.
                        if (tbl.Rows.Count > 0)
                        {
                            // Passing true delays loading the image bytes until the File property
                            // is first read, so a lookup does not pull the whole photo.
                            file = new CulvertPhotoStoreFile(ConnectionProvider, this, tbl.Rows[0], true);
                        }
                        else
                        {
                            //...A missing row only raises an exception when the lookup is not hushed.
                            if (!HushHelper.IsKeyHushed(_MakeCPSFileSync))
                            {
                                // Null arguments are written as "null" so the message lists every
                                // name and value pair, for example
                                // "@ModuleID,<id>,@FeatureID,null,@FSID,42,...".
                                var temp = args.Select(param => param == null ? "null" : param.ToString());
                                var arr = temp.ToArray();
                                string str = string.Join(",", arr);
                                throw new CulvertPhotoStoreException("No rows returned from CulvertPhoto_Select for args: " + str);
                            }
                        }
                    }
                    // Null only on the hushed path. Callers that hush must check for null.
                    return file;
                }


                public PhotoStoreAlbum GetCulvertPhotoAlbum(int albumID)
                {
                    // Photos come from PopulateAlbum below, which fills the album only with
                    // culvert photos of that album ID.
                    return PhotoStoreAlbum.GetAlbum(ConnectionProvider, this, albumID);
                }


                /// <summary>
                /// Returns all CulvertPhotoStoreFile items from the CulvertPhotoStore.
                /// </summary>
                /// <returns>IEnumerable of CulvertPhotoStoreFile</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos()
                {
                    // All twelve filters are null, so only @ModuleID restricts the selection. This
                    // loads a record for every culvert photo in the module.
                    object[] args = MakeCPSGetPhotoArgs(null, null, null, null, null, null, null, null, null, null, null, null);
                    return GetCulvertPhotos(args);
                }


                /// <summary>
                /// Get an IEnumerable of CulvertPhotoStoreFile type records that match query arguments.
                /// </summary>
                /// <param name="queryType">The type of query to execute.</param>
                /// <param name="id">The value to search with.</param>
                /// <returns>IEnumerable&lt;CulvertPhotoStoreFile&gt;</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(CulvertPhotoStoreIDQueryType queryType, int id)
                {
                    object[] args = null;
                    // Each query type fills exactly one filter slot. The positions must match
                    // MakeCPSGetPhotoArgs: culvert is 1st, FSID 2nd, album 7th, survey 12th.
                    switch(queryType)
                    {
                        case CulvertPhotoStoreIDQueryType.FSID:
                            args = MakeCPSGetPhotoArgs(null, id, null, null, null, null, null, null, null, null, null, null);
                            break;
                        case CulvertPhotoStoreIDQueryType.AlbumID:
                            args = MakeCPSGetPhotoArgs(null, null, null, null, null, null, id, null, null, null, null, null);
                            break;
                        case CulvertPhotoStoreIDQueryType.CulvertID:
                            args = MakeCPSGetPhotoArgs(id, null, null, null, null, null, null, null, null, null, null, null);
                            break;
                        case CulvertPhotoStoreIDQueryType.SurveyID:
                            args = MakeCPSGetPhotoArgs(null, null, null, null, null, null, null, null, null, null, null, id);
                            break;
                        default:
                            break;
                    }
                    return GetCulvertPhotos(args);
                }

                /// <summary>
                /// Get IEnumerable of CulvertPhotoStoreFile type records that match query arguments.
                /// </summary>
                /// <param name="dateType">Either DateTaken or DateStored.</param>
                /// <param name="date">The date to search for, whether date added or date taken, depending on the type.</param>
                /// <returns>IEnumerable&lt;CulvertPhotoStoreFile&gt;</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(PhotoStoreDateQueryType dateType, System.DateTime date)
                {
                    // The 10-argument overload starts with the date type, which routes the dates
                    // either to the date-taken parameters or to the date-added parameters.
                    object[] args = MakeCPSGetPhotoArgs(dateType, date, null, null, null, null, null, null, null, null);
                    return GetCulvertPhotos(args);
                }


                /// <summary>
                /// Get IEnumerable of CulvertPhotoStoreFile type records that match query arguments.
                /// </summary>
                /// <param name="dateType">Either DateTaken or DateStored.</param>
                /// <param name="startDate">The start date to search for, whether date added or date taken, depending on the type.</param>
                /// <param name="endDate">The end date to search for, whether date added or date taken, depending on the type.</param>
                /// <returns>IEnumerable&lt;CulvertPhotoStoreFile&gt;</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(PhotoStoreDateQueryType dateType, System.DateTime startDate, System.DateTime endDate)
                {
                    // The start date and end date are passed as separate bounds. A single date
                    // goes to the @Date or @DateTaken slot instead.
                    object[] args = MakeCPSGetPhotoArgs(dateType, null, startDate, endDate, null, null, null, null, null, null);
                    return GetCulvertPhotos(args);
                }


                /// <summary>
                /// Get IEnumerable of CulvertPhotoStoreFile type records that match query arguments.
                /// </summary>
                /// <param name="culvertID">The culvert ID to match.</param>
                /// <param name="dateType">Either DateTaken or DateStored.</param>
                /// <param name="date">The date to search for, whether date added or date taken, depending on the type.</param>
                /// <returns>IEnumerable&lt;CulvertPhotoStoreFile&gt;</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(int culvertID, PhotoStoreDateQueryType dateType, System.DateTime date)
                {
                    // The culvert ID goes in the fifth position of this overload, which maps to
                    // @FeatureID.
                    object[] args = MakeCPSGetPhotoArgs(dateType, date, null, null, culvertID, null, null, null, null, null);
                    return GetCulvertPhotos(args);
                }
                

                /// <summary>
                /// Get IEnumerable of CulvertPhotoStoreFile type records that match query arguments.
                /// </summary>
                /// <param name="culvertID">The culvert ID to match.</param>
                /// <param name="dateType">Either DateTaken or DateStored.</param>
                /// <param name="startDate">The start date to search for, whether date added or date taken, depending on the type.</param>
                /// <param name="endDate">The end date to search for, whether date added or date taken, depending on the type.</param>
                /// <returns>IEnumerable&lt;CulvertPhotoStoreFile&gt;</returns>
                public IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(int culvertID, PhotoStoreDateQueryType dateType, System.DateTime startDate, System.DateTime endDate)
                {
                    object[] args = MakeCPSGetPhotoArgs(dateType, null, startDate, endDate, culvertID, null, null, null, null, null);
                    return GetCulvertPhotos(args);
                }

                /// <summary>
                /// Gets an IEnumerable of CulvertPhotoStoreFile instances with the specified search criteria.
                /// </summary>
                /// <param name="args">Arguments to pass to the stored procedure.</param>
                /// <returns>A list of CulvertPhotoStoreFiles instances corresponding to the values of a table matching the arguments.</returns>
                /// <remarks>Raises exceptions under a couple conditions, <see cref="System.ArgumentException">ArgumentException</see> and <see cref="CulvertPhotoStoreException">CulvertPhotoStoreException</see>.</remarks>
                private IEnumerable<CulvertPhotoStoreFile> GetCulvertPhotos(object[] args)
                {
                    List<CulvertPhotoStoreFile> photos = null;
                    // Every returned row is turned into an instance inside the using block. The
                    // list stays valid after the table is disposed.
                    using (DataTable tbl = DAL.Procs.GetDataTable(ConnectionProvider, "CulvertPhoto_Select", args))
                    {
                        // Sized to the row count. With no rows this returns an empty list, not
                        // null.
                        photos = new List<CulvertPhotoStoreFile>(tbl.Rows.Count);
                        foreach (DataRow row in tbl.Rows)
                        {
                            // Image bytes are loaded lazily, as in the single lookup, so listing
                            // many photos does not load them all.
                            CulvertPhotoStoreFile file = new CulvertPhotoStoreFile(ConnectionProvider, this, row, true);
                            photos.Add(file);
                        }
                    }
                    return photos;
                }

            #endregion CulvertPhotoStoreFile Getting

            #region "CulvertPhotoStoreFile Is Checking"
                /// <summary>
                /// Determines whether or not a PhotoStoreFile instance is a CulvertPhotoStoreFile type.
                /// </summary>
                /// <param name="psFile">The PhotoStoreFile to verify.</param>
                /// <param name="cpsFile">The out value that also recevies a copy of the CulvertPhotoStoreFile instance.</param>
                /// <returns>True if psFile is a CulvertPhotoStoreFile, otherwise false. If returning true, the cpsFile value will be 
                /// a copy of the CulvertPhotoStoreFile instance.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                public bool IsCulvertPhotoStoreFile(IPhotoStoreFile psFile, out CulvertPhotoStoreFile cpsFile)
                {
                    //...This is an expensive method, it will hit the DB to check for the FSID in the CulvertPhotoStore.
                    //   The hush on _MakeCPSFileSync keeps GetCulvertPhoto from throwing when no row is found.
                    using (new HushHelper(_MakeCPSFileSync))
                    {
                        // If psFile is null, this throws NullReferenceException here when FSID is
                        // read.
                        cpsFile = GetCulvertPhoto(PhotoStoreIDQueryType.FSID, psFile.FSID);
                    }
                    // Under the hush a missing row yields null, so the result is a simple true or
                    // false instead of an exception.
                    return cpsFile != null;
                }


                /// <summary>
                /// Same database lookup as the overload above. The found instance is discarded.
                /// </summary>
                public bool IsCulvertPhotoStoreFile(IPhotoStoreFile psFile)
                {
                    CulvertPhotoStoreFile cpsFile = null;
                    return IsCulvertPhotoStoreFile(psFile, out cpsFile);
                }

                /// <summary>
                /// Determines whether or not a FileStoreFile instance is a CulvertPhotoStoreFile type.
                /// </summary>
                /// <param name="fsFile">The FileStoreFile to verify.</param>
                /// <param name="cpsFile">The out value that also recevies a copy of the CulvertPhotoStoreFile instance.</param>
                /// <returns>True if psFile is a CulvertPhotoStoreFile, otherwise false. If returning true, the cpsFile value will be 
                /// a copy of the CulvertPhotoStoreFile instance.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                public bool IsCulvertPhotoStoreFile(IFileStoreFile fsFile, out CulvertPhotoStoreFile cpsFile)
                {
                    //...This is an expensive method, it will hit the DB to check for the FSID in the CulvertPhotoStore.
                    //   The hush on _MakeCPSFileSync keeps GetCulvertPhoto from throwing when no row is found.
                    using (new HushHelper(_MakeCPSFileSync))
                    {
                        // Filters on both FeatureID and FSID, so a culvert row whose FeatureID
                        // differs from fsFile.FeatureID does not count as a match.
                        object[] args = MakeCPSGetPhotoArgs(fsFile.FeatureID, fsFile.FSID, null, null, null, null, null, null, null, null, null, null);
                        cpsFile = GetCulvertPhoto(args);
                    }

                    return cpsFile != null;
                }


                /// <summary>
                /// Determines whether or not a IFileStoreFile instance is a CulvertPhotoStoreFile type.
                /// </summary>
                /// <param name="FSID">The FSID of the file to verify.</param>
                /// <returns>True if psFile is a CulvertPhotoStoreFile, otherwise false.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                public bool IsCulvertPhotoStoreFile(int fsid)
                {
                    // The base file is fetched first so its FeatureID can be added to the culvert
                    // lookup. This costs two database round trips.
                    IFileStoreFile fsFile = GetFile(fsid);
                    CulvertPhotoStoreFile cpsFile = null;

                    return IsCulvertPhotoStoreFile(fsFile, out cpsFile);
                }
            #endregion CulvertPhotoStoreFile Is Checking
            #region Argument Management
                /// <summary>
                /// Builds the stored procedure arguments for selecting culvert photos.
                /// </summary>
                /// <returns>The argument name and value pairs.</returns>
                private object[] MakeCPSGetPhotoArgs(object culvertID, object fsid, object guid,
                                                            object date, object startDate, object endDate, 
                                                            object albumID, object dateTaken, object startDateTaken, object endDateTaken,
                                                            object locationID, object surveyID)
                {
                    // Name and value pairs with @ModuleID fixed to the culvert module, so every
                    // select is limited to culvert photos. The parameters are typed object so that
                    // null can be passed for a filter that is not used.
                    object[] args = new object[]
                                        { 
                                            "@ModuleID",    RoadsoftModuleType.Culvert.ID,
                                            "@FeatureID",   culvertID,
                                            "@FSID",        fsid, 
                                            "@GUID",        guid, 
                                            "@Date",        date, 
                                            "@StartDate",   startDate,
                                            "@EndDate",     endDate,
                                            "@DateTaken",   dateTaken, 
                                            "@StartDateTaken",  startDateTaken,
                                            "@EndDateTaken", endDateTaken,
                                            "@AlbumID",     albumID,
                                            "@LocationID",  locationID,
                                            "@SurveyID",    surveyID
                                        };
                    return args;
                }



                /// <summary>
                /// Builds the stored procedure arguments for selecting culvert photos by date taken or date added.
                /// </summary>
                /// <returns>The argument name and value pairs.</returns>
                /// <exception cref="CulvertPhotoStoreException">Unknown DateQueryType encountered.</exception>
                private object[] MakeCPSGetPhotoArgs(PhotoStoreDateQueryType dateQueryType, object date, object startDate, object endDate,
                                                        object culvertID, object fsid, object guid, object albumID, object locationID, object surveyID)
                {
                    object[] args = null;

                    // The date type chooses which set of date parameters receives the dates. The
                    // other set is left null, so a query never filters on both date kinds at once.
                    switch (dateQueryType)
                    {
                        case PhotoStoreDateQueryType.ByDateTaken:
                            args = MakeCPSGetPhotoArgs(culvertID, fsid, guid, null, null, null, albumID, date, startDate, endDate, locationID, surveyID);
                            break;
                        case PhotoStoreDateQueryType.ByDateAdded:
                            args = MakeCPSGetPhotoArgs(culvertID, fsid, guid, date, startDate, endDate, albumID, null, null, null, locationID, surveyID);
                            break;
                        default:
                            {
                                // An unlisted date type throws before any database call.
                                throw new CulvertPhotoStoreException("Unknown " + dateQueryType.GetType().Name + " value encountered: '" + dateQueryType.ToString() + "'");
                            }
                    }
                    return args;
                }
            #endregion
        #endregion
        //----------------------------------------------------------------------------------------------
        // 
        // Implementation
        //
        // Protected Methods
        //
        //----------------------------------------------------------------------------------------------

        #region Protected Methods

            protected override void PopulateAlbum(PhotoStoreAlbum album)
            {
                // Each album photo added here is a culvert photo, loaded with delayed image data.
                foreach(CulvertPhotoStoreFile file in GetCulvertPhotos(CulvertPhotoStoreIDQueryType.AlbumID, album.ID))
                {
                    album.Photos.Add(file);
                }

            }
        #endregion



        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Public Methods
        //
        // Methods relating to fs file promotion
        //
        //----------------------------------------------------------------------------------------------

        #region Public Methods

            #region "CulvertPhotoStoreFile Promoting"

                /// <summary>
                /// Promotes a PhotoStoreFile to a CulvertPhotoStoreFile.
                /// </summary>
                /// <param name="psFile">The PhotoStoreFile to promote.</param>
                /// <returns>The specified file promoted to CulvertPhotoStoreFile.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                /// <exception cref="System.ArgumentException">The specified culvertID is invalid.</exception>
                public CulvertPhotoStoreFile PromoteToCulvertPhotoStoreFile(IPhotoStoreFile psFile, int culvertID)
                {
                    // Location Unknown and survey 0 are the defaults. The 4-argument overload
                    // performs all checks.
                    return PromoteToCulvertPhotoStoreFile(psFile, culvertID, PhotoLocationLookupValue.Unknown, 0);
                }

                /// <summary>
                /// Promotes a PhotoStoreFile to a CulvertPhotoStoreFile.
                /// </summary>
                /// <param name="psFile">The PhotoStoreFile to promote.</param>
                /// <param name="culvertID">The ID of the Culvert that the photo represents.</param>
                /// <param name="location">The phyisical culvert's location that the photo represents.</param>
                /// <returns>The specified file promoted to CulvertPhotoStoreFile.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                /// <exception cref="System.ArgumentException">The specified culvertID is invalid.</exception>
                public CulvertPhotoStoreFile PromoteToCulvertPhotoStoreFile(IPhotoStoreFile psFile, int culvertID, PhotoLocationLookupValue location)
                {
                    return PromoteToCulvertPhotoStoreFile(psFile, culvertID, location, 0);
                }


                /// <summary>
                /// Promotes a PhotoStoreFile to a CulvertPhotoStoreFile.  This method will not check whether or not it has already been promoted.
                /// </summary>
                /// <param name="psFile">The PhotoStoreFile to promote.</param>
                /// <param name="culvertID">The ID of the Culvert that the photo represents.</param>
                /// <param name="surveyID">The ID of the culvert survey that the photo represents.</param>
                /// <returns>The specified file promoted to CulvertPhotoStoreFile.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile param can not be null.</exception>
                /// <exception cref="System.ArgumentException">The specified culvertID is invalid.</exception>
                public CulvertPhotoStoreFile PromoteToCulvertPhotoStoreFile(IPhotoStoreFile psFile, int culvertID, int surveyID)
                {
                    // Each promote call inserts a new culvert row. Nothing here looks for an
                    // existing one, so promoting the same photo twice creates two culvert records.
                    return PromoteToCulvertPhotoStoreFile(psFile, culvertID, PhotoLocationLookupValue.Unknown, surveyID);
                }

                /// <summary>
                /// Promotes a PhotoStoreFile to a CulvertPhotoStoreFile.
                /// </summary>
                /// <param name="psFile">The PhotoStoreFile to promote.</param>
                /// <param name="culvertID">The ID of the culvert that the photo represents.</param>
                /// <param name="location">The physical location on the culvert that the photo represents.</param>
                /// <param name="surveyID">The ID of the culvert survey that the photo represents.</param>
                /// <returns>The specified file promoted to CulvertPhotoStoreFile.</returns>
                /// <exception cref="System.ArgumentNullException">The psFile or location param can not be null.</exception>
                /// <exception cref="System.ArgumentException">The specified culvertID is invalid.</exception>
                public CulvertPhotoStoreFile PromoteToCulvertPhotoStoreFile(IPhotoStoreFile psFile, int culvertID, PhotoLocationLookupValue location, int surveyID)
                {
                    if (psFile == null)
                    {
                            throw new System.ArgumentNullException("psFile", "Parameter 'psFile' can not be null.");
                        }

                    // Zero and negative IDs are both rejected here. The file-based add rejects
                    // only zero.
                    if (culvertID <= 0)
                    {
                        throw new System.ArgumentException("Specified culvert ID is invalid: '" + culvertID + "'");
                    }

                    // location.ID is read for the arguments below, so null is rejected here with a
                    // clear exception instead of a NullReferenceException.
                    if (location == null) 
                    {
                        throw new System.ArgumentNullException("location", "Parameter 'location' can not be null.");
                    }

                    //Check if the PhotoStore file has been promoted here we will make a decision about how to retrieve(assuming the file hasnt been deleted)
                    //UPDATE: (5 APR 2011): Don't check for cpsFile because we don't know that a file hasn't been deleted, if it has been then this 
                    //                      method does not restore the file.
                    CulvertPhotoStoreFile cpsFile = null; 

                        //...Add a new photo.

                        //this method is going to add a new image with no thumbnail and byte data. 

                        object[] args = new object[]
                                         {
                                                         "@ModuleID",       RoadsoftModuleType.Culvert.ID,
                                                         "@FeatureID",      culvertID,
                                                         "@DateTaken",      psFile.DateTaken,
                                                         "@AlbumID",        psFile.AlbumID,
                                                         "@Latitude",       psFile.Location.Y,
                                                         "@Longitude",      psFile.Location.X,
                                                         "@RSUser",         psFile.AuditData.RSUserName,
                                                         "@WinUser",        psFile.AuditData.UserName,
                                                         "@OriginalFilename", psFile.OriginalFilename,
                                                         "@LocationID",     location.ID,
                                                         "@SurveyID",       surveyID,
                                                         "@Photo",          new byte[0], 
                                                         "@Thumbnail",      new byte[0],
                                                         "@hash",           psFile.Hash
                                     };
                        // Unlike AddCulvertPhoto, this reads the first returned table. It gets the
                        // row from GetDataTable, whereas the file-based add reads the third result
                        // set.
                        using (DataTable tbl = DAL.Procs.GetDataTable(ConnectionProvider, "CulvertPhoto_Add", args))
                        {
                            // Rows[0] throws if the procedure returns no row, so no Add event is
                            // raised for a failed promotion.
                            cpsFile = new CulvertPhotoStoreFile(ConnectionProvider, this, tbl.Rows[0]);
                        }
                        OnFileOperations(CulvertPhotoStoreActionType.Add, cpsFile);


                    return cpsFile;
                }
        #endregion

            #region CulvertPhotoStoreFile Saving

                public override void Save(FileStoreFile file)
                {
                    if (file == null)
                    {
                            throw new System.ArgumentNullException("file", "Parameter 'file' can not be null.");
                        }
                    // Non-culvert files fall through to the base save unchanged, so one manager
                    // can save both kinds of file.
                    if (!(file is CulvertPhotoStoreFile))
                    {
                        base.Save(file);
                        return;
                    }

                    CulvertPhotoStoreFile cpsFile = (CulvertPhotoStoreFile)file;
                    object[] args = new object[]
                                     {
                                         "@FSID", cpsFile.FSID,
                                         "@ModuleID", cpsFile.Module.ID,
                                         "@FeatureID", cpsFile.FeatureID,
                                         "@OriginalFilename", cpsFile.OriginalFilename,
                                         "@DateTaken", cpsFile.DateTaken,
                                         "@AlbumID", cpsFile.AlbumID,
                                         "@Latitude", cpsFile.Location.Y,
                                         "@Longitude", cpsFile.Location.X,
                                         "@LocationID", cpsFile.PhotoLocation.ID,
                                         "@SurveyID", cpsFile.SurveyID
                                     };
                    
                    // Only the listed fields are written. Image bytes, thumbnail and hash are not
                    // part of this update.
                    DAL.Procs.ExecuteNonQuery(ConnectionProvider, "CulvertPhoto_Update", args);                    
                    // Always reported as UpdateSurvey, whatever field actually changed, so
                    // listeners should reload the whole record.
                    OnFileOperations(CulvertPhotoStoreActionType.UpdateSurvey, cpsFile);
                }
            #endregion
        #endregion Public Methods
        //----------------------------------------------------------------------------------------------
        // 
        // Interface
        //
        // Protected Methods
        //
        //----------------------------------------------------------------------------------------------

        #region "Protected Methods"

            #region Event Raising

                /// <summary>
                /// Method to raise the appropriate event based on the file operation that has occurred.
                /// </summary>
                /// <param name="action">A CulvertPhotoStoreActionType describing the operation that occurred.</param>
                /// <param name="psFile">The CulvertPhotoStoreFile to raise with the event.</param>
                /// <seealso cref="HushHelper"></seealso>
                protected void OnFileOperations(CulvertPhotoStoreActionType action, CulvertPhotoStoreFile psFile)
                {
                    // The handler is copied into a local so the null check and the Invoke use the
                    // same delegate, even if a subscriber detaches in between.
                    CulvertPhotoStoreEventHandler lh = null;
                    switch (action)
                    {
                        case CulvertPhotoStoreActionType.Add:
                            lh = CulvertPhotoAdded;
                            break;
                        case CulvertPhotoStoreActionType.Delete:
                        // A demotion and a delete both remove the culvert record, so both raise
                        // CulvertPhotoDeleted.
                        case CulvertPhotoStoreActionType.DemotedToPhotoStoreFile:
                            lh = CulvertPhotoDeleted;
                            break;
                        case CulvertPhotoStoreActionType.UpdateAlbum:
                        case CulvertPhotoStoreActionType.UpdateDateTaken:
                        case CulvertPhotoStoreActionType.UpdateLocation:
                        case CulvertPhotoStoreActionType.UpdateEvaluationLocation:
                        case CulvertPhotoStoreActionType.UpdateSurvey:
                            lh = CulvertPhotoModified;
                            break;
                        // Any other action raises no culvert event but is still forwarded to the
                        // base below.
                        default:
                            break;
                    }
                    if (lh != null)
                    {
                        CulvertPhotoStoreEventArgs e = new CulvertPhotoStoreEventArgs(action, psFile);

                        // Handlers run synchronously on the calling thread. An exception thrown by
                        // a handler skips the base notification that follows.
                        lh.Invoke(this, e);
                    }
                    //...Lastly, configure to also raise the event on PhotoStoreFile events, users might not be interested in the more detailed event.
                    base.OnFileOperations(CulvertPhotoStoreEventArgs.Translate(action), psFile);
                }
            #endregion Event Raising

        #endregion Protected Methods
    }
}
