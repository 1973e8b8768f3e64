using Oracle.ManagedDataAccess.Types ;

namespace Internal {
  /// <summary>
  /// Oracle.ManagedDataAccess uses this attribute to build an OracleSdoGeometry whenever it reads an
  /// MDSYS.SDO_GEOMETRY value.
  /// </summary>
  [OracleCustomTypeMapping("MDSYS.SDO_GEOMETRY")]
   //! <summary>
   //! Create object factory
   //! </summary>
   internal class OracleSdoGeometryFactory : IOracleCustomTypeFactory {
     /// <summary>
    /// See <see cref="IOracleCustomTypeFactory.CreateObject"></see> for more info.
    /// </summary>
   public IOracleCustomType CreateObject() {
      return new OracleSdoGeometry() as IOracleCustomType ;
     }
   }
}
