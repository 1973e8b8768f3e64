using System ;
using Oracle.ManagedDataAccess.Client ;
using Oracle.ManagedDataAccess.Types ;

namespace Internal { 
  internal class VLU : INullable, IOracleCustomType {
    private Double? X_value;
    private Double? Y_value;
    private Double? Z_value;
    private bool   null_value;
  
    [OracleObjectMappingAttribute("X")]
    public Double? X {
        get { return X_value; }
        set { X_value = value; }
    }

     [OracleObjectMappingAttribute("Y")]
    public Double? Y {
        get { return Y_value; }
        set { Y_value = value; }
    }
    
     [OracleObjectMappingAttribute("Z")]
    public Double? Z {
        get { return Z_value; }
        set { Z_value = value; }
    }


    /// <summary>
    /// Returns if this VLU object is NULL.
    /// </summary>
    public virtual bool IsNull
    {
        get { return null_value; }
    }

    /// <summary>
    /// Get a null value for this VLU object
    /// </summary>
    public static VLU Null
    {
        // Each read of this property builds a new instance, so two Null values are never the same
        // object.
        get { return CreateNull() ; }
    }

     //! <summary>
    //! Create null
    //! </summary>
    //! <returns>null value</returns>
    internal static VLU CreateNull() {
      VLU obj = new VLU() ;
      // Only this factory sets null_value, so a VLU made with new always reports IsNull as false.
      obj.null_value = true ;
      return obj;
    }

     /// <summary>
    /// Populate a custom object with data from the SDO_POINT_TYPE object
    /// </summary>
    public void FromCustomObject(OracleConnection con,Object custom_obj)
    {
      // Null ordinates are written as they stand, so a point that was read with no Z is written
      // back with no Z.
      OracleUdt.SetValue(con, custom_obj, "X", X_value) ;
      OracleUdt.SetValue(con, custom_obj, "Y", Y_value) ;
      OracleUdt.SetValue(con, custom_obj, "Z", Z_value) ;
    }

    /// <summary>
    /// Populate the SDO_POINT_TYPE from a custom object
    /// </summary>
    public void ToCustomObject(OracleConnection con,Object  custom_obj)
    {
        // A NULL ordinate comes back as null rather than zero, because the "as Double?" cast
        // yields null for a value that is not a Double.
        X = OracleUdt.GetValue(con, custom_obj, "X") as Double? ;
        Y = OracleUdt.GetValue(con, custom_obj, "Y") as Double? ;
        Z = OracleUdt.GetValue(con, custom_obj, "Z") as Double? ;
    }

  }
}
