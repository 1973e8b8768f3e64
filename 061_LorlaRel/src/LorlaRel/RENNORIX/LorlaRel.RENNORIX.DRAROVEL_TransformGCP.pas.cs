using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Base class for all transformations with ground points (GPC).
  /// </summary>
  public abstract class DRAROVEL_TransformGCP: DRAROVEL_Transform
  {
      /// <summary>
      /// Indicates last error. If &lt; 0 then an invalid.
      /// GCP point number is stored
      /// </summary>
      protected internal int FError;

      /// <summary>
      /// Root mean square error statistic distance residual
      /// for a evaluated source GPC-ground point.
      ///  Residual (RMS) =
      ///  Square root of ((X calc - X source)2 + (Y calc - Y
      ///  source)2) / Number of residuals
      /// </summary>
    protected internal double FRMS ;

    /// <summary>
    ///  Indicates if transformation was prepared.
    /// </summary>
    protected internal bool bPrepared ;
    /// <summary>
    ///  Where all points are stored.
    /// </summary>
    protected internal LorlaRel.RTL.TObjectList<Object> lstGCPPoints ;
    /// <summary>
    /// The point list keeps insertion order. An index stays valid until Clear is called, because
    /// the shown code never removes single points.
    /// </summary>
    protected internal virtual int fget_PointsCount(
    ) {
        return lstGCPPoints.Count ;
    }

    protected internal virtual DRAROVEL_Point fget_PointsSrc (
        int _index
    ) {
      // Every entry is added by AddPoint as a GCPPoint. An index outside the list makes the list
      // indexer throw.
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      return gcpPoint.Source ;
    }

    protected internal virtual void fset_PointsSrc (
      int _index,
      DRAROVEL_Point _value
    )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      gcpPoint.Source = _value ;
      // Any edit to a point invalidates the prepared state, so subclasses must prepare again
      // before transforming.
      bPrepared = false ;
      bModified = true ;
    }

    protected internal virtual DRAROVEL_Point fget_PointsDst (
      int _index
    )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      return gcpPoint.Target ;
    }

    protected internal virtual void fset_PointsDst (
      int _index,
      DRAROVEL_Point _value )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      gcpPoint.Target = _value ;
      bPrepared = false ;
      bModified = true ;
    }

    protected internal virtual bool fget_PointsActive (
      int _index
    )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      return gcpPoint.Active ;
    }
    
    protected internal virtual void fset_PointsActive(
      int _index,
      bool _value
    )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      gcpPoint.Active = _value ;
      bPrepared = false ;
      bModified = true ;
    }

    protected internal virtual int fget_PointsUid (
        int _index
    )
    {
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      return gcpPoint.Uid ;
    }

    protected internal virtual void fset_PointsUid (
      int _index,
      int _value )
    { 
      global::Internal.GCPPoint gcpPoint = lstGCPPoints[_index] as global::Internal.GCPPoint ;
      gcpPoint.Uid = _value ;
      bPrepared = false ;
      bModified = true ;
    }

    //--------------------------------------------------------------------------
    // Object
    //--------------------------------------------------------------------------
    protected internal override void doDestroy()
    {
      // Clear runs first while the list still exists. The list is then freed and the field is set
      // from the result of FreeObject.
      Clear();
      Object __temp_object0 = lstGCPPoints;
      LorlaRel.RTL.__Global.FreeObject(ref __temp_object0);
      lstGCPPoints = (LorlaRel.RTL.TObjectList<Object>)__temp_object0;

      base.doDestroy();
    }

    /// <summary>
    /// Internal constructor. For internal use only.
    /// </summary>
    public DRAROVEL_TransformGCP()
    : base()
    {
          lstGCPPoints = new TObjectList<Object>();

          bPrepared    = false;
          // A new object counts as modified, so MustSave returns true even before any point is
          // added.
          bModified    = true;
    }


    //--------------------------------------------------------------------------
    // Public methods
    //--------------------------------------------------------------------------

    /// <summary>
    /// Clear all settings.
    /// </summary>
    public virtual void Clear()
    {
        lstGCPPoints.Clear();
        // Clearing does not set bModified, so whether the object must be saved depends only on
        // earlier changes.
        bPrepared = false;
    }

    /// <summary>
    ///  Add point in CS Source amd CS Destination. Set as active by default.
    /// </summary>
    /// <param name="_src">
    ///  point in Source CS</param>
    /// <param name="_dst">
    ///  point in Destination CS</param>
    /// <param name="_uid">
    ///  user id</param>
    public void AddPoint(
      DRAROVEL_Point _src,
      DRAROVEL_Point _dst,
      int        _uid )
    {
      AddPoint( _src,
                   _dst,
                   _uid,
                   true
                 );
    }

    /// <summary>
    ///  Add point in CS Source amd CS Destination.
    /// </summary>
    /// <param name="_src">
    ///  point in Source CS</param>
    /// <param name="_dst">
    ///  point in Destination CS</param>
    /// <param name="_uid">
    ///  user id</param>
    /// <param name="_active">
    ///  if true then a point is active</param>
    public void AddPoint(
      DRAROVEL_Point _src,
      DRAROVEL_Point _dst,
      int        _uid,
      bool       _active )
    {
      global::Internal.GCPPoint gcpPoint = new global::Internal.GCPPoint();
      gcpPoint.Source = _src ;
      gcpPoint.Target = _dst ;
      gcpPoint.Uid = _uid ;
      gcpPoint.Active = _active ;
      // Uid values are not checked for uniqueness, so duplicates are allowed.
      lstGCPPoints.Add( gcpPoint ) ;
      bPrepared = false;
      bModified = true;
    }

    /// <summary>
    /// Last error.
    /// Indicates last error. If &lt; 0 then an invalid.
    /// GCP point number is stored.
    /// </summary>
    public int Error {
      get {
        return FError ;
      }
    }

    /// <summary>
    /// Root mean square error.
    /// Statistic distance residual for a evaluated source GPC-ground point.
    /// <para>
    ///  Residual (RMS) =
    /// </para>
    /// <para>
    ///  Square root of ((X calc - X source)2 + (Y calc - Y source)2) / Number
    /// </para>
    /// <para>  of residuals
    /// </para>
    /// </summary>
    public double RMS {
      get {
        return FRMS ;
      }
    }

    /// <summary>
    /// Number of GCP points.
    /// </summary>
    public int PointsCount {
      get {
        return fget_PointsCount() ;
      }
    }

    /// <summary>
    /// The indexer is published under the name PointsSrc, which makes it a named indexed property
    /// in languages that support one.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("PointsSrc")]
    public DRAROVEL_Point this[ int _index]
    {
      get {
             return fget_PointsSrc (_index) ;
      }
      set {
             fset_PointsSrc (_index, value) ;
      }
    }

    /// <summary>
    /// SpecialName marks these methods as accessors of an indexed PointsDst property that C# has no
    /// syntax to declare.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public DRAROVEL_Point get_PointsDst (
      int _index
    ) {
      return fget_PointsDst (_index) ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_PointsDst (
      int _index,
      DRAROVEL_Point value
    ) {
      fset_PointsDst (_index, value) ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool get_PointsActive (
      int _index
    ) {
      return fget_PointsActive (_index) ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_PointsActive (
      int _index,
      bool value
    ) {
      fset_PointsActive (_index, value) ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int get_PointsUid (
      int _index
    ) {
      return fget_PointsUid (_index) ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_PointsUid (
      int _index,
      int value
    ) {
      fset_PointsUid (_index, value) ;
    }
}
}
