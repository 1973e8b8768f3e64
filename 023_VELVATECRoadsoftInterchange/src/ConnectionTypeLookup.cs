/*
 * Defines the connection-type lookup value and the list that loads it through the base Lookup
 * class from zlkINTCHG_ConnectionType, sorted by description, over the shared
 * CoreUtils.GlobalUserInfo connection.
 */
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
  #region "Lookup Class"

  public class ConnectionTypeLookupValue : LookupValue
  {
    public ConnectionTypeLookupValue() : base() { }
    public ConnectionTypeLookupValue(int id, string desc) : base(id, desc) { }
  }

  public class ConnectionTypeLookup : Lookup<ConnectionTypeLookupValue>
  {
    public ConnectionTypeLookup()
      : base("SELECT code, description FROM zlkINTCHG_ConnectionType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
    {


    }
  }


  #endregion

}
