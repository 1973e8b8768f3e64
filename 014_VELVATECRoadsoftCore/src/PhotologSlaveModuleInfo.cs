/*
 * Slave module info for a photolog layer, adding the photo field name. It is built either from
 * explicit values, which must include a non-empty photo field name, or from an ID that is looked
 * up in the database. Equality and hashing come from SlaveModuleInfo, so the photo field name
 * plays no part in them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core;

[ImmutableObject(true)]
[Serializable]
public class PhotologSlaveModuleInfo : SlaveModuleInfo, IEquatable<ISlaveModuleInfo>
{
  #region Constructor

  public PhotologSlaveModuleInfo(int id, Guid guid, string name, string ttkLayerName, string ttkPhotoFieldName,
    string definedBy, DateTime definedDate, DateTime lastModified)
    : base(id, guid, name, ttkLayerName, definedBy, definedDate, lastModified)
  {
    if (string.IsNullOrEmpty(ttkPhotoFieldName))
      throw new ArgumentNullException("ttkPhotoFieldName", "Parameter 'ttkPhotoFieldName' can not be null.");

    TTKPhotoFieldName = ttkPhotoFieldName;
  }

  /// <summary>
  /// The base receives placeholder values, and all of them are overwritten from the matching
  /// database row below.
  /// </summary>
  public PhotologSlaveModuleInfo(int id) : base(-1, Guid.Empty, string.Empty, string.Empty, string.Empty,
    DateTime.MinValue,
    DateTime.MinValue)
  {
    DALBase.ExecuteDbTransaction(transaction =>
    {
      // The procedure is called with no parameters and all returned rows are searched for the ID,
      // inside a transaction on the global connection.
      using (var dt = Procs.GetDataTable(transaction, "PL_Modules_DURPSert", null))
      {
        var row = dt.AsEnumerable().FirstOrDefault(rw => (int) rw["ID"] == id);
        // An unknown ID throws PluginException, so the constructor fails.
        if (row == null)
          throw new PluginException("Not PL w/ ID#" + id + " found.");

        ID = (int) row["ID"];
        GUID = (Guid) row["GUID"];
        Name = row["Name"].ToSafeString();
        TTKLayerName = row["TTKLayerName"].ToSafeString();
        TTKPhotoFieldName = row["TTKPhotoFieldName"].ToSafeString();
        DefinedBy = row["DefinedBy"].ToSafeString();
        DefinedDate = (DateTime) row["DefinedDate"];
        LastModified = (DateTime) row["LastModifiedDate"];
      }
    }, CoreUtils.GlobalUserInfo.ConnectionInfo);
  }

  #endregion Constructor

  #region Properties

  [Category(CATEGORY_IDENTITY)]
  [Description("Shape layer name")]
  [ReadOnly(true)]
  public string TTKPhotoFieldName { get; protected set; }

  /// <summary>
  /// For TTKLayerName "Photos" this gives "[dbo].[PL_SelectionsFromRoadSelection_Photos]".
  /// </summary>
  public string PLsFromRoadSelProcName =>
    "[dbo].[PL_SelectionsFromRoadSelection_" + TTKLayerName + "]";

  #endregion Properties

  #region overrides

  public override bool Equals(object obj)
  {
    // A plain SlaveModuleInfo argument casts to null here and gives false.
    return Equals(obj as PhotologSlaveModuleInfo);
  }

  public bool Equals(PhotologSlaveModuleInfo other)
  {
    // This compares by the base rule: ID plus both names, ignoring case.
    return other is not null && base.Equals((SlaveModuleInfo) other);
  }

  public static bool operator ==(PhotologSlaveModuleInfo lhs, PhotologSlaveModuleInfo rhs)
  {
    if (lhs is null)
      return rhs is null;

    return lhs.Equals(rhs);
  }

  public static bool operator !=(PhotologSlaveModuleInfo lhs, PhotologSlaveModuleInfo rhs)
  {
    return !(lhs == rhs);
  }

  public override int GetHashCode()
  {
    return base.GetHashCode();
  }

  public override string ToString()
  {
    return base.ToString();
  }

  #endregion overrides
}
