/*
 * Sign map layer that refreshes the selection-info rows for one shape UID from a stored procedure
 * run for the current session.
 */
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core;

public class SignMapLayer : ArchivableMapLayer
{
  public SignMapLayer(string layername, int viewLayerID)
    : base(RoadsoftLayerType.Sign, layername, viewLayerID) { }

  protected override void UpdateSelectionInfoFromSelectionTableForUID(int shapeUID)
  {
    if (shapeUID == 0)
      return;

    var storedProcName = SelectionInfo_StoredProcName;

    if (storedProcName == string.Empty)
      return;

    // select the right row
    var rows = SelectionInfoDataTable.Select("UID=" + shapeUID);
    if (rows == null || rows.Length == 0)
      return;

    var dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, storedProcName, "@sessionID",
      CoreUtils.GlobalUserInfo.SessionID, "@uid", shapeUID);

    int cnt = 0;
    // The i-th returned row fills the i-th matching row, with every column except UID copied by
    // name, so the result must contain each other column of SelectionInfoDataTable.
    foreach (DataRow inRow in dt.Rows)
    {
      foreach (DataColumn col in SelectionInfoDataTable.Columns)
      {
        if (col.ColumnName != "UID")
          rows[cnt][col.ColumnName] = inRow[col.ColumnName];
      }
      cnt++;
    }
  }
}
