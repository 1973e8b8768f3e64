/*
 * Groups the bridge, inspection and maintenance data-access objects behind one object, building
 * each on its first request and returning the same one afterwards. All three share this object's
 * connection provider, which the constructor takes from the global user info.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Diagnostics;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Bridge
{
  public class BridgeSQLServerDataAccessLayer : DALBase, IBridgeOMDataAccessLayer
  {
    private BridgeDAL _BridgeDAL;
    private BridgeInspectionDAL _BridgeInspectionDAL;
    private BridgeMaintenanceDAL _BridgeMaintenanceDAL;

    internal BridgeSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo) { }

    /// <summary>
    /// Later reads return the same BridgeDAL, and callers see it only through the IBridgeDAL
    /// interface.
    /// </summary>
    public IBridgeDAL Bridge
    {
      [DebuggerStepThrough()]
      get { if (_BridgeDAL == null)
      {
        _BridgeDAL = new BridgeDAL(ConnectionProvider);
      }
        return _BridgeDAL;
      }
    }
    public IBridgeInspectionDAL BridgeInspection
    {
      [DebuggerStepThrough()]
      get { if (_BridgeInspectionDAL == null)
      {
        _BridgeInspectionDAL = new BridgeInspectionDAL(ConnectionProvider);
      }
        return _BridgeInspectionDAL;
      }
    }
    public IBridgeMaintenanceDAL BridgeMaintenance
    {
      [DebuggerStepThrough()]
      get { if (_BridgeMaintenanceDAL == null)
      {
        _BridgeMaintenanceDAL = new BridgeMaintenanceDAL(ConnectionProvider);
      }
        return _BridgeMaintenanceDAL;
      }
    }
  }
}
