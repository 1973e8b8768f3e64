using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	public abstract partial class DRAROVEL_Shape
		:DRAROVEL_ShapeAbstract
	{
		#region Consts

		/// <summary>
		/// Current lock level.
		/// </summary>
		internal DRAROVEL_Lock FLock;
		/// <summary>
		/// If true, the last part is fixed by fixLastPart while locked.
		/// </summary>
		internal bool FFixLastPart;
		#endregion

		#region Protected
		/// <summary>
		/// Tag for any purpose.
		/// </summary>
		protected internal IntPtr FTag;

		/// <summary>
		/// Tag pointer. Used as a pointer in native libraries.
		/// </summary>
		protected internal object FTagPointer;

		/// <summary>
		/// Internal processing tang.
		/// </summary>
		protected internal IntPtr FTagInternal;

		/// <summary>
		/// Values array.
		/// </summary>
		protected internal DRAROVEL_FieldList mappedFields;

		/// <summary>
		/// Extent to which shape has been indexed at the moment.
		/// </summary>
		protected internal DRAROVEL_Extent oldIndexExtent;

		/// <summary>
		/// Indexed at which part CS calculation should start from.
		/// </summary>
		protected internal int indexDist2PartCS;

		/// <summary>
		/// Current cursor position.
		/// </summary>
		protected internal int FCursor;

		/// <summary>
		/// 3-D shape flag.
		/// </summary>
		protected internal bool FShape3D;

		/// <summary>
		/// Shape is empty.
		/// </summary>
		protected internal bool FIsEmpty;
		#endregion

		#region Protected
		/// <summary>
		/// Access to master layer containing this Shape.
		/// </summary>
		protected internal DRAROVEL_LayerVector FLayer;

		/// <summary>
		/// If true manage RTree by shape.
		/// </summary>
		protected internal bool FManageRTree;

		/// <summary>
		/// Access to internal parameters list for a Shape.
		/// </summary>
		protected internal DRAROVEL_ParamsSectionVector FParams;

		/// <summary>
		/// Access to parent shape if exists. But be ready for a null reference.
		/// </summary>
		protected internal DRAROVEL_Shape FParent;

		/// <summary>
		/// Points array.
		/// </summary>
		protected internal DRAROVEL_Bytes FPoints;

		/// <summary>
		/// Parts array.
		/// </summary>
		protected internal DRAROVEL_Bytes FParts;

		/// <summary>
		/// Z points array.
		/// </summary>
		protected internal DRAROVEL_Bytes FPointsZ;

		/// <summary>
		/// Minimum Z coordinate.
		/// </summary>
		protected internal double FPointsZMin;

		/// <summary>
		/// Maximum Z coordinate.
		/// </summary>
		protected internal double FPointsZMax;

		/// <summary>
		/// M points array.
		/// </summary>
		protected internal DRAROVEL_Bytes FPointsM;

		/// <summary>
		/// Minimum M coordinate.
		/// </summary>
		protected internal double FPointsMMin;

		/// <summary>
		/// Maximum M coordinate.
		/// </summary>
		protected internal double FPointsMMax;

		/// <summary>
		/// Part types array.
		/// </summary>
		protected internal DRAROVEL_Bytes FPartTypes;

		/// <summary>
		/// Shape UID.
		/// </summary>
		protected internal long FUid;

		/// <summary>
		/// Type of this Shape (internal).
		/// </summary>
		protected internal DRAROVEL_ShapeType FShapeType;

		/// <summary>
		/// If shape is result of Add (false) or Get (true) operation. True has a higher overhead but allows Revert operation.
		/// </summary>
		protected internal bool FIsMapped;

		/// <summary>
		/// If true, internal processing is reserved.
		/// </summary>
		protected internal bool FIsReverted;

		/// <summary>
		/// Deleted shape.
		/// </summary>
		protected internal bool FIsDeleted;

		/// <summary>
		/// If true Shape is not allowd to be modified, otherwise it is undcnown value.
		/// </summary>
		protected internal bool FIsFixed;

		/// <summary>
		/// If true Shape is hidden or can not be edited.
		/// </summary>
		protected internal bool FIsHidden;

		/// <summary>
		/// If true Shape can be editable.
		/// </summary>
		protected internal bool FIsEditable;

		/// <summary>
		/// Shape is a result of a call to AddShape method.
		/// </summary>
		protected internal bool FIsNewShape;

		/// <summary>
		/// Shape has been modified.
		/// </summary>
		protected internal bool FIsModified;

		/// <summary>
		/// Shape geometry has been modified.
		/// </summary>
		protected internal bool FGeometryChanged;

		/// <summary>
		/// Dimension type.
		/// </summary>
		protected internal DRAROVEL_DimensionType FDimension;

		protected internal abstract int fget_SmartSize();
		#endregion

		#region Public abstract

		/// <summary>
		/// Adds a point to the last part.
		/// </summary>
		/// <param name="_ptg">Point to be added.</param>
		public abstract void AddPoint( DRAROVEL_Point _ptg );

		/// <summary>
		/// Adds a 3D point to the last part.
		/// </summary>
		/// <param name="_ptg">Point to be added.</param>
		public abstract void AddPoint3D( DRAROVEL_Point3D _ptg );

		/// <summary>
		/// Distance from a point to a given part.
		/// </summary>
		/// <param name="_ptg">Reference point.</param>
		/// <param name="_prec">Precision.</param>
		/// <param name="_part">Part index.</param>
		/// <param name="_proj">Projection of the point onto the part.</param>
		/// <returns>Distance.</returns>
		public abstract double Distance2Part( DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj );

		/// <summary>
		/// Distance from a point to a given part in the coordinate system.
		/// </summary>
		/// <param name="_ptg">Reference point.</param>
		/// <param name="_prec">Precision.</param>
		/// <param name="_part">Part index.</param>
		/// <param name="_proj">Projection of the point onto the part.</param>
		/// <returns>Distance.</returns>
		public abstract double Distance2PartCS( DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj );

		/// <summary>
		/// Exports the shape as GML.
		/// </summary>
		public abstract string ExportToGML();

		/// <summary>
		/// Exports the shape as EWKT.
		/// </summary>
		public abstract string ExportToEWKT();

		/// <summary>
		/// Exports the shape as EWKB.
		/// </summary>
		public abstract void ExportToEWKB( ref object _ewkb );

		/// <summary>
		/// Exports the shape as WKT.
		/// </summary>
		public abstract string ExportToWKT();

		/// <summary>
		/// Exports the shape as WKB.
		/// </summary>
		public abstract void ExportToWKB( ref object _wkb );

		/// <summary>
		/// Exports the shape as GDO.
		/// </summary>
		public abstract void ExportToGDO( ref object _gdo );

		/// <summary>
		/// Exports the shape as a variant.
		/// </summary>
		public abstract void ExportToVAR( ref object _var );

		/// <summary>
		/// Exports the shape as JSON.
		/// </summary>
		public abstract string ExportToJSON();

		/// <summary>
		/// Updates a point at a given position.
		/// </summary>
		public abstract void UpdatePoint( int _part, int _pos, DRAROVEL_Point _ptg );

		/// <summary>
		/// Updates a 3D point at a given position.
		/// </summary>
		public abstract void UpdatePoint3D( int _part, int _pos, DRAROVEL_Point3D _ptg );
		#endregion

		#region Property

		/// <summary>
		/// Shape UID  as returned by Shape.GetField('$UID') with no call to attribute stream.
		/// As for all objects this is as fast as possible.
		/// </summary>
		protected internal long fget_Uid()
		{
			return FUid;
		}

		/// <summary>
		/// Tag for any purpose.
		/// </summary>
		/// <param name="_value">
		/// Value for Tag.
		/// </param>
		protected internal void fset_Tag( IntPtr _value )
		{
			FTag = _value;
		}

		/// <summary>
		/// Tag for any purpose.
		/// </summary>
		/// <returns>
		/// Value for Tag
		/// </returns>
		protected internal IntPtr fget_Tag()
		{
			return FTag;
		}

		/// <summary>
		/// Tag pointer. Used as a pointer in native libraries.
		/// </summary>
		/// <param name="_value">
		/// Value for Tag pointer.
		/// </param>
		protected internal void fset_TagPointer( object _value )
		{
			FTagPointer = _value;
		}

		/// <summary>
		/// Tag pointer. Used as a pointer in native libraries.
		/// </summary>
		/// <returns>
		/// Value of Tag pointer.
		/// </returns>
		protected internal object fget_TagPointer()
		{
			return FTagPointer;
		}

		/// <summary>
		/// Internal processing tang.
		/// </summary>
		/// <param name="_value">
		/// Value for internal processing tag.
		/// </param>
		protected internal void fset_TagInternal( IntPtr _value )
		{
			FTagInternal = _value;
		}

		/// <summary>
		/// Internal processing tag.
		/// </summary>
		/// <returns>
		/// Value of internal processing tag.
		/// </returns>
		protected internal IntPtr fget_TagInternal()
		{
			return FTagInternal;
		}

		/// <summary>
		/// Access to master viewer containing the Layer.
		/// </summary>
		/// <returns>
		/// Access to master viewer. If not exists, return nil.
		/// </returns>
		protected internal DRAROVEL_ViewerRef fget_Viewer()
		{
			if ( this.Layer != null )
				return this.Layer.Viewer;
			else
				return null;
		}

		/// <summary>
		/// Refer to parameters section with list of overridden parameters.
		/// If LocalParams is false, it is refer to Layer.Params.
		/// </summary>
		protected internal DRAROVEL_ParamsSectionVector fget_Params()
		{
			DRAROVEL_ParamsSectionVector resValue;

			// With no local params, the layer's params are returned. Without a layer, a private
			// section is created and kept, so later calls return the same instance.
			if ( FParams == null )
			{
				if ( this.Layer != null )
					resValue = this.Layer.Params;
				else
				{
					// should never happen but for sanity
					resValue = new DRAROVEL_ParamsSectionVector(); ;
					FParams = resValue;
				}
			}
			else
			{
				// A layer set to ignore shape params overrides local params even when they exist.
				if ( ( this.Layer != null ) && ( this.Layer.bIgnoreShapeParams ) )
					resValue = this.Layer.Params;
				else
					resValue = FParams;
			}

			// Shape is set on every call, even on the shared layer section, so it always refers to
			// the last shape that asked.
			resValue.Shape = this;

			return resValue;
		}

		/// <summary>
		/// Refer to parameters section with list of overridden parameters.
		/// If LocalParams is false, it is refer to Layer.Params.
		/// </summary>
		/// <param name="_value">
		/// Values for Overridden list
		/// </param>
		protected internal void fset_Params( DRAROVEL_ParamsSectionVector _value )
		{
			// The old local section is freed before being replaced by a fresh copy of _value, so
			// the caller keeps ownership of _value.
			object obj = FParams ;
			FreeObject( ref obj ) ;
			FParams = (DRAROVEL_ParamsSectionVector)obj ;
			FParams = new DRAROVEL_ParamsSectionVector();
			FParams.Assign( (DRAROVEL_ParamsSectionVector)_value ) ;
		}

		/// <summary>
		/// Parts array as a raw bytes.
		/// </summary>
		/// <returns>
		/// Raw bytes.
		/// </returns>
		
		protected internal byte[] fget_Parts()
		{
			byte[] resValue = null ;

			// Returns null rather than an empty array for point shapes and empty shapes.
			if ( this.PartsSize > 0 )
			{
				Array.Resize(ref resValue, this.PartsSize );
				FParts.CopyTo( resValue, 0, 0, PartsSize );
			}
			else
			   resValue= null ;

			return resValue ;
		}

		/// <summary>
		/// Part types array as a raw bytes.
		/// </summary>
		/// <returns>
		/// Raw bytes.
		/// </returns>
		
		protected internal byte[] fget_PartTypes()
		{
			byte[] resValue = null ;

			if ( this.PartTypesSize > 0 )
			{
				Array.Resize(ref resValue, this.PartTypesSize );
				if ( FPartTypes != null )
					FPartTypes.CopyTo(resValue, 0, 0, this.PartTypesSize);
			}
			else
				resValue = null ;

			return resValue;
		}

		/// <summary>
		/// Size of Parts structure in bytes.
		/// </summary>
		/// <returns>
		/// Size of Parts structure in bytes.
		/// </returns>
		protected internal int fget_PartsSize()
		{
			int resValue;

			if( !IsEmpty )
			{
				// 36 bytes cover the 32-byte extent plus one 4-byte count, then 4 bytes per part
				// plus one more word. A 3-part polygon gives 36 + 4 * 4 = 52.
				if (  ( ShapeType == DRAROVEL_ShapeType.Polygon  ) ||
					  ( ShapeType == DRAROVEL_ShapeType.Arc      ) ||
					  ( ShapeType == DRAROVEL_ShapeType.MultiPatch )
				   )
					resValue = 36 + 4 * ( GetNumParts() + 1 );
				else if ( ShapeType == DRAROVEL_ShapeType.Point   ) resValue =  0  ;
				else if ( ShapeType == DRAROVEL_ShapeType.MultiPoint   ) resValue =36  ;
				else   resValue = 0 ;
			}
			else
				resValue = 0 ;

			return resValue ;
		}

		/// <summary>
		/// Access to points array.
		/// </summary>
		/// <returns>
		/// Points array.
		/// </returns>
		
		protected internal byte[] fget_Points()
		{
			byte[]    resValue = null ;
			
			// Empty shapes yield a zero-length array, not null as fget_Parts returns.
			int i = PointsSize; Array.Resize(ref resValue, i);
			FPoints.CopyTo(resValue , 0, 0, PointsSize);
			
			return resValue ;
		}

		/// <summary>
		/// Access to Z points array.
		/// </summary>
		/// <returns>
		/// Z points array.
		/// </returns>
		
		protected internal byte[] fget_PointsZ()
		{
			byte[] resValue = null ;

			int i = PointsZSize; Array.Resize(ref resValue , i);
			if ( FPointsZ != null )
				FPointsZ.CopyTo( resValue, 0, 0, PointsZSize );
			
			return resValue ;
		}

		/// <summary>
		/// Access to M points array.
		/// </summary>
		/// <returns>
		/// M points array.
		/// </returns>
		
		protected internal byte[] fget_PointsM()
		{
			byte[] resValue = null ;

			int i = PointsMSize; Array.Resize(ref resValue , i);
			if ( FPointsM != null )
				FPointsM.CopyTo( resValue, 0, 0, PointsMSize );
			
			return resValue ;
		}

		/// <summary>
		/// Size of points array in bytes. Does not include other points parameters.
		/// </summary>
		/// <returns>
		/// Size of points array in bytes. 
		/// </returns>
		protected internal int fget_PointsSize()
		{
			int perSegmentPoints ;
			int resValue ;

			if( !IsEmpty )
			{
				// Each point is two 8-byte doubles. Five points give 80 bytes.
				perSegmentPoints = 16 ;
				resValue = GetNumPoints() * perSegmentPoints ;
			}
			else
				resValue = 0 ;
			
			return resValue ;
		}
	
		/// <summary>
		/// Size of points Z array in bytes.
		/// </summary>
		/// <returns>
		/// Size of points Z array in bytes.
		/// </returns>
		protected internal int fget_PointsZSize()
		{
			int resValue ;
			if( !IsEmpty )
				resValue = GetNumPoints() * 8 ;
			else 
				resValue = 0 ;

			return resValue ;
		}

		/// <summary>
		/// Size of points M array in bytes.
		/// </summary>
		/// <returns>
		/// Size of points M array in bytes.
		/// </returns>
		protected internal int fget_PointsMSize()
		{
			int resValue ;
			if( !IsEmpty )
				resValue = GetNumPoints() * 8 ;
			else 
				resValue = 0 ;
			
			return resValue ;
		}

	    /// <summary>
		/// Returns the minimum Z coordinate contained within this shape.
		/// </summary>
		/// <returns>
		/// Minimum Z coordinate contained within this shape.
		/// </returns>
		protected internal virtual double fget_PointsZMin()
		{
			return FPointsZMin;
		}


		/// <summary>
		/// Returns the maximum Z coordinate contained within this shape.
		/// </summary>
		/// <returns>
		/// Maximum Z coordinate contained within this shape.
		/// </returns>
		protected internal virtual double fget_PointsZMax()
		{
			return FPointsZMax;
		}
	
	    /// <summary>
		/// Returns the minimum M coordinate contained within this shape.
		/// </summary>
		/// <returns>
		/// Minimum M coordinate contained within this shape.
		/// </returns>
		protected internal virtual double fget_PointsMMin()
		{
			return FPointsMMin;
		}


		/// <summary>
		/// Returns the maximum M coordinate contained within this shape.
		/// </summary>
		/// <returns>
		/// Maximum M coordinate contained within this shape.
		/// </returns>
		protected internal virtual double fget_PointsMMax()
		{
			return FPointsMMax;
		}

		/// <summary>
		/// Size of Part Types structure in bytes.
		/// </summary>
		/// <returns>
		/// Size of Part Types structure in bytes.
		/// </returns>
		protected internal int fget_PartTypesSize()
		{
			int resValue ;

			if ( !IsEmpty )
			{
					 if ( ShapeType == DRAROVEL_ShapeType.Polygon    ) resValue = 0 ;
				else if ( ShapeType == DRAROVEL_ShapeType.Arc        ) resValue = 0 ;
				else if ( ShapeType == DRAROVEL_ShapeType.Point      ) resValue = 0 ;
				else if ( ShapeType == DRAROVEL_ShapeType.MultiPoint ) resValue = 0 ;
				else if ( ShapeType == DRAROVEL_ShapeType.MultiPatch ) resValue  = 4 * GetNumParts() ;
				else resValue = 0 ;
			}
			else
				resValue = 0 ;
			
			return resValue ;
		}
	
		/// <summary>
		/// Size of all shape geometry in bytes.
		/// </summary>
		/// <returns>
		/// Size of all shape geometry in bytes.
		/// </returns>
		protected internal int fget_GeometrySize()
		{
			// Z and M buffers are not counted here.
			return this.PartsSize + this.PartTypesSize + this.PointsSize;
		}

		/// <summary>
		/// True if Shape is editable.
		/// </summary>
		/// <returns>
		/// True if shape is editable.
		/// </returns>
	    protected internal bool fget_IsEditable()
	    {
	       // Shapes without a UID or without a layer always count as editable.
	       return ( ( ( FIsEditable ) || ( Uid == 0 )) || ( Layer == null )); 
	    }

		/// <summary>
		/// If True object will have instance of own Params. Otherwise Params will point into layer Params instance.
		/// </summary>
		/// <returns>
		/// True if LocalParams are active,
		/// </returns>
		protected internal bool fget_LocalParams()
		{
			return ( FParams != null ) ;
		}

		/// <summary>
		/// If True object will have instance of own Params. Otherwise Params will point into layer Params instance.
		/// </summary>
		/// <param name="_value">
		/// True for setting local params.
		/// </param>
		protected internal void fset_LocalParams( bool _value )
		{
			if( _value )
			{
				if( FParams == null )
				{
					FParams = new DRAROVEL_ParamsSectionVector();
					// The new local section starts as a copy of the layer params, so switching to
					// local params changes no rendering at first.
					if( Layer != null )
					   FParams.Assign( (DRAROVEL_ParamsSectionVector)(Layer.Params) ) ;
				}
			}
			else
			{
				// Turning local params off frees the section. Later reads then fall back to
				// Layer.Params.
				object obj = FParams ;
				FreeObject( ref obj ) ;
				FParams = (DRAROVEL_ParamsSectionVector)obj ;
			}
		}

		/// <summary>
		/// If shape should managed its own RTree or layer should do it.
		/// </summary>
		/// <returns>
		/// True, if shape manage itself, false - if layer manage it's all shapes.
		/// </returns>
		protected internal bool fget_ManageRTree()
		{
			// Mapped shapes always let the layer's RTree be used when it is enabled. Added shapes
			// follow FManageRTree.
			return ( ( Layer != null ) && Layer.UseRTree &&
					 ( IsMapped ? true : FManageRTree ) ) ;
		}

		/// <summary>
		/// Access to master layer containing this Shape.
		/// </summary>
		/// <param name="_layer">
		/// Master layer.
		/// </param>
		protected internal virtual void fset_Layer( DRAROVEL_LayerVector _layer )
		{
			FLayer = _layer ;
		}

		/// <summary>
		/// True if geometry of Shape has been changed.
		/// </summary>
		/// <returns>
		/// True if geometry of the shape has been changed.
		/// </returns>
		protected internal bool fget_GeometryChanged()
		{
			return ( FIsEditable && ( FGeometryChanged )) ;
		}
		
		/// <summary>
		/// Returns true is shape field values has been changed.<nl/>
		/// Note that layer does not track every single value. As soon as any modification 
		/// is being done the value is added to the list of modified fields.
		/// </summary>
		/// <returns>
		/// True if shape field values has been changed.
		/// </returns>
		protected internal bool fget_FieldChanged()
		{
			return ( FIsEditable && ( ( mappedFields != null ) && ( mappedFields.Count > 0 ))) ;
		}

		/// <summary>
		/// Returns true if shape is selected on layer, false otherwise.
		/// </summary>
		/// <returns>
		/// True if selected.
		/// </returns>
		protected internal bool fget_IsSelected()
		{
			if ( ( Layer != null )
				&& ( Layer.TiledDrawMode != DRAROVEL_LayerTiledMode.Tiles )
				&& ( (Layer.SelectedList).Count > 0 )  )
			{
				// A shape without a positive UID, such as a sub-shape, reports the selection state
				// of its parent.
				if ( Uid > 0 )
					return (Layer.SelectedList).ContainsKey( Uid ) ;
				else if ( FParent != null )
				    return Layer.SelectedList.ContainsKey( FParent.Uid ) ;
				else
					return false ;
					
			}
			else
				return false ;
		}

		/// <summary>
		/// If true, shape is selected.
		/// </summary>
		/// <param name="_value">
		/// True, if setting layer as the selected one.
		/// </param>
		protected internal virtual void fset_IsSelected( bool _value )
		{
			if ( Layer != null )
			{
				// Layers that do not support selection silently ignore the change, and no
				// invalidation is triggered.
				if ( !Layer.IsSupported( DRAROVEL_OperationType.Select ) )
					return ;
				if ( _value )
				{
					// The ContainsKey check keeps Add from being called twice for a UID already
					// selected.
					if ( !(Layer.SelectedList).ContainsKey( Uid ) )
						Layer.SelectedList.Add( Uid ) ;
				}
				else
					(Layer.SelectedList).Remove( Uid ) ;
				
				Layer.InvalidateSelection() ;
			}
		}
        
		/// <summary>
		/// Shape extent. The extent in client coordinates.
		/// </summary>
		/// <returns>
		/// Shape extent.
		/// </returns>
		protected internal virtual DRAROVEL_Extent fget_Extent()
		{
			// The first 32 bytes of FParts hold XMin, YMin, XMax, YMax. A NaN XMin marks an unset
			// extent and yields the no-world extent.
			if ( IsEmpty )
				return __Global.GisNoWorld() ;

			DRAROVEL_Extent resValue ;
			resValue.XMin = FParts.ReadDouble( 0 ) ;
			resValue.YMin = FParts.ReadDouble( 8 ) ;
			resValue.XMax = FParts.ReadDouble( 16 ) ;
			resValue.YMax = FParts.ReadDouble( 24 ) ;
			if ( IsNan( resValue.XMin ) )
				resValue =  __Global.GisNoWorld() ;
			
			return resValue;
		}

		/// <summary>
		/// Shape extent 3D. The extent in client coordinates.
		/// </summary>
		/// <returns>
		/// Shape 3D extent.
		/// </returns>
		protected internal virtual DRAROVEL_Extent3D fget_Extent3D()
		{
			DRAROVEL_Extent3D resValue = __Global.GisExtent3DFrom2D( Extent ) ;
			resValue.ZMin = FPointsZMin ;
			resValue.ZMax = FPointsZMax ;
			resValue.MMin = FPointsMMin ;
			resValue.MMax = FPointsMMax ;
			
			return resValue ;
		}

		/// <summary>
		/// Shape extent. The extent in projected coordinates.
		/// This methods ignores the shape being 3D.
		/// </summary>
		/// <returns>
		/// Shape extent.
		/// </returns>
		protected internal virtual DRAROVEL_Extent fget_ProjectedExtent()
		{
			if( ( Layer == null ) ||
				( Layer.MustReproject() <= 0            )
			  )
				return Extent ;
						
		    // All four corners are projected, because a reprojected rectangle can rotate or bend.
		    // The result is the min/max box of those four projected points, not of every vertex.
		    int i = GetNumPoints() ;
			if ( i == 0 )
				return __Global.GisNoWorld() ;
			
			DRAROVEL_Point ptL = Layer.Project(  __Global.GisPoint(Extent.XMin, Extent.YMin ) ) ;
			DRAROVEL_Point ptU = Layer.Project( __Global.GisPoint(Extent.XMin, Extent.YMax )) ;
			DRAROVEL_Point ptR = Layer.Project( __Global.GisPoint(Extent.XMax, Extent.YMax ) ) ;
			DRAROVEL_Point ptB = Layer.Project( __Global.GisPoint(Extent.XMax, Extent.YMin ) ) ;
			
			DRAROVEL_Extent resValue ;
			resValue.XMin = Min( Min(Min( ptL.X , ptU.X ) , ptR.X) , ptB.X ) ;
			resValue.YMin = Min( Min(Min( ptL.Y , ptU.Y ) , ptR.Y) , ptB.Y ) ;
			resValue.XMax = Max( Max(Max( ptL.X, ptU.X ) , ptR.X) , ptB.X ) ;
			resValue.YMax = Max( Max(Max( ptL.Y, ptU.Y ) , ptR.Y) , ptB.Y ) ;
			
			return resValue;
		}


		/// <summary>
		/// Returns offset of points for a specified part of shape.
		/// </summary>
		/// <param name="_part"> part index</param>
		/// <returns>offset </returns>
		protected internal virtual int getPartOffset(int _part)
		{
			// The part-start table begins at byte 40, after the 32-byte XY extent plus two 4-byte
			// counts. Part 2 starts are read from 40 + 2 * 4 = 48, and the value is a point index,
			// not a byte offset.
			const int PART_WORD_OFFSET = ( 40 )  ;

			int resValue = FParts.ReadInt32( PART_WORD_OFFSET + ( _part ) * 4 );
			return resValue;
		}

		/// <summary>
		/// Checks if shape is empty.
		/// </summary>
		/// <returns>True if empty.</returns>
		protected internal virtual bool checkIsEmpty()
		{
			// A shape with a point buffer still counts as empty when it has no parts or no points.
			bool resValue = ( FPoints == null ) ;
			if ( !resValue )
				resValue = ( ( GetNumParts() == 0 ) || ( GetNumPoints() == 0 ) ) ;
			 
			return resValue;
		}
		#endregion

		#region Internal

		/// <summary>
		/// Copies the mapped field values from one shape to another.
		/// </summary>
		/// <param name="_source">Source shape.</param>
		/// <param name="_target">Target shape.</param>
		internal void copyMappedFields( DRAROVEL_Shape _source, DRAROVEL_Shape _target )
		{
			// Target lists are replaced only when the source has them. Otherwise the target keeps
			// its own.
			if ( _source.mappedFields != null )
			{
				_target.mappedFields = new DRAROVEL_FieldList() ;
				_source.mappedFields.CopyTo( _target.mappedFields ) ;
			}
		}

		/// <summary>
		/// Copies the local parameters from one shape to another.
		/// </summary>
		/// <param name="_source">Source shape.</param>
		/// <param name="_target">Target shape.</param>
		internal void copyParams( DRAROVEL_Shape _source, DRAROVEL_Shape _target )
		{
			if ( _source.FParams != null )
			{
				_target.FParams = new DRAROVEL_ParamsSectionVector() ;
				_target.FParams.Assign( (DRAROVEL_ParamsSectionVector)_source.FParams ) ;
			}
		}

		/// <summary>
		/// Writes a point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means append.</param>
		/// <param name="_ptg">Point.</param>
		internal virtual void setPoint( int _part, int _pos, DRAROVEL_Point _ptg )
		{
			// A negative _pos appends after the last point of the part. Only then is the point
			// count at offset 36 of FParts incremented. A non-negative _pos overwrites in place.
			int pos ;
			int partSize = GetPartSize( _part ) ;
			if ( _pos < 0 )
				pos = partSize ;
			else
				pos = _pos ;

			makeEditable() ;

			// The extent is updated per point only when unlocked. Under a lock it is left to be
			// settled later.
			if ( FLock == DRAROVEL_Lock.None )
				setExtentByPoint( _ptg ) ;

			int partWordOff = getPartOffset( _part ) ;
			// Each XY point takes 16 bytes: X at +0, Y at +8. Point index 3 of a part starting at
			// point 10 is written at byte offset (10 + 3) * 16 = 208.
			FPoints.WriteDouble( ( partWordOff + pos ) * 16    , _ptg.X ) ;
			FPoints.WriteDouble( ( partWordOff + pos ) * 16 + 8, _ptg.Y ) ;
			if ( _pos < 0 )
				FParts.Inc( 36 ) ;

			FIsEmpty = false ;
		}

		/// <summary>
		/// Writes a 3D point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means append.</param>
		/// <param name="_ptg">Point.</param>
		internal virtual void setPoint3D( int _part, int _pos, DRAROVEL_Point3D _ptg )
		{
			int pos ;
			int partSize = GetPartSize( _part ) ;
			if ( _pos < 0 )
				pos = partSize ;
			else
				pos = _pos ;

			makeEditable() ;

			if ( FLock == DRAROVEL_Lock.None )
				setExtentByPoint3D( _ptg ) ;

			int partWordOff = getPartOffset( _part ) ;
			FPoints.WriteDouble( ( partWordOff + pos ) * 16    , _ptg.X ) ;
			FPoints.WriteDouble( ( partWordOff + pos ) * 16 + 8, _ptg.Y ) ;
			// Z and M buffers hold 8 bytes per point and are written only when the dimension
			// carries that ordinate.
			if ( ( FDimension == DRAROVEL_DimensionType.XYZ ) || ( FDimension == DRAROVEL_DimensionType.XYZM ) )
				FPointsZ.WriteDouble( ( partWordOff + pos ) * 8, _ptg.Z ) ;
			if ( ( FDimension == DRAROVEL_DimensionType.XYM ) || ( FDimension == DRAROVEL_DimensionType.XYZM ) )
				FPointsM.WriteDouble( ( partWordOff + pos ) * 8, _ptg.M ) ;
			if ( _pos < 0 )
				FParts.Inc( 36 ) ;

			FIsEmpty = false ;
		}

		/// <summary>
		/// Inserts a point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means append.</param>
		/// <param name="_ptg">Point.</param>
		internal virtual void insertPoint( int _part, int _pos, DRAROVEL_Point _ptg )
		{
			DRAROVEL_Shape.PartPointIteratorC l_var = default(DRAROVEL_Shape.PartPointIteratorC) ;
			l_var.shape = this ;
			l_var._part = _part ;
			int partSize = GetPartSize( l_var._part ) ;
			if ( _pos < 0 )
				l_var.ipos = partSize ;
			else
				l_var.ipos = _pos ;

			makeEditable() ;
			l_var.maxpart = GetNumParts() - 1 ;
			if ( FLock == DRAROVEL_Lock.None )
				setExtentByPoint( _ptg ) ;

			l_var.partoff = getPartOffset( l_var._part ) ;
			// Existing points are shifted only when inserting somewhere other than the end of the
			// last part. Appending to the last part needs no move.
			if ( ( l_var._part != l_var.maxpart ) || ( l_var.ipos != partSize ) )
				y5hx( ref l_var ) ;

			FPoints.WriteDouble( ( l_var.partoff + l_var.ipos ) * 16    , _ptg.X ) ;
			FPoints.WriteDouble( ( l_var.partoff + l_var.ipos ) * 16 + 8, _ptg.Y ) ;
			// Only an append or an insert at or past the last position increments the point count
			// here. Other inserts rely on y5hx to adjust it.
			if ( ( _pos < 0 ) || ( _pos >= partSize - 1 ) )
				FParts.Inc( 36 ) ;

			FIsEmpty = false ;
		}

		/// <summary>
		/// Inserts a 3D point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means append.</param>
		/// <param name="_ptg">Point.</param>
		internal virtual void insertPoint3D( int _part, int _pos, DRAROVEL_Point3D _ptg )
		{
			DRAROVEL_Shape.PartPointIteratorD l_var = default(DRAROVEL_Shape.PartPointIteratorD) ;
			l_var.shape = this ;
			l_var._part = _part ;
			int partSize = GetPartSize( l_var._part ) ;
			if ( _pos < 0 )
				l_var.ipos = partSize ;
			else
				l_var.ipos = _pos ;

			makeEditable() ;
			l_var.maxpart = GetNumParts() - 1 ;
			if ( FLock == DRAROVEL_Lock.None )
				setExtentByPoint3D( _ptg ) ;

			l_var.partoff = getPartOffset( l_var._part ) ;
			if ( ( l_var._part != l_var.maxpart ) || ( l_var.ipos != partSize ) )
				r5hl( ref l_var ) ;

			FPoints.WriteDouble( ( l_var.partoff + l_var.ipos ) * 16    , _ptg.X ) ;
			FPoints.WriteDouble( ( l_var.partoff + l_var.ipos ) * 16 + 8, _ptg.Y ) ;
			if ( ( FDimension == DRAROVEL_DimensionType.XYZ ) || ( FDimension == DRAROVEL_DimensionType.XYZM ) )
				FPointsZ.WriteDouble( ( l_var.partoff + l_var.ipos ) * 8, _ptg.Z ) ;
			if ( ( FDimension == DRAROVEL_DimensionType.XYM ) || ( FDimension == DRAROVEL_DimensionType.XYZM ) )
				FPointsM.WriteDouble( ( l_var.partoff + l_var.ipos ) * 8, _ptg.M ) ;
			// Only an append or an insert at or past the last position increments the point count
			// here. Other inserts rely on r5hl to adjust it.
			if ( ( _pos < 0 ) || ( _pos >= partSize - 1 ) )
				FParts.Inc( 36 ) ;

			FIsEmpty = false ;
		}

		/// <summary>
		/// Deletes a point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means the last point.</param>
		internal virtual void deletePoint( int _part, int _pos )
		{
			DRAROVEL_Shape.PartPointIteratorA l_var = default(DRAROVEL_Shape.PartPointIteratorA) ;
			l_var.shape = this ;
			l_var._part = _part ;
			// Deleting from an empty shape does nothing. No part or point lookup is attempted.
			if ( FIsEmpty )
				return ;

			int partSize = GetPartSize( l_var._part ) ;
			if ( _pos < 0 )
				l_var.ipos = partSize - 1 ;
			else
				l_var.ipos = _pos ;

			l_var.maxpart = GetNumParts() - 1 ;
			l_var.partoff = getPartOffset( l_var._part ) ;

			// Points are moved only when removing something other than the final point of the last
			// part.
			if ( ( l_var._part != l_var.maxpart ) || ( l_var.ipos != partSize - 1 ) )
				deletePointShift( ref l_var ) ;

			// Any position up to the last index decrements the point count at offset 36. When it
			// reaches zero the shape is flagged empty.
			if ( ( _pos < 0 ) || ( _pos <= partSize - 1 ) )
			{
				FParts.Dec( 36 ) ;
				if ( FParts.ReadInt32( 36 ) == 0 )
					FIsEmpty = true ;
			}
		}

		/// <summary>
		/// Deletes a 3D point at a given position of a part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_pos">Position; negative means the last point.</param>
		internal virtual void deletePoint3D( int _part, int _pos )
		{
			DRAROVEL_Shape.PartPointIteratorB l_var = default(DRAROVEL_Shape.PartPointIteratorB) ;
			l_var.shape = this ;
			l_var._part = _part ;
			if ( FIsEmpty )
				return ;

			int partSize = GetPartSize( l_var._part ) ;
			if ( _pos < 0 )
				l_var.ipos = partSize - 1 ;
			else
				l_var.ipos = _pos ;

			l_var.maxpart = GetNumParts() - 1 ;
			l_var.partoff = getPartOffset( l_var._part ) ;

			if ( ( l_var._part != l_var.maxpart ) || ( l_var.ipos != partSize - 1 ) )
				deletePointShift3D( ref l_var ) ;

			if ( ( _pos < 0 ) || ( _pos <= partSize - 1 ) )
			{
				FParts.Dec( 36 ) ;
				if ( FParts.ReadInt32( 36 ) == 0 )
					FIsEmpty = true ;
			}
		}

		/// <summary>
		/// Copies a part into another shape as a new part.
		/// </summary>
		/// <param name="_part">Part index.</param>
		/// <param name="_append">If false, a new empty copy of this shape is created.</param>
		/// <param name="_shape">Target shape.</param>
		internal void copyPart( int _part, bool _append, ref DRAROVEL_Shape _shape )
		{
			// With _append false, _shape is replaced by a reset copy of this shape. Any reference
			// passed in is discarded.
			if ( !_append )
			{
				_shape = CreateCopy() ;
				_shape.Reset() ;
			}

			// Points are added under a Projection lock and Unlock is called afterwards. Depending
			// on FFixLastPart, fixLastPart may close or complete the copied part.
			_shape.Lock( DRAROVEL_Lock.Projection ) ;
			_shape.AddPart() ;

			int partSize = GetPartSize( _part ) - 1 ;
			for ( int k = 0 ; k <= partSize ; k++ )
			{
				DRAROVEL_Point pt = GetPoint( _part, k ) ;
				_shape.AddPoint( pt ) ;
			}
			_shape.Unlock() ;
		}

		/// <summary>
		/// Closes the last part of a polygon or completes the last part of an arc.
		/// </summary>
		internal void fixLastPart()
		{
			// This runs only inside a Lock/Unlock bracket, and only for shapes built by adding
			// points, not mapped ones. The lock is switched to Projection while running so the
			// inserted closing point does not update the extent through setExtentByPoint or setExtentByPoint3D.
			if ( FLock == DRAROVEL_Lock.None )
				return ;

			if ( !FFixLastPart )
				return ;

			if ( IsMapped )
				return ;

			if ( IsEmpty )
				return ;

			int part, last ;
			DRAROVEL_Lock oldLock = FLock ;
			FLock = DRAROVEL_Lock.Projection ;

			if ( ( FShapeType == DRAROVEL_ShapeType.Polygon ) || ( FShapeType == DRAROVEL_ShapeType.MultiPatch ) )
			{
				part = GetNumParts() - 1 ;
				if ( part >= 0 )
				{
					last = GetPartSize( part ) - 1 ;
					if ( FShape3D )
					{
						// A single-point ring (last < 1) is always closed by repeating its first
						// point. A two-point ring then has its first and last points equal.
						if ( !__Global.GisIsSamePoint3D( GetPoint3D( part, 0 ), GetPoint3D( part, last ) ) || ( last < 1 ) )
							insertPoint3D( part, -1, GetPoint3D( part, 0 ) ) ;
					}
					else
					{
						if ( !__Global.GisIsSamePoint( GetPoint( part, 0 ), GetPoint( part, last ) ) || ( last < 1 ) )
							insertPoint( part, -1, GetPoint( part, 0 ) ) ;
					}
				}
			}
			else if ( FShapeType == DRAROVEL_ShapeType.Arc )
			{
				part = GetNumParts() - 1 ;
				if ( part >= 0 )
				{
					last = GetPartSize( part ) - 1 ;
					// An arc part with one point gets its first point repeated, so every arc part
					// ends with at least two points.
					if ( last < 1 )
					{
						if ( FShape3D )
							insertPoint3D( part, -1, GetPoint3D( part, 0 ) ) ;
						else
							insertPoint( part, -1, GetPoint( part, 0 ) ) ;
					}
				}
			}
			// The caller's lock level is restored, and it must be. Every early return above
			// happens before the lock is changed.
			FLock = oldLock ;
		}

		/// <summary>
		/// Positions the joined data source on the record matching this shape.
		/// </summary>
		/// <param name="_cursor">Cursor index.</param>
		/// <returns>True if a matching record was found.</returns>
		internal bool locateJoinRecord( int _cursor )
		{
			// The join cursor state on the layer persists between calls, so rows are scanned
			// forward from the last position instead of from the start. Matching relies on both
			// the joined source and the shape order being sorted by key, which is how compareJoinValues
			// comparisons decide to stop or rewind.
			DRAROVEL_Shape.DataReaderContext l_var = default(DRAROVEL_Shape.DataReaderContext) ;
			bool resValue ;
			bool rUpdated ;
			long tmSourceID ;
			int i ;

			l_var.shape = this ;
			resValue = true ;
			l_var.beof = true ;
			l_var.f_uid = Unassigned() ;
			l_var.p_uid = Unassigned() ;
			l_var.reset_count = 0 ;

			DRAROVEL_LayerVector layer = this.Layer ;

			tmSourceID = this.Uid ;
			// Repeated calls for the same shape return at once, so the joined source stays on the
			// record already found. LastUid is reset to -1 on every failure path so a retry does a
			// real lookup.
			if ( tmSourceID == layer.JoinCursor.LastUid )
				return resValue ;

			layer.JoinCursor.LastUid = tmSourceID ;

			if ( !layer.JoinCursor.Active )
			{
				resValue = false ;
				layer.JoinCursor.LastUid = -1 ;
				return resValue ;
			}

			rUpdated = false ;

			// rUpdated is set only when JoinNET is non-null. A join source of any other type still
			// counts as handled and leaves resValue true.
			if ( !rUpdated && ( layer.JoinNET != null ) )
			{
				rUpdated = true ;
				if ( layer.JoinNET is IDataReader )
				{
					l_var.dr = (IDataReader)layer.JoinNET ;
					try
					{
						// The schema row for the foreign column is looked up once and cached on
						// the layer. If no column name matches JoinForeign, it stays null and the
						// lookup is repeated on the next call.
						if ( layer.JoinCursor.ForeignRowNET == null )
						{
							int rowCount = l_var.dr.GetSchemaTable().Rows.Count ;
							for ( i = 0 ; i < rowCount ; i++ )
							{
								if ( l_var.dr.GetSchemaTable().Rows[i]["ColumnName"].ToString() == layer.JoinForeign )
								{
									layer.JoinCursor.ForeignRowNET = l_var.dr.GetSchemaTable().Rows[i] ;
									break ;
								}
							}
						}

						// A negative Primary means the primary join field has not been bound yet.
						// It is bound once per layer and reused afterwards.
						if ( layer.JoinCursor.Primary < 0 )
							layer.JoinCursor.Primary = layer.bindField( layer.JoinPrimary, _cursor ) ;

						l_var.p_uid = layer.getBindedField( this, layer.JoinCursor.Primary, _cursor ) ;

						if ( layer.JoinCursor.Reset )
							resetJoin( ref l_var, true ) ;
						// A positive comparison of the previous key against the current key means
						// the keys went backwards, so the scan is rewound before searching.
						if ( compareJoinValues( ref l_var, layer.JoinCursor.Prev, l_var.p_uid ) > 0 )
							resetJoin( ref l_var, false ) ;

						// beof stays true unless the loop stops on a row whose key is not below
						// the primary key. A drained source, or a key that overshoots, is reported
						// as no match.
						bool hasRow = true ;
						while ( hasRow )
						{
							l_var.beof = false ;
							l_var.f_uid = __Global.ConvertNETFieldCP( l_var.dr, layer.JoinCursor.ForeignRowNET, layer.JoinCodePage ) ;

							if ( compareJoinValues( ref l_var, l_var.f_uid, l_var.p_uid ) >= 0 )
								break ;

							hasRow = l_var.dr.Read() ;
							l_var.beof = true ;
						}
						layer.JoinCursor.Prev = l_var.p_uid ;

						// A match needs an exact key comparison of zero. A greater foreign key
						// means the primary key is missing from the sorted source.
						if ( l_var.beof || ( compareJoinValues( ref l_var, l_var.f_uid, l_var.p_uid ) != 0 ) )
						{
							resValue = false ;
							layer.JoinCursor.LastUid = -1 ;
							return resValue ;
						}
					}
					catch ( Exception )
					{
						resValue = false ;
						layer.JoinCursor.Active = false ;
					}
				}
				else if ( layer.JoinNET is DataTable )
				{
					l_var.dt = (DataTable)layer.JoinNET ;
					try
					{
						if ( layer.JoinCursor.ForeignColNET == null )
							layer.JoinCursor.ForeignColNET = l_var.dt.Columns[layer.JoinForeign] ;

						if ( layer.JoinCursor.Primary < 0 )
							layer.JoinCursor.Primary = layer.bindField( layer.JoinPrimary, _cursor ) ;

						l_var.p_uid = layer.getBindedField( this, layer.JoinCursor.Primary, _cursor ) ;

						if ( layer.JoinCursor.Reset )
							resetJoin( ref l_var, true ) ;
						if ( compareJoinValues( ref l_var, layer.JoinCursor.Prev, l_var.p_uid ) > 0 )
							resetJoin( ref l_var, false ) ;

						// RowNET is the persisted row index into the DataTable. Reaching
						// Rows.Count ends the scan with beof still true.
						while ( layer.JoinCursor.RowNET != l_var.dt.Rows.Count )
						{
							l_var.beof = false ;
							l_var.f_uid = __Global.ConvertNETFieldCP( l_var.dt.Rows[layer.JoinCursor.RowNET],
							                                          layer.JoinCursor.ForeignColNET,
							                                          layer.JoinCodePage ) ;

							if ( compareJoinValues( ref l_var, l_var.f_uid, l_var.p_uid ) >= 0 )
								break ;

							layer.JoinCursor.RowNET = layer.JoinCursor.RowNET + 1 ;
							l_var.beof = true ;
						}
						layer.JoinCursor.Prev = l_var.p_uid ;

						if ( l_var.beof || ( compareJoinValues( ref l_var, l_var.f_uid, l_var.p_uid ) != 0 ) )
						{
							resValue = false ;
							layer.JoinCursor.LastUid = -1 ;
							return resValue ;
						}
					}
					catch ( Exception )
					{
						resValue = false ;
						layer.JoinCursor.Active = false ;
					}
				}
			}

			// Reached only when JoinNET is null. The join state is cleared and deactivated, so the
			// next call does a full lookup.
			if ( !rUpdated )
			{
				resValue = false ;
				layer.JoinCursor.LastUid = -1 ;
				layer.JoinCursor.Active = false ;
				layer.JoinCursor.RowNET = 0 ;
				return resValue ;
			}

			return resValue ;
		}

		/// <summary>
		/// Positions the joined data source on the record matching this shape.
		/// </summary>
		/// <returns>True if a matching record was found.</returns>
		internal bool locateJoinRecord()
		{
			return locateJoinRecord( 0 ) ;
		}
		#endregion
    }
}
