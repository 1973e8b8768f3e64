using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Base class for all transformation objects.
  /// </summary>
  public abstract class DRAROVEL_Transform: DRAROVEL_Object
  {
      #region protected

    /// <summary>
    ///  If set then object is active. The active object is usually used for
    ///  the internal computation. The non-active one usually use the
    ///  pass-thru transformation.
    /// </summary>
    protected internal bool bActive ;

    /// <summary>
    ///  Indicate if transformation object has been modified.
    /// </summary>
    protected internal bool bModified ;

        /// <summary>
        ///  in a form of WKT, mege only in current projection (not destination)
        /// </summary>
        internal protected string sCuttingPolygon;
      #endregion protected

      #region abstract
    //############################################################################
    //                             ABSTRACT
    //############################################################################

    /// <summary>
    ///  Transform point from source system to output system.
    /// </summary>
    /// <param name="_ptg">
    ///  point in source CS</param>
    /// <returns>
    ///  point in transformed CS</returns>
      public abstract DRAROVEL_Point Transform( LorlaRel.RENNORIX.DRAROVEL_Point _ptg ) ;

    /// <summary>
    ///  Transform point from output system to source system.
    /// </summary>
    /// <param name="_ptg">
    ///  point in transformed CS</param>
    /// <returns>
    ///  point in source CS</returns>
      public abstract DRAROVEL_Point Untransform( LorlaRel.RENNORIX.DRAROVEL_Point _ptg ) ;

    /// <summary>
    /// Transform point in 3D  from source system to output system.
    /// </summary>
    /// <param name="_ptg">
    ///  point in source CS</param>
    /// <remarks><para>
    /// New value is updated in parameter
    /// </para></remarks>
      public abstract void Transform3D_Ref(
        ref
      LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg ) ;

    /// <summary>
    /// Transform point in 3D  from output system to source system.
    /// </summary>
    /// <param name="_ptg">
    ///  point in transformed CS</param>
    /// <remarks><para>
    /// New value is updated in parameter
    /// </para></remarks>
      public abstract void Untransform3D_Ref(
        ref
       LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg ) ;

    #endregion

    /// <summary>
    /// Public constructor.
    /// </summary>
    public DRAROVEL_Transform()
    : base()
    {
          // A new object reports that nothing needs saving until a subclass changes a setting.
          bModified     = false;
    }

    //--------------------------------------------------------------------------
    // Methods
    //--------------------------------------------------------------------------

    /// <summary>
    ///  Load global settings.
    /// </summary>
    /// <param name="_path">
    ///  file path</param>
    public virtual void LoadFromFile(string _path)
    {
    }

    /// <summary>
    ///  Save global settings.
    /// </summary>
    /// <param name="_path">
    ///  file path</param>
    public virtual void SaveToFile(string _path)
    {
    }

    /// <summary>
    ///  Indicate if settings should be saved before releasing.
    /// </summary>
    /// <returns>
    ///  True if Modified=true</returns>
    public virtual bool MustSave()
    {
      // The base class only reports the flag. Setting or clearing bModified is left to subclasses.
      return bModified;
    }

    /// <summary>
    ///  Cutting polygon in a form of WKT.
    /// </summary>
    public String CuttingPolygon
    {
      // The WKT is stored as given, with no parsing or validation.
      get { return sCuttingPolygon; }
      set { sCuttingPolygon = value; }
    }

    /// <summary>
    ///  If set then object is active.
    /// </summary>
    public bool Active
    {
      // Only the flag changes. Nothing is recomputed when it is switched.
      get { return bActive; }
      set { bActive = value; }
    }
  }
}
