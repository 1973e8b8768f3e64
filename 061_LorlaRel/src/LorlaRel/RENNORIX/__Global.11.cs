using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Warehouse of global elements.
  /// </summary>
  public static partial class __Global
  {
    #region private
    #region Styles
    #endregion
    #endregion
    #region Register Layer methods
    #endregion
    #region DRAROVEL_OperationSet
#endregion

  }
}
