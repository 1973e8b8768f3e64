using Oracle.ManagedDataAccess.Types ;

namespace Internal {
  /// <summary>
  /// Oracle.ManagedDataAccess uses this attribute to build a VLU whenever it reads an
  /// MDSYS.SDO_POINT_TYPE value.
  /// </summary>
  [OracleCustomTypeMapping("MDSYS.SDO_POINT_TYPE")]
   //! <summary>
   //! Create object factory
   //! </summary>
   internal class SdoPointTypeFactory : IOracleCustomTypeFactory {
     /// <summary>
    /// See <see cref="IOracleCustomTypeFactory.CreateObject"></see> for more info.
    /// </summary>
   public IOracleCustomType CreateObject() {
      return new VLU() as IOracleCustomType ;
     }
   }
}
