/*
 * Gives the linear pavement-mark code one object through which it reaches each of its data-access
 * classes. Each property builds its DAL on first use from this object's ConnectionProvider and
 * returns the cached instance afterwards, so all DALs obtained from one instance share the same
 * connection provider.
 */
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PavementMark.Linear;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
   public class LinearMarkSQLServerDataAccessLayer : DALBase, ILinearMarkOMDataAccessLayer
   {
      /// <summary>
      /// Connection details come from CoreUtils.GlobalUserInfo.ConnectionInfo when the object is
      /// constructed, so that info must be set before this object is created.
      /// </summary>
      public LinearMarkSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo)
      { }

      /// <summary>
      /// These backing fields stay null until their property is first read.
      /// </summary>
      private ILinearMarkDAL _LinearMark;
      private ISegmentDAL _Segment;
      private ILinearMarkDataManagerDAL _LinearMarkDataManager;
      private ILinearMarkTypeDAL _LinearMarkType;
      private IInspectionDAL _Inspection;
      private IProjectDAL _Project;
      private IDataCollectDAL _DataCollect;
      private ILinearDefaultDAL _LinearDefault;
      private ILinearMarkTypePartialDAL _LinearMarkTypePartial;

      public ILinearMarkDAL LinearMark
      {
         // The null-coalescing assignment creates the DAL only when the field is null, so later
         // reads return the same instance.
         get { return _LinearMark ?? (_LinearMark = new LinearMarkDAL(ConnectionProvider)); }
      }

      public IInspectionDAL Inspection
      {
         get { return _Inspection ?? (_Inspection = new InspectionDAL(ConnectionProvider)); }
      }

      public IProjectDAL Project
      {
         get { return _Project ?? (_Project = new ProjectDAL(ConnectionProvider)); }
      }

      public IDataCollectDAL DataCollect
      {
         get { return _DataCollect ?? (_DataCollect = new DataCollectDAL(ConnectionProvider)); }
      }

      public ISegmentDAL Segment
      {
         get { return _Segment ?? (_Segment = new SegmentDAL(ConnectionProvider)); }
      }

      public ILinearMarkDataManagerDAL LinearMarkDataManager
      {
         get { return _LinearMarkDataManager ?? (_LinearMarkDataManager = new LinearMarkDataManagerDAL(ConnectionProvider)); }
      }

      public ILinearMarkTypeDAL LinearMarkType
      {
         get { return _LinearMarkType ?? (_LinearMarkType = new LinearMarkTypeDAL(ConnectionProvider)); }
      }

      public ILinearDefaultDAL LinearDefault
      {
         get { return _LinearDefault ?? (_LinearDefault = new LinearDefaultDAL(ConnectionProvider)); }
      }

      public ILinearMarkTypePartialDAL LinearMarkTypePartial
      {
         get { return _LinearMarkTypePartial ?? (_LinearMarkTypePartial = new LinearMarkTypePartialDAL(ConnectionProvider)); }
      }
   }
}
