/*
 * Groups the data-access objects for several entities behind one object that all use the same
 * connection provider. Each property builds its object on first read and caches it in a private
 * field, so later reads return that same instance.
 */
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.FileStore.DAL;
using VELVATEC.Roadsoft.Shared.FileStore.DAL;

namespace VELVATEC.Roadsoft.Core.DAL
{
    /// <summary>
    /// Summary description for SharedSQLServerDataAccessLayer.
    /// </summary>
    public class SharedSQLServerDataAccessLayer : DALBase, ISharedOMDataAccessLayer
    {

        #region " Members "
        private IFrameworkSegmentDAL _FrameworkSegment = null;
        private IFileStoreDAL _FileStoreDAL = null;
        private IFWChangeDAL _FWChangeDAL = null;
        private IFWChangeContactInfoDAL _FWChangeContactInfoDAL = null;
        private IReminderDAL _ReminderDAL = null;
        private IPRDetailsDAL _PRDetails = null;
        private readonly IDBConnectionProvider _ConnectionProvider = null;
        #endregion

        #region " Constructors "
        /// <summary>
        /// Takes its connection from CoreUtils.GlobalUserInfo.ConnectionInfo, so that must be set
        /// before this object is created.
        /// </summary>
        public SharedSQLServerDataAccessLayer() : base( CoreUtils.GlobalUserInfo.ConnectionInfo) {
            _ConnectionProvider = CoreUtils.GlobalUserInfo.ConnectionInfo;
        }
        #endregion
      
        #region " Properties "

        public IFrameworkSegmentDAL FrameworkSegment
        {
            // Makes the debugger step over this getter; none of the other getters carry the
            // attribute.
            [System.Diagnostics.DebuggerStepThrough]
            get { return _FrameworkSegment = (_FrameworkSegment == null ? new FrameworkSegmentDAL(ConnectionProvider) : _FrameworkSegment); }
        }

        public IFileStoreDAL FileStoreDal
        {
            get { return _FileStoreDAL = (_FileStoreDAL == null ? new FileStoreDAL(ConnectionProvider): _FileStoreDAL); }
        }

        public IFWChangeDAL FWChange
        {
            get { return _FWChangeDAL = (_FWChangeDAL == null ? new FWChangeDAL(ConnectionProvider) : _FWChangeDAL); }
        }

        public IFWChangeContactInfoDAL FWChangeContactInfo
        {
            get { return _FWChangeContactInfoDAL = (_FWChangeContactInfoDAL == null ? new FWChangeContactInfoDAL(ConnectionProvider) : _FWChangeContactInfoDAL); }
        }

        public IPRDetailsDAL PRDetails
        {
            get { return _PRDetails = (_PRDetails == null ? new PRDetailsDAL(ConnectionProvider) : _PRDetails); }
        }

        public IReminderDAL Reminder
        {
            get { return _ReminderDAL = (_ReminderDAL == null ? new ReminderDAL(ConnectionProvider) : _ReminderDAL); }
        }
        #endregion
    }
}
