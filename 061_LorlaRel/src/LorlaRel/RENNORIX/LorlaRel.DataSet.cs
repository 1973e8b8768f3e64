using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
  [System.Drawing.ToolboxBitmap(typeof(DRAROVEL_DataSet))]
  [Description("Dataset providing data from the DRAROVEL_LayerVector.")]
  [ToolboxItem(true)]
  public class DRAROVEL_DataSet : DataSet
  {
    internal bool isFreed;

    /// <summary>
    ///   Free the control resources.
    /// </summary>
    internal void freeResources (
    )
    {
      // Setting the flag first stops Dispose from freeing again.
      isFreed = true;
      (this as System.Data.DataSet).Clear ();
      (this as System.Data.DataSet).Tables.Clear ();
    }

    /// <summary>
    ///   Set a current row.
    /// </summary>
    /// <param name="_value">
    ///   context to set
    /// </param>
    internal void setCurrentRow (
      int    _value
    )
    {
      (Tables [0] as DRAROVEL_DataTable).CurrentRow = _value;
    }

    /// <summary>
    ///   Set a current row by uid.
    /// </summary>
    /// <param name="_value">
    ///   uid to set
    /// </param>
    internal void setCurrentUid (
      long   _value
    )
    {
      (Tables [0] as DRAROVEL_DataTable).CurrentUid = _value;
    }

    /// <summary>
    ///   Get a current shape.
    /// </summary>
    /// <returns>
    ///   current shape; or null if not exists
    /// </returns>
    internal DRAROVEL_Shape getActiveShape (
    )
    {
      DRAROVEL_Shape shp = (Tables[0] as DRAROVEL_DataTable).ActiveShape;

      return shp;
    }

    /// <summary>
    ///   Get the visibility of internal fields.
    /// </summary>
    /// <returns>
    ///   visibility flag
    /// </returns>
    internal bool getShowVirtualFields (
    )
    {
      bool value = (Tables[0] as DRAROVEL_DataTable).ShowVirtualFields;

      return value;
    }

    /// <summary>
    ///   Set the visibility of internal fields
    /// </summary>
    /// <param name="_value">
    ///   true if virtual fields are visible
    /// </param>
    internal void setShowVirtualFields (
      bool   _value
    )
    {
      (Tables[0] as DRAROVEL_DataTable).ShowVirtualFields = _value;
    }

    /// <summary>
    ///   Get a virtual fields enabled in the dataset.
    /// </summary>
    /// <returns>
    ///   virtual fields set.
    /// </returns>
    internal DRAROVEL_VirtualField getVirtualFields (
    )
    {
      DRAROVEL_VirtualField value = (Tables[0] as DRAROVEL_DataTable).VirtualFields;

      return value;
    }

    /// <summary>
    ///   Set a virtual fields available in dataset.
    /// </summary>
    /// <param name="_value">
    ///   virtual fields to set
    /// </param>
    internal void setVirtualFields (
      DRAROVEL_VirtualField   _value
    )
    {
      (Tables[0] as DRAROVEL_DataTable).VirtualFields = _value;
    }

    /// <summary>
    ///   Get table read-only mode.
    /// </summary>
    /// <returns>
    ///   read-only mode
    /// </returns>
    internal bool getReadOnly (
    )
    {
      bool value = (Tables[0] as DRAROVEL_DataTable).ReadOnly;

      return value;
    }

    /// <summary>
    ///   Set the  table in read-only mode.
    /// </summary>
    /// <param name="_value">
    ///   read-only mode
    /// </param>
    internal void setReadOnly (
      bool   _value
    )
    {
      (Tables [0] as DRAROVEL_DataTable).ReadOnly = _value;
    }

    /// <summary>
    ///   Get the layer.
    /// </summary>
    /// <returns>
    ///   layer
    /// </returns>
    internal DRAROVEL_LayerVector getLayer (
    )
    {
      DRAROVEL_LayerVector value = (Tables[0] as DRAROVEL_DataTable).Layer;

      return value;
    }

    /// <summary>
    ///   Create new object.
    /// </summary>
    public DRAROVEL_DataSet (
    )
    {
      // Every member below uses Tables[0] as a DRAROVEL_DataTable, so this table has to stay first and
      // must not be replaced.
      System.Data.DataTable wrap = new DRAROVEL_DataTable ();
      this.Tables.Add (wrap);
      isFreed = false;
    }

    protected override void Dispose ( bool _disposing )
    {
      if ( !isFreed )
        freeResources ();

      base.Dispose( _disposing );
    }

    /// <summary>
    ///   Open dataset.
    /// </summary>
    /// <param name="_layer">
    ///   layer to be opened; layer must be open
    /// </param>
    /// <param name="_extent">
    ///   retrieve only shapes that lie within the extent
    /// </param>
    public virtual void Open(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_Extent _extent
    )
    {
      DRAROVEL_DataSet @this = this;
      ((@this.Tables[0] as DRAROVEL_DataTable)).Open(
        _layer,
        _extent
      );
    }

    /// <summary>
    ///   Open dataset.
    /// </summary>
    /// <param name="_layer">
    ///   layer to be opened; layer must be open
    /// </param>
    /// <param name="_extent">
    ///   retrieve only shapes that lie within the extent
    /// </param>
    /// <param name="_query">
    ///   retrieve only shapes which attribute field values
    ///   match the where clause; empty string to omit;<br />
    ///   <note type="note">
    ///     <para>
    ///       Use Structure.Field[].Name for the table column from a data layer.
    ///     </para>
    ///     <para>
    ///       Use '#uid' for select shape by UID with the LIKE clause. Use 
    ///       '#activeshape' for the currently selected shape.
    ///     </para>
    ///   </note>
    /// </param>
    /// <param name="_shape">
    ///   retrieve only shapes that lie within the shape's extent;
    ///   null to omit
    /// </param>
    /// <param name="_de9im">
    ///   retrieve only shapes that meets the DE-9IM relation with the shape
    /// </param>
    /// <param name="_skipDeleted">
    ///   retrieve only shapes that are not deleted
    /// </param>
    /// <param name="_maxRecords">
    ///   maximum number of records to be retrieved; negative means all
    /// </param>
    public virtual void Open(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_Extent _extent,
      string _query,
      DRAROVEL_Shape _shape,
      string _de9im,
      bool _skipDeleted,
      int _maxRecords)
    {
      DRAROVEL_DataSet @this = this;
      ((@this.Tables[0] as DRAROVEL_DataTable)).Open(
        _layer,
        _extent,
        _query,
        _shape,
        _de9im,
        _skipDeleted,
        _maxRecords
      );
    }

    /// <summary>
    ///   Close dataset.
    /// </summary>
    public void Close()
    {
      DRAROVEL_DataSet @this = this;
      (@this.Tables[0] as DRAROVEL_DataTable).Close();
    }

    /// <summary>
    ///   Refresh a given row.
    /// </summary>
    /// <param name="_uid">
    ///   row uid
    /// </param>
    public void Refresh(
      Int64 _uid)
    {
      DRAROVEL_DataSet @this = this;
      (@this.Tables[0] as DRAROVEL_DataTable).Refresh(_uid);
    }

    /// <summary>
    ///   Current row.
    /// </summary>
    [Browsable(false)]
    public int CurrentRow
    {
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setCurrentRow   (value);
      }
    }

    /// <summary>
    ///   Current UID.
    /// </summary>
    [Browsable(false)]
    public Int64 CurrentUid
    {
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setCurrentUid   (value);
      }
    }

    /// <summary>
    ///   Active shape related to CurrentUid, or null if not exists.
    /// </summary>
    public DRAROVEL_Shape ActiveShape
    {
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getActiveShape());
      }
    }

    /// <summary>
    ///   If true then internal fields (GIS_UID) are visible in the dataset.
    /// </summary>
    public bool ShowInternalFields
    {
      // This shares state with ShowVirtualFields, so one switch controls both the internal and the
      // virtual columns.
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getShowVirtualFields   ());
      }
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setShowVirtualFields   (value);
      }
    }

    /// <summary>
    ///   If true then virtual fields (GIS_AREA, GIS_LENGTH and others)
    ///   are visible in the dataset.
    /// </summary>
    public bool ShowVirtualFields
    {
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getShowVirtualFields   ());
      }
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setShowVirtualFields   (value);
      }
    }

    /// <summary>
    ///   Virtual fields enabled in the dataset.
    /// </summary>
    public DRAROVEL_VirtualField VirtualFields
    {
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getVirtualFields   ());
      }
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setVirtualFields   (value);
      }
    }

    /// <summary>
    ///   Read-only mode.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getReadOnly   ());
      }
      set
      {
        DRAROVEL_DataSet @this = this;
        @this.setReadOnly   (value);
      }
    }

    /// <summary>
    ///   Layer Reference.
    /// </summary>
    public DRAROVEL_LayerVector Layer
    {
      get
      {
        DRAROVEL_DataSet @this = this;
        return       (@this.getLayer   ());
      }
    }
  }

  public class DRAROVEL_DataTable : System.Data.DataTable
  {
    internal DRAROVEL_BusyEvent busyEvent        ;
    internal bool           showVirtualFields        ;
    internal DRAROVEL_VirtualField virtualFields        ;
    internal LorlaRel.RTL.TObjectList<System.Object> rowList = new LorlaRel.RTL.TObjectList<System.Object> (true);
    internal int            currentRow        ;
    internal DRAROVEL_Shape     activeShape        ;
    internal bool           isLoading = false;
    internal bool           busyEnabled        ;
    internal DRAROVEL_LayerVector tempLayer        ;
    internal DRAROVEL_Shape     tempShape        ;
    internal DRAROVEL_LayerVector layer        ;
    internal DRAROVEL_Extent    extent        ;
    internal string         query        ;
    internal DRAROVEL_Shape     shape        ;
    internal string         de9im        ;
    internal bool           skipDeleted        ;
    internal int            maxRecords        ;
    internal int            cursor        ;
    internal bool           readOnly = false;

    /// <summary>
    ///   Enable busy event.
    /// </summary>
    internal void busyPrepare (
    )
    {
      busyEnabled = true;
      bool abort = false ;

      // When a handler is attached, the viewer's own busy display is skipped and the handler
      // receives 0 of 100; busyRelease sends -1, -1.
      if ( busyEvent != null) {
        busyEvent (
          this,
          new DRAROVEL_BusyEventArgs ( 0 , 100 , abort )
        );
      }
      else
        if ( layer is DRAROVEL_LayerVector       &&
             layer.Viewer != null
           )
        {
          layer.Viewer.Ref.BusyPrepare( this,
            __Global._rsrc ( __Global.GIS_RS_BUSY_DATA_LOAD ) );
        }
    }


    /// <summary>
    ///   Disable busy event.
    /// </summary>
    internal void busyRelease (
    )
    {
      busyEnabled = false;
      bool abort = false ;

      if ( busyEvent != null )
        busyEvent( this,
        new DRAROVEL_BusyEventArgs ( -1 , -1 , abort )) ;
      else
        if ( layer is DRAROVEL_LayerVector       &&
             layer.Viewer != null
           )
        {
          layer.Viewer.Ref.BusyRelease( this );
        }
    }

    /// <summary>
    ///   Requests to abort the operation.
    /// </summary>
    /// <param name="_pos">
    ///   position
    /// </param>
    /// <param name="_total">
    ///   total value 
    /// </param>
    /// <returns>
    ///    true if processing should be aborted
    /// </returns>
    internal bool busyShake (
      int    _pos  ,
      int    _total 
    )
    {
      // Without busyPrepare first, no progress is sent and the load is never aborted.
      if ( !busyEnabled ) return false;

      bool  abort = false ;

      if ( busyEvent != null) {
        DRAROVEL_BusyEventArgs notification = new DRAROVEL_BusyEventArgs(
          (Int64)(_pos), (Int64)(_total), abort);
        
        try {
          busyEvent (
            this,
            notification
          );
        }
        finally {
          // The handler's Abort is read in finally, so the reply is kept even when the handler
          // throws.
          abort = notification.Abort ;
          object __temp_Free_80_ = notification;
          LorlaRel.RTL.__Global.FreeObject (ref __temp_Free_80_);
          notification = (DRAROVEL_BusyEventArgs)__temp_Free_80_;
        }
      }
      else
        if ( layer is DRAROVEL_LayerVector
             &&
             layer.Viewer != null
             &&
             layer.Viewer.Ref.IsBusy
           )
        {
          layer.Viewer.Ref.BusyShake( this, _pos, _total, ref abort );
        }

      return abort ;
    }

    /// <summary>
    ///   Get an uid for a current row.
    /// </summary>
    /// <returns>
    ///   row uid
    /// </returns>
    internal Int64 getCurrentUid (
    )
    {
      global::Internal.TRowInfo ro ;
      Int64 res = 0 ;

      if ( !( layer is DRAROVEL_LayerVector ) ) return res ;
      // -1 means no current row; 0 is returned as the uid.
      if ( currentRow == -1 ) return res ;

      // currentRow indexes rowList, not Rows, so the two lists must stay the same length and
      // order.
      ro = (global::Internal.TRowInfo)(rowList[ currentRow ]) ;

      res = ro.Uid;

      return res;
    }

    /// <summary>
    ///   Set a current row.
    /// </summary>
    /// <param name="_value">
    ///   row to set
    /// </param>
    internal void setCurrentRow (
      int   _value
    )
    {
      DRAROVEL_DataTable @this = this;
      // Indexes outside 0..Count-1 are ignored and the current row stays as it was.
      if ( _value >= 0 && _value < rowList.Count ) {
        currentRow = _value;
        Int64 uid = @this.getCurrentUid();
        // The shape is fetched again only when its uid differs, which saves a layer lookup on each
        // move.
        if ( activeShape != null ? !( activeShape.Uid == uid ) : true )
          activeShape = layer.GetShape ( uid );
      }
    }

    /// <summary>
    ///   Set a current row by uid.
    /// </summary>
    /// <param name="_value">
    ///   uid to set
    /// </param>
    internal void setCurrentUid (
      Int64 _value
    )
    {
      DRAROVEL_DataTable @this = this;
      Int64 n ;

      int rwid;
      int nofrw = @this.Rows.Count - 1 ;

      // This is a linear scan of Rows by GIS_UID, so it needs that column; when no row matches,
      // the current row stays unchanged.
      for ( rwid = 0 ; rwid <= nofrw ; rwid++ ) {
        n = Convert.ToInt64(@this.Rows[ rwid ]["GIS_UID"]);
        if ( n == _value ) {
          currentRow = rwid;
          if ( activeShape != null ? !( activeShape.Uid == _value ) : true )
            activeShape = layer.GetShape ( n );
          break;
        }
      }
    }

    /// <summary>
    ///   Get an active shape related to current row. null if not assigned.
    /// </summary>
    /// <returns>
    ///   row uid
    /// </returns>
    internal DRAROVEL_Shape getActiveShape (
    )
    {
      DRAROVEL_DataTable @this = this;
      Int64 ro ;
      DRAROVEL_Shape res = null ;

      if ( !( layer is DRAROVEL_LayerVector ) ) return res ;

      ro = @this.getCurrentUid();
      if ( activeShape != null ? !( activeShape.Uid == ro ) : true )
        activeShape = layer.GetShape ( ro );

      res = activeShape;

      return res;
    }

    /// <summary>
    ///   Retrieve all shapes according to the provided flags.
    /// </summary>
    internal void fetchData (
    )
    {
      DRAROVEL_DataTable @this = this;
      Int64 totalSize = 0;

      if ( busyEvent != null
           ||
           ( layer.Viewer != null
             &&
             layer.Viewer.Ref.AssignedBusyEvent() != null
           )
         )
      {
        // must retrieve before enabling hourglass
        totalSize = layer.GetLastUid();
      }

      @this.busyPrepare();
      try{
        // raise busy event only in real queries - this is not the case if there is no world
        @this.prepareStructure();
        rowList.Clear();
        currentRow  = -1;
        activeShape = null;

        if ( !( layer is DRAROVEL_LayerVector ) ) {
          return;
        }

        // maxRecords 0 means no rows. The columns still exist, and currentRow stays -1.
        if ( maxRecords==0 ) {
          return;
        }

        if ( __Global.GisIsNoWorld( extent ) ) {
          return;
        }

        @this.BeginLoadData();
        try
        {
          isLoading = true;

          DRAROVEL_Shape v ;
          global::Internal.TRowInfo ro ;

          DRAROVEL_LayerVectorEnumerator ls = new
              DRAROVEL_LayerVectorEnumerator(
              layer,
              extent,
              query,
              shape,
              de9im,
              skipDeleted
            );
          try
          {
            cursor = ls.Cursor;

            // The limit is checked before a shape is read, so maxRecords = 3 loads three rows. A
            // negative value loads every shape the enumerator gives.
            while ( ( ls.MoveNext() ) && ( ( maxRecords  < 0 ) || ( rowList.Count < maxRecords ) ) )
            {
              v = ls.GetCurrent();

              ro = new global::Internal.TRowInfo( v.Uid ) ;
              // rowList is filled in the same order as Rows, so index i in rowList and Rows[i]
              // refer to the same feature; getCurrentUid relies on this.
              rowList.Add( ro );

              // Progress is reported only when the uid is a multiple of 1000, which limits the
              // calls. With uids 1..5000 there are five calls.
              if ( ( ro.Uid % 1000 ) == 0 )
              {
                // With no busy handler, totalSize stays 0 and progress is given as a fixed 50 of
                // 100, because no total is known.
                if ( totalSize == 0 ) {
                  if ( @this.busyShake ( 50 , 100 ) ) {
                    break;
                  }
                }
                else {
                  // Progress is the uid against the last uid, so 3000 of 6000 reports half done. A
                  // uid above Int32 range wraps on the cast.
                  if ( @this.busyShake ( (Int32)( ro.Uid ), (Int32)( totalSize ) ) ) {
                    break;
                  }
                }
              }

              // currentRow moves ahead before the cells are read, so getCellValue, through
              // getCurrentUid, reads the uid that was just added.
              currentRow++;

              System.Data.DataRow dr = @this.NewRow();

              int cid ;
              int nofcol = @this.Columns.Count - 1 ;
              for ( cid = 0 ; cid <= nofcol ; cid++ ) {
                string name = @this.Columns[ cid ].ColumnName ;
                dr[name] = @this.getCellValue(
                  name ,
                  @this.Columns[ cid ].DataType
                ) ;
              }

              @this.Rows.Add(dr);
            }
          }
          finally
          {
            object __temp_Free_81_ = ls;
            LorlaRel.RTL.__Global.FreeObject (ref __temp_Free_81_);
            ls = (DRAROVEL_LayerVectorEnumerator)__temp_Free_81_;
          }
        }
        finally {
          // AcceptChanges runs even when loading breaks off, so the loaded rows never count as
          // edits. isLoading is cleared only after it.
          @this.AcceptChanges();
          isLoading = false;
          @this.EndLoadData();
        }

        if ( rowList.Count > 0 )
          currentRow = 0;
        else
          currentRow = -1;

        // After loading, the first row becomes current; with no rows, uid 0 is passed to GetShape.
        activeShape = layer.GetShape( @this.getCurrentUid() );

        // The temporary layer copies the source structure, so its point shape can hold the layer's
        // field values.
        tempLayer = new DRAROVEL_LayerVector( );
        tempLayer.Open();
        tempLayer.ImportStructure( layer );

        tempShape = tempLayer.CreateShape( DRAROVEL_ShapeType.Point );
      }

      finally {
        @this.busyRelease();
      }
    }

    /// <summary>
    ///   Free open datacontext
    /// </summary>
    internal void closeData (
    )
    {
      // Dropping the layer makes later reads and edits return early until the next Open.
      layer = null;
      activeShape = null;
      currentRow = -1;
      rowList.Clear();

      object __temp_Free_82_ = tempLayer;
      LorlaRel.RTL.__Global.FreeObject (ref __temp_Free_82_);
      tempLayer = (DRAROVEL_LayerVector)__temp_Free_82_;
    }
    /// <summary>
    ///   Refreh table strucuter for opened layer
    /// </summary>
    internal void prepareStructure (
    )
    {
      DRAROVEL_DataTable @this = this;
      @this.Clear();
      @this.Columns.Clear();

      if ( !( layer is DRAROVEL_LayerVector ) ) return;

      System.Data.DataColumn dc = null ;

      DRAROVEL_VirtualField va = @this.VirtualFields;

      // The virtual columns come before the layer fields, so their position depends on which flags
      // are set.
      if ( @this.ShowVirtualFields ) {
        if ( ( va & DRAROVEL_VirtualField.GisUid ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_UID", typeof ( Int64 ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisSelected ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_SELECTED", typeof ( Boolean ) );
          dc.AllowDBNull = false;
        }

        if ( ( va & DRAROVEL_VirtualField.GisHidden ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_HIDDEN", typeof ( Boolean ) );
          dc.AllowDBNull = false;
        }

        if ( ( va & DRAROVEL_VirtualField.GisArea ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_AREA", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisLength ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_LENGTH", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCoordZ ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_COORD_Z", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCoordM ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_COORD_M", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisNow ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_NOW", typeof ( System.DateTime ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMinX ) !=0
           )
        {
          dc = @this.Columns.Add ( "GIS_MIN_X", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMinY ) !=0
           )
        {
          dc = @this.Columns.Add ( "GIS_MIN_Y", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMinZ ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MIN_Z", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMinM ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MIN_M", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMaxX ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MAX_X", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMaxY ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MAX_Y", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMaxZ ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MAX_Z", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisMaxM ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_MAX_M", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCenterX ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTER_X", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCenterY ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTER_Y", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCenterZ ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTER_Z", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCenterM ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTER_M", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCentroidX ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTROID_X", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisCentroidY ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_CENTROID_Y", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisNumPoints ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_NUM_POINTS", typeof ( Int64 ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisNumParts ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_NUM_PARTS", typeof ( Int64 ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisShapeType ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_SHAPE_TYPE", typeof ( String ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisViewerScale ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_VIEWER_SCALE", typeof ( double ) );
          dc.ReadOnly = true;
        }

        if ( ( va & DRAROVEL_VirtualField.GisViewerLevel ) != 0 )
        {
          dc = @this.Columns.Add ( "GIS_VIEWER_LEVEL", typeof ( double ) );
          dc.ReadOnly = true;
        }
      }

      int id ;
      int nofflds = layer.Fields.Count - 1;
      for ( id = 0 ; id <= nofflds ; id++ ) {
        DRAROVEL_FieldInfo pInfo = layer.FieldInfo( id );
        // Only fields with bit value 8 set get a column; every other layer field is left out of
        // the table.
        if ( ( pInfo.Flags & 8 ) == 0 ) continue;

        DRAROVEL_FieldRule fr = pInfo.Rules as DRAROVEL_FieldRule;

        // Fields with value aliases show as text, so an alias can show in place of the stored
        // number.
        if ( fr != null && fr.ValueAliases.Aliases.Count > 0 ) {
          dc = @this.Columns.Add ( pInfo.NewName, typeof ( String ) );
          dc.MaxLength = pInfo.NewWidth;
          continue;
        }

        switch ( pInfo.FieldType ) {
          case DRAROVEL_FieldType.String   :
            dc = @this.Columns.Add ( pInfo.NewName, typeof ( String ) );
            dc.MaxLength = pInfo.NewWidth;
            break;
          case DRAROVEL_FieldType.Number   :
            // A Number with no decimals maps to Int64, and one with decimals maps to double; for
            // example 2 decimals gives double.
            if ( pInfo.Decimal == 0 )
              dc = @this.Columns.Add ( pInfo.NewName, typeof ( Int64 ) );
            else
              dc = @this.Columns.Add ( pInfo.NewName, typeof ( double ) );
            break;
          case DRAROVEL_FieldType.Float    :
            dc = @this.Columns.Add ( pInfo.NewName, typeof ( double ) );
            break;
          case DRAROVEL_FieldType.Boolean  :
            dc = @this.Columns.Add ( pInfo.NewName, typeof ( Boolean ) );
            break;
          case DRAROVEL_FieldType.Date     :
            dc = @this.Columns.Add ( pInfo.NewName, typeof ( System.DateTime ) );
            break;
        }

        // readOnly on the table locks every layer column, and this is read while the columns are
        // built; changing it later needs a new Open.
        if ( @this.readOnly   )
          dc.ReadOnly = true;
        else
          if ( pInfo.ReadOnly )
            dc.ReadOnly = true;
      }

      bool joinFlag = false;

      // joinFlag is always false at this point, so the join columns are added whenever a join
      // table is set.
      if ( joinFlag == false && layer.JoinNET != null ) {
        joinFlag = true ;
        System.Data.DataTable dt = layer.JoinNET as System.Data.DataTable;

        int joinid ;

        int nofjfld = dt.Columns.Count - 1 ;
        for ( joinid = 0 ; joinid <= nofjfld ; joinid++ ) {
          // Join columns whose types are not accepted are skipped, and the names are changed so
          // they don't clash with the layer fields.
          if ( __Global.JoinFieldInfo ( dt.Columns[ joinid ].DataType ) ) {
            dc = @this.Columns.Add ( __Global.ToJoinFieldName ( dt.Columns[ joinid ].ColumnName ), dt.Columns[ joinid ].DataType );
            if ( dt.Columns[ joinid ].ReadOnly )
              dc.ReadOnly = true ;
          }
        }
      }
    }

    /// <summary>
    ///   Get a value for cell.
    /// </summary>
    /// <param name="_name">
    ///   column name
    /// </param>
    /// <param name="_type">
    ///   column data type
    /// </param>
    /// <returns>
    ///   returns the value for the cell
    /// </returns>
    internal object getCellValue (
      string   _name,
      Type _type
    )
    {
      DRAROVEL_DataTable @this = this;
      object value = System.DBNull.Value;

      // With no rows loaded every cell is DBNull.
      if ( rowList.Count < 1 ) return value;
      if ( !( layer is DRAROVEL_LayerVector ) ) return value;

      object fld;
      string rstr;
      int ints;
      int integerval;
      Int64 int64val;
      double doubleval;
      decimal decimalvadl;
      bool boolval;
      System.DateTime datetv;

      Int64 uid = @this.getCurrentUid();

      // The uid is read from rowList, so this column needs no shape lookup.
      if ( LorlaRel.RTL.__Global.CompareText(_name, "GIS_UID") == 0 )
      {
        value = uid;
        return value;
      }

      // The shape is fetched with the enumerator's cursor, so it is read in the same context as
      // the running enumeration.
      if ( activeShape != null ? !( activeShape.Uid == uid ) : true )
        activeShape = layer.GetShape ( uid, cursor );

      // Virtual names such as GIS_AREA are answered by the shape as well, so the same path fills
      // computed and attribute columns.
      fld = activeShape.GetFieldEx( _name, cursor, true);

      if ( ( fld != null ) && !LorlaRel.RTL.__Global.VarIsNull(fld) )
      {
        if ( _type == typeof( string ) )
        {
          rstr = LorlaRel.RTL.__Global.VarToString(fld) ;
          value = rstr;
        }
        else
          if ( _type == typeof(Int16) )
          {
            ints = LorlaRel.RTL.__Global.VarToInt32(fld);
            value = ints;
          }
          else
            if ( _type == typeof(Int32) )
            {
              integerval = LorlaRel.RTL.__Global.VarToInt32(fld);
              value = integerval;
            }
            else
              if ( _type == typeof(Int64) )
              {
                // Int64 and double are parsed from the string form of the value, so that text has
                // to parse under the current culture.
                int64val = Int64.Parse(LorlaRel.RTL.__Global.VarToString(fld));
                value = int64val;
              }
              else
                if ( _type == typeof(double) )
                {
                  doubleval = double.Parse(LorlaRel.RTL.__Global.VarToString(fld));
                  value = doubleval;
                }
                else
                  if ( _type == typeof(decimal) )
                  {
                    decimalvadl = decimal.Parse(LorlaRel.RTL.__Global.VarToString(fld));
                    value = decimalvadl;
                  }
                  else
                    if ( _type == typeof(bool) )
                    {
                      boolval = LorlaRel.RTL.__Global.VarToBoolean(fld);
                      value = boolval;
                    }
                    else
                      if ( _type == typeof(System.DateTime) )
                      {
                        datetv = LorlaRel.RTL.__Global.StrToDateTime(
                          LorlaRel.RTL.__Global.VarToString(fld)
                        );

                        value = datetv;
                      }
                      else
                        if ( _type == typeof(object ))
                        {
                          value = fld;
                        }
      }

      return value;
    }

    /// <summary>
    ///   Called when the value of a column is changed.
    /// </summary>
    /// <param name="_e">
    /// </param>
    protected override void OnColumnChanged ( DataColumnChangeEventArgs _e )
    {
      base.OnColumnChanged ( _e );

      // Rows filled by fetchData or Refresh also raise this event; the flag keeps them from being
      // written back to the layer.
      if ( isLoading ) return;
      if ( !( rowList.Count > 0 ) ) return;

      if ( !( layer is DRAROVEL_LayerVector ) ) return;

      System.Data.DataColumn dc = _e.Column;
      System.Data.DataRow dr    = _e.Row;
      object val                = _e.ProposedValue;

      // GIS_UID exists only when virtual fields are shown with the GisUid flag; without that
      // column this lookup throws before the edit is written back.
      Int64 uid = (Int64)dr["GIS_UID"];
      // Every edit fetches the shape again by uid and makes it editable, so the write goes to the
      // feature behind this row, not to the row under the cursor.
      activeShape = layer.GetShape( uid ).MakeEditable();

      try {
        if ( val == null || val == ( System.DBNull.Value ) ) {
          // set field to NULL
          activeShape.SetField( dc.ColumnName, LorlaRel.RTL.__Global.NullVar() );
        }
        else
          if ( dc.DataType == typeof ( String ) ) {
            string ws = val as string;
            activeShape.SetField( dc.ColumnName, ws );
          }
          else
            if ( dc.DataType == typeof ( int ) ) {
              int i4v = (int)val;
              activeShape.SetField( dc.ColumnName, i4v );
            }
            else
              if ( dc.DataType == typeof ( Int64 ) ) {
                Int64 i8v = (Int64)val;
                activeShape.SetField( dc.ColumnName, i8v );
              }
              else
                if ( dc.DataType == typeof ( double ) ) {
                  double dbv = (double)val;
                  activeShape.SetField( dc.ColumnName, dbv );
                }
                else
                  if ( dc.DataType == typeof ( decimal ) ) {
                    decimal dcmv = (decimal)val;
                    activeShape.SetField( dc.ColumnName, dcmv );
                  }
                  else
                    if ( dc.DataType == typeof ( bool ) ) {
                      bool bv = (bool)val;
                      activeShape.SetField( dc.ColumnName, bv );
                    }
                    else
                      if ( dc.DataType == typeof ( System.DateTime ) ) {
                        System.DateTime dtm = (System.DateTime)val;
                        activeShape.SetField( dc.ColumnName, dtm );
                      }
                      else
                        if ( dc.DataType == typeof ( object ) ) {
                        }
                        else
                          if ( dc.DataType == typeof ( byte ) ) {
                            byte b1 = (byte)val;
                            activeShape.SetField( dc.ColumnName, b1 );
                          }
                          else
                            if ( dc.DataType == typeof ( char ) ) {
                              char ch1 = (char)val;
                              activeShape.SetField( dc.ColumnName, ch1 );
                            }
                            else
                              if ( dc.DataType == typeof ( short ) ) {
                                short sh1 = (short)val;
                                activeShape.SetField( dc.ColumnName, sh1 );
                              }
                              else
                                if ( dc.DataType == typeof ( sbyte ) ) {
                                  sbyte sb1 = (sbyte)val;
                                  activeShape.SetField( dc.ColumnName, sb1 );
                                }
                                else
                                  if ( dc.DataType == typeof ( float ) ) {
                                    float fl1 = (float)val;
                                    activeShape.SetField( dc.ColumnName, fl1 );
                                  }
                                  else
                                    if ( dc.DataType == typeof ( TimeSpan ) ) {
                                      double dbv = ( ( (TimeSpan)val ) ).TotalMilliseconds;
                                      activeShape.SetField( dc.ColumnName, dbv );
                                    }
                                    else
                                      if ( dc.DataType == typeof ( ushort ) ) {
                                        ushort us2 = (ushort)val;
                                        activeShape.SetField( dc.ColumnName, us2 );
                                      }
                                      else
                                        if ( dc.DataType == typeof ( uint ) ) {
                                          uint ui4 = (uint)val;
                                          activeShape.SetField( dc.ColumnName, ui4 );
                                        }
                                        else
                                          if ( dc.DataType == typeof ( ulong ) ) {
                                            ulong ul8 = (ulong)val;
                                            activeShape.SetField( dc.ColumnName, ul8 );
                                          }

        // Accepting the row right after the write keeps the DataTable in step with the feature, so
        // the grid never holds pending changes for it.
        if ( dr.RowState != System.Data.DataRowState.Detached ) dr.AcceptChanges();
      }
      catch ( System.Exception ) {
        // A failed cast or a rejected SetField rolls the row back, so the grid shows the feature's
        // old value. The exception is swallowed here.
        if ( dr.RowState != System.Data.DataRowState.Detached ) dr.RejectChanges();
      }
    }
    
    /// <summary>
    ///   Create object.
    /// </summary>
    public DRAROVEL_DataTable(

    )
    {
      showVirtualFields = true                ;
      // By default the uid, selection, hidden, area and length columns are created; GIS_UID is
      // needed by edits and by moving to a uid.
      virtualFields =
        DRAROVEL_VirtualField.GisUid |
        DRAROVEL_VirtualField.GisSelected |
        DRAROVEL_VirtualField.GisHidden |

        DRAROVEL_VirtualField.GisArea |
        DRAROVEL_VirtualField.GisLength
      ;

      readOnly = false ;
    }

    /// <summary>
    ///   Open a layer.
    /// </summary>
    /// <param name="_layer">
    ///   layer to be opened; layer must be open
    /// </param>
    /// <param name="_extent">
    ///   retrieve only shapes that lie within the extent
    /// </param>
    public virtual void Open(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_Extent _extent)
    {
      // These defaults mean no query, no shape filter, skip deleted shapes and no record limit.
      this.Open(_layer, _extent, "", null, "", true, -1);
    }

    /// <summary>
    ///   Open a layer.
    /// </summary>
    /// <param name="_layer">
    ///   layer to be opened; layer must be open
    /// </param>
    /// <param name="_extent">
    ///   retrieve only shapes that lie within the extent
    /// </param>
    /// <param name="_query">
    ///   retrieve only shapes which attribute field values match the where
    ///   clause; empty string to omit;<br />
    ///   <note type="note">
    ///     <para>
    ///       Use Structure.Field[].Name for the table column from a data layer.
    ///     </para>
    ///     <para>
    ///       Use '#uid' for select shape by UID with the LIKE clause. Use 
    ///       '#activeshape' for the currently selected shape.
    ///     </para>
    ///   </note>
    /// </param>
    /// <param name="_shape">
    ///   retrieve only shapes that lie within the shape's extent; null to omit
    /// </param>
    /// <param name="_de9im">
    ///   retrieve only shapes that meets the DE-9IM relation with the shape
    /// </param>
    /// <param name="_skipDeleted">
    ///   retrieve only shapes that are not deleted
    /// </param>
    /// <param name="_maxRecords">
    ///   maximum number of records to be retrieved; negative means all
    /// </param>
    public virtual void Open(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_Extent _extent,
      string _query,
      DRAROVEL_Shape _shape,
      string _de9im,
      bool _skipDeleted,
      int _maxRecords)
    {
      DRAROVEL_DataTable @this = this;
      // Open closes first, so the old rows and the temporary layer are dropped before the new
      // filters are stored.
      @this.Close();
      layer = _layer;
      extent = _extent;
      query = _query;
      shape = _shape;
      de9im = _de9im;
      skipDeleted = _skipDeleted;
      maxRecords = _maxRecords;

      // A null layer leaves the table closed. No columns are rebuilt, so the old columns stay.
      if ( layer == null )
        return;

      @this.fetchData();
    }

    /// <summary>
    ///   Close table.
    /// </summary>
    public void Close()
    {
      DRAROVEL_DataTable @this = this;
      @this.closeData  (  );
    }

    /// <summary>
    ///   Refresh a given row.
    /// </summary>
    /// <param name="_uid">
    ///   row uid
    /// </param>
    public void Refresh(
      Int64 _uid)
    {
      DRAROVEL_DataTable @this = this;
      
      if ( layer == null )
        return;

      if ( maxRecords==0 ) {
        return;
      }

      if ( __Global.GisIsNoWorld( extent ) ) {
        return;
      }

      int oldCurrow = currentRow;
      DRAROVEL_Shape oldShape = activeShape;

      try
      {
        currentRow  = -1;
        activeShape = null;

        int i;
        int searchCount = rowList.Count - 1;
        for (i = 0; i <= searchCount; i++) {
          // Only rows already loaded can be refreshed; an unknown uid returns at once and touches
          // nothing.
          if ( ( rowList[i] as global::Internal.TRowInfo ).Uid == _uid ) {
            currentRow = i;
            break;
          }
        }

        if( currentRow==-1 )
          return;

        @this.BeginLoadData();

        try
        {
          isLoading = true;

          DRAROVEL_LayerVectorEnumerator en = 
            new DRAROVEL_LayerVectorEnumerator(
              layer,
              extent,
              "GIS_UID =" + _uid.ToString(),
              shape,
              de9im,
              skipDeleted
            );
          
          try
          {
            cursor = en.Cursor;

            DataRow dr;
            string nm;
            int cid;
            int ncol;
            while ( en.MoveNext() && ( ( maxRecords  < 0 ) || ( rowList.Count < maxRecords ) ) ) {
              dr = @this.Rows[ currentRow ];

              ncol = @this.Columns.Count - 1;
              for ( cid = 0 ; cid <= ncol ; cid++ ) {
                nm = @this.Columns[ cid ].ColumnName ;
                // Read-only columns are skipped, since writing them through DataRow would throw;
                // computed virtual columns therefore keep their loaded values.
                if ( !@this.Columns[ nm ].ReadOnly )
                  dr[ nm ] = @this.getCellValue( nm , @this.Columns[ cid ].DataType ) ;
              }
            }
          }
          finally
          {
            object __temp_Free_83_ = en;
            LorlaRel.RTL.__Global.FreeObject (ref __temp_Free_83_);
            en = (DRAROVEL_LayerVectorEnumerator)__temp_Free_83_;
          }
        }
        finally
        {
          @this.AcceptChanges();
          isLoading = false;
          @this.EndLoadData();
        }
      }
      finally {
        // The caller's row and shape come back even after an early return or an exception, because
        // the search above changed them.
        currentRow = oldCurrow;
        activeShape = oldShape;
      }
    }

    /// <summary>
    ///   Current row.
    /// </summary>
    [Browsable(false)]
    public int CurrentRow
    {
      set
      {
        DRAROVEL_DataTable @this = this;
        @this.setCurrentRow   (value);
      }
    }

    /// <summary>
    ///   Current UID.
    /// </summary>
    [Browsable(false)]
    public Int64 CurrentUid
    {
      set
      {
        DRAROVEL_DataTable @this = this;
        @this.setCurrentUid   (value);
      }
    }

    /// <summary>
    ///   Active shape related to current row, of null if not exists.
    /// </summary>
    [Browsable(false)]
    public DRAROVEL_Shape ActiveShape
    {
      get
      {
        DRAROVEL_DataTable @this = this;
        return       (@this.getActiveShape   ());
      }
    }

    /// <summary>
    ///   Virtual fields must be visible?
    /// </summary>
    [Browsable(false)]
    public bool ShowInternalFields
    {
      get
      {
        return showVirtualFields;
      }
      set
      {
        showVirtualFields = value;
      }
    }

    /// <summary>
    ///   Virtual fields must be visible?
    /// </summary>
    [Browsable(false)]
    public bool ShowVirtualFields
    {
      get
      {
        return showVirtualFields;
      }
      set
      {
        showVirtualFields = value;
      }
    }

    /// <summary>
    ///   Virtual fields enabled in dataset.
    /// </summary>
    [Browsable(false)]
    public DRAROVEL_VirtualField VirtualFields
    {
      get
      {
        return virtualFields;
      }
      set
      {
        virtualFields = value;
      }
    }

    /// <summary>
    ///   Readonly.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return readOnly;
      }
      set
      {
        readOnly = value;
      }
    }

    /// <summary>
    ///   Layer assigned to dataset.
    /// </summary>
    public DRAROVEL_LayerVector Layer
    {
      get
      {
        
        return layer;
      }
    }

    /// <summary>
    ///   Busy event.
    /// </summary>
    public event DRAROVEL_BusyEvent BusyEvent
    {
      add
      {
        busyEvent = System.Delegate.Combine( busyEvent, value ) as DRAROVEL_BusyEvent;
      }
      remove
      {
        busyEvent = System.Delegate.Remove( busyEvent, value ) as DRAROVEL_BusyEvent;
      }
    }
  }
}

namespace Internal
{
  internal class TRowInfo
  {
    public Int64 Uid;

    public TRowInfo(
      Int64 _uid)
    {
      Uid = _uid;
    }
  }
}
namespace LorlaRel.RENNORIX.GdiPlus
{
  public class DRAROVEL_GdiPlusObject {
    public System.Drawing.Graphics Graphics;
    public DRAROVEL_Bitmap Bitmap;

    public DRAROVEL_GdiPlusObject() {
    }
  }
}
