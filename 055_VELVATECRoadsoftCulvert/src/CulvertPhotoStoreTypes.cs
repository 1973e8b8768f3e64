using System.Xml.Serialization;

using DALRINOR.Common.Utils;
using DALRINOR.Common.Photo;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Handlers receive the manager that raised the event together with details of the photo-store
    /// action.
    /// </summary>
    public delegate void CulvertPhotoStoreEventHandler(CulvertPhotoStoreManager manager, CulvertPhotoStoreEventArgs args);

    /// <summary>
    /// Specifies the ID that is being used in the object query. One of the following:
    /// <list type="bullet">
    /// <item>FSID - a PhotoStoreFile (PSF) ID number.</item>
    /// <item>AlbumID - a CulvertPhotoAlbum (CPA) ID number.</item>
    /// <item>CulvertID - a (Culvert) ID number.</item>
    /// <item>SurveyID - a CulvertSurvey (CSR) ID number.</item>
    /// </list>
    /// </summary>
    public enum CulvertPhotoStoreIDQueryType
    {
        [System.ComponentModel.Description("FSID")]
        FSID,

        [System.ComponentModel.Description("AlbumID")]
        AlbumID,

        [System.ComponentModel.Description("CulvertID")]
        CulvertID,

        [System.ComponentModel.Description("SurveyID")]
        SurveyID
    } //enum

    /// <summary>
    /// Each Description attribute holds the display text for the action, which may differ from the
    /// member name.
    /// </summary>
    public enum CulvertPhotoStoreActionType
    {
        /// <summary>
        /// Unspecified is the first member and so the value 0, the default for a field never set to
        /// a real action.
        /// </summary>
        [System.ComponentModel.Description("Unspecified/Unknown")]
        Unspecified,

        [System.ComponentModel.Description("Add")]
        Add,

        [System.ComponentModel.Description("Delete")]
        Delete,

        [System.ComponentModel.Description("Get/Read")]
        Get,

        [System.ComponentModel.Description("Update Album")]
        UpdateAlbum,

        [System.ComponentModel.Description("Update Date-Taken")]
        UpdateDateTaken,

        [System.ComponentModel.Description("Update Location")]
        UpdateLocation,

        [System.ComponentModel.Description("Update Eval-Location Location")]
        UpdateEvaluationLocation,

        [System.ComponentModel.Description("Update Survey")]
        UpdateSurvey,

        /// <summary>
        /// DemotedToPhotoStoreFile names the action of turning a culvert photo back into a plain
        /// photo-store file.
        /// </summary>
        [System.ComponentModel.Description("Demote to PhotoStoreFile")]
        DemotedToPhotoStoreFile
    } //enum

    /// <summary>
    /// Internal kind of store a query runs against: the general file store, the photo store, or the
    /// culvert store.
    /// </summary>
    internal enum QueryType
    {
        FileStore,
        PhotoStore,
        CulvertStore
    }
}
