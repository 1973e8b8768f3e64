using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  /// <summary>
  /// Weights are scoped per user; the shared set belongs to user_id 0 and is merged into each
  /// user's list.
  /// </summary>
  public interface IWeightDAL : IDAL {
    /// <summary>
    /// Get all rows in the weights table, returning a System.Data.DataTable object.
    /// </summary>
    /// <returns></returns>
    DataTable GetWeight(int weightID);

    /// <summary>
    /// Get a list of manually defined weights applicable to a user. This list includes those the user created, plus those created by the Admin
    /// (user_id 0).
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    DataTable GetWeightNameList(int userID);

    /// <summary>
    /// Save a crash weight.
    /// </summary>
    /// <param name="weight"></param>
    int Save(Weight weight);
  }
}
