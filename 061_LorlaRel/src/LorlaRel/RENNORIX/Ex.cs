using System;
using System.Collections.Generic;
using System.Windows;
using SkiaSharp;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   List of Shape objects (   <see cref="DRAROVEL_Shape">DRAROVEL_Shape</see>   ).
	/// </summary>
	[Serializable()]
	public class DRAROVEL_ShapeList : TObjectList<DRAROVEL_Shape>
	{

		/// <summary>
		///   Standard constructor.
		/// </summary>
		public DRAROVEL_ShapeList()
			: base()
		{
		}

		public DRAROVEL_ShapeList(bool _ownsobjects)
			: base(_ownsobjects)
		{
		}
	}

	/// <summary>
	///   <para>
	///     Class used for passing a unit shape object thorough an event.
	///   </para>
	/// </summary>
	[Serializable()]
	public class DRAROVEL_ShapeEventArgs : EventArgs
	{
		internal DRAROVEL_Shape FShape;

		public DRAROVEL_ShapeEventArgs(DRAROVEL_Shape _shape)
			: base()
		{
			FShape = _shape;
		}

		public DRAROVEL_Shape Shape
		{
			get
			{
				return FShape;
			}
		}
	}

	/// <summary>
	/// <para>
	///   DRAROVEL_DynamicAggregatorValue implements the abstract class of a dynamic aggregator
	///   value descriptor.
	/// </para>
	/// </summary>
	public class DRAROVEL_DynamicAggregatorValue
	{
		/// <summary>
		/// <para>
		///     Result value of the calculation.
		/// </para>
		///  <para>
		///    See concrete class implementation for details.
		/// </para>
		/// </summary>
		public Object Value;

		/// <summary>
		/// <para>
		///     Full list of UIDs associated with this aggregation.
		/// </para>
		/// <para>
		///   See concrete class implementation for details.
		/// </para>
		/// </summary>
		public Int64[] Uids;
	}

	public static partial class __Global
	{
		/// <summary>Names of the registered dynamic aggregators (DRAROVEL_DynamicAggregatorFactory).</summary>
		internal static TStringList FDynamicAggregators;

		/// <summary>Registered dynamic aggregator classes by name.</summary>
		internal static TDictionary<string, DRAROVEL_DynamicAggregatorAbstract.MetaClass> FDynamicAggregatorsClasses;
	}

	/// <summary>
	/// <para>
	///   DRAROVEL_DynamicAggregatorFactory is a factory class for a system aggregates.
	/// </para>
	/// <para>
	///   Dynamic aggregators are thread safe readonly move based evaluator that performs some calculations based on the
	///   shape characteristic. Usage of default aggregator can be find in <see cref="AggregatorDocPage">Aggregators User Guide </see>
	///   and in
	///   the <see cref="LayerDocPage">Overview of Vector Layers</see>
	///   . User Guide.
	/// </para>
	/// </summary>
	public class DRAROVEL_DynamicAggregatorFactory
	{
		internal static TStringList FRegisteredNames()
		{
			// Layer self-registration runs first, so aggregators registered during that step
			// appear in the names list.
			__Global.SelfRegisterLayers();

			if (__Global.FDynamicAggregators == null)
				__Global.FDynamicAggregators = new TStringList();

			// Called for its side effect of creating the class dictionary, so the copy loop below
			// has something to read.
			FRegisteredList();

			try
			{
				// The names list is rebuilt from the dictionary on every call, so a registration
				// made since the last call is picked up.
				__Global.FDynamicAggregators.Clear();
				if (__Global.FDynamicAggregatorsClasses != null)
				{
					foreach (var pair in __Global.FDynamicAggregatorsClasses)
						__Global.FDynamicAggregators.Add(pair.Key);
				}
			}
			finally
			{
				// Sorting is applied in the finally block so the list comes back sorted even if
				// copying the keys throws.
				__Global.FDynamicAggregators.Sorted = true;
			}

			return __Global.FDynamicAggregators;
		}

		internal static TDictionary<string, DRAROVEL_DynamicAggregatorAbstract.MetaClass> FRegisteredList()
		{
			DRAROVEL_ThreadClass threadLock = null;
			// Only the creation step is locked; once the dictionary exists, callers read it with
			// no lock.
			if (__Global.FDynamicAggregatorsClasses == null)
			{
				threadLock = new DRAROVEL_ThreadClass();
				try
				{
					threadLock.LockThread();
					try
					{
						// The dictionary is created once and then shared by all registrations for
						// the rest of the process.
						__Global.FDynamicAggregatorsClasses = new
							TDictionary<string, DRAROVEL_DynamicAggregatorAbstract.MetaClass>();
					}
					finally
					{
						threadLock.UnlockThread();
					}
				}
				finally
				{
					object lockObject = threadLock;
					LorlaRel.RTL.__Global.FreeObject(ref lockObject);
					threadLock = (DRAROVEL_ThreadClass)lockObject;
				}
			}
			return __Global.FDynamicAggregatorsClasses;
		}

		public static void Register(String _name, DRAROVEL_DynamicAggregatorAbstract.MetaClass _class)
		{
			// A name registered again replaces the earlier class instead of adding a duplicate.
			FRegisteredList().AddOrSetValue(_name, _class);
			object names = __Global.FDynamicAggregators;
			// Frees the cached names list so the next Names read rebuilds it with the new entry.
			LorlaRel.RTL.__Global.FreeObject(ref names);
			__Global.FDynamicAggregators = (TStringList)names;
		}



		/// <summary>
		/// <para>
		///     Return instance for a given name.
		/// </para>
		/// </summary>
		/// <param name="_name">
		/// <para>
		///   name of a method as registered in a system
		/// </para>
		/// </param>
		/// <param name="_layer">
		/// <para>
		///   layer containing dynamic aggregator
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		///   Instance of the aggregator, nil in case of a missing method
		/// </para>
		/// </returns>
		public static DRAROVEL_DynamicAggregatorAbstract CreateInstance(
			String _name,
			DRAROVEL_LayerVector _layer
		)
		{
			DRAROVEL_DynamicAggregatorAbstract.MetaClass metaclass;
			DRAROVEL_DynamicAggregatorAbstract res = null;

			// An unregistered name returns null instead of throwing.
			if (!FRegisteredList().TryGetValue(_name, out metaclass))
				return res;

			// The registered type needs a public constructor that takes the layer as its only
			// argument, or Activator throws.
			res = Activator.CreateInstance(metaclass.ActualType(), new Object[] { _layer })
				as DRAROVEL_DynamicAggregatorAbstract;
			// The instance takes the name it was requested under, so a class registered under two
			// names reports whichever name created it.
			res.name = _name;
			res.useConfig = false;
			return res;
		}

		/// <summary>
		/// <para>
		///   Get enumeration of registered and enabled dynamic aggregators.
		/// </para>
		/// </summary>
		public static TStringList Names
		{
			get
			{
				return FRegisteredNames();
			}
		} // Names

	} // DRAROVEL_DynamicAggregatorFactory

	/// <summary>
	/// <para>
	///   DRAROVEL_ShapeComplex implements the vector shape object.
	/// </para>
	/// <para>
	///   This type of class allows you to group more than one shape objects.
	/// </para>
	/// </summary>
	public class DRAROVEL_ShapeComplex : DRAROVEL_Shape
	{
		internal DRAROVEL_ShapeList FShapes;

		protected internal Int32 fget_ShapesCount()
		{
			Int32 res;
			res = FShapes.Count;
			return res;
		}

		public Int32 ShapesCount
		{
			get
			{
				return fget_ShapesCount();
			}
		}

		/// <summary>
		/// Always reports zero, regardless of how many sub-shapes are held.
		/// </summary>
		protected internal override Int32 fget_SmartSize()
		{
			Int32 result = 0;
			return result;
		}

		protected internal override DRAROVEL_Extent fget_Extent()
		{
			Int32 i;
			DRAROVEL_Extent oExtent = __Global.GisNoWorld();

			for (i = 0; i <= FShapes.Count - 1; i++)
			{
				// Sub-shapes with no extent are skipped; with no sub-shapes, or only empty ones,
				// the result stays the no-world extent.
				if (__Global.GisIsNoWorld(FShapes[i].Extent))
					continue;
				oExtent = __Global.GisMaxExtent(oExtent, FShapes[i].Extent);
			}

			return oExtent;
		}

		protected internal override DRAROVEL_Extent fget_ProjectedExtent()
		{
			Int32 i;
			DRAROVEL_Extent oExtent = __Global.GisNoWorld();

			for (i = 0; i <= FShapes.Count - 1; i++)
			{
				if (__Global.GisIsNoWorld(FShapes[i].ProjectedExtent))
					continue;
				oExtent = __Global.GisMaxExtent(oExtent, FShapes[i].ProjectedExtent);
			}

			return oExtent;
		}

		/// <summary>
		/// The layer is pushed down to every sub-shape so they all report the same layer as the
		/// complex shape.
		/// </summary>
		protected internal override void fset_Layer(DRAROVEL_LayerVector _layer)
		{
			FLayer = _layer;

			for (int i = 0; i <= FShapes.Count - 1; i++)
				FShapes[i].Layer = _layer;
		}

		protected internal override void fset_IsSelected(bool _value)
		{
			base.fset_IsSelected(_value);

		}

		protected internal override Boolean checkIsEmpty()
		{
			Boolean res;

			// A null list and an empty list both count as empty.
			if (FShapes != null)
				res = FShapes.Count == 0;
			else
				res = true;

			return res;
		}

		internal override DRAROVEL_Shape getIntersectInternal(DRAROVEL_Extent _extent, Boolean _lockInternal2)
		{
			DRAROVEL_Shape oIns, rShp;
			DRAROVEL_Shape oRes = null;
			Int32 i;

			DRAROVEL_ShapeComplex _this = this;

			// A shape fully inside the extent keeps every sub-shape as it is; otherwise each
			// sub-shape is clipped and any that fall wholly outside are dropped.
			if (IsInsideExtent(_extent, DRAROVEL_InsideType.Full))
			{
				oRes = new DRAROVEL_ShapeComplex(null, null, false, _this.Uid, _this.Layer);
				_this.copyMappedFields(this, oRes);
				_this.copyParams(this, oRes);
				// The lock is held while sub-shapes are added, so AddShape does not widen the
				// layer extent for the clipped result.
				if (_lockInternal2)
					oRes.Lock(DRAROVEL_Lock.Internal2);
				else
					oRes.Lock(DRAROVEL_Lock.Internal);
				for (i = 0; i < _this.ShapesCount; i++)
				{
					oIns = _this.GetShape(i);
					// Copies of the sub-shapes are added, so the originals keep their parent.
					if (oIns != null)
						(oRes as DRAROVEL_ShapeComplex).AddShape(oIns.CreateCopy());
				}
				oRes.Unlock();
				return oRes;
			}
			else
			{
				oRes = new DRAROVEL_ShapeComplex(null, null, false, _this.Uid, _this.Layer);
				_this.copyMappedFields(this, oRes);
				_this.copyParams(this, oRes);
				if (_lockInternal2)
					oRes.Lock(DRAROVEL_Lock.Internal2);
				else
					oRes.Lock(DRAROVEL_Lock.Internal);
				for (i = 0; i < _this.ShapesCount; i++)
				{
					// GetShape cannot return null here because the loop stays within the count.
					rShp = _this.GetShape(i).getIntersectInternal(_extent, _lockInternal2);
					if (rShp != null)
						(oRes as DRAROVEL_ShapeComplex).AddShape(rShp);
				}
				oRes.Unlock();
				return oRes;
			}
		}

		internal override DRAROVEL_Shape getIntersectInternal3D(DRAROVEL_Extent _extent, Boolean _lockInternal2)
		{
			DRAROVEL_Shape oIns, rShp;
			DRAROVEL_Shape oRes = null;
			Int32 i;

			DRAROVEL_ShapeComplex _this = this;

			if (IsInsideExtent(_extent, DRAROVEL_InsideType.Full))
			{
				oRes = new DRAROVEL_ShapeComplex(null, null, false, _this.Uid, _this.Layer);
				_this.copyMappedFields(this, oRes);
				_this.copyParams(this, oRes);
				if (_lockInternal2)
					oRes.Lock(DRAROVEL_Lock.Internal2);
				else
					oRes.Lock(DRAROVEL_Lock.Internal);
				for (i = 0; i < _this.ShapesCount; i++)
				{
					oIns = _this.GetShape(i);
					if (oIns != null)
						(oRes as DRAROVEL_ShapeComplex).AddShape(oIns.CreateCopy());
				}
				oRes.Unlock();
				return oRes;
			}
			else
			{
				oRes = new DRAROVEL_ShapeComplex(null, null, false, _this.Uid, _this.Layer);
				_this.copyMappedFields(this, oRes);
				_this.copyParams(this, oRes);
				if (_lockInternal2)
					oRes.Lock(DRAROVEL_Lock.Internal2);
				else
					oRes.Lock(DRAROVEL_Lock.Internal);
				for (i = 0; i < _this.ShapesCount; i++)
				{
					rShp = _this.GetShape(i).getIntersectInternal3D(_extent, _lockInternal2);
					if (rShp != null)
						(oRes as DRAROVEL_ShapeComplex).AddShape(rShp);
				}
				oRes.Unlock();
				return oRes;
			}
		}

		/// <summary>
		///  <para>
		///    DRAROVEL_ShapeComplex implements the vector shape object. This type of class allows
		/// you to group more than one shape objects.
		///  </para>
		/// </summary>
		public DRAROVEL_ShapeComplex() : this(null, null, false, -1L, null, DRAROVEL_DimensionType.Unknown)
		{
		}

		/// <summary>
		///  <para>
		///    DRAROVEL_ShapeComplex implements the vector shape object. This type of class allows
		/// you to group more than one shape objects.
		///  </para>
		/// </summary>
		/// <param name="_source">
		/// <para>
		///   should be nil except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_ptr">
		/// <para>
		///   should be nil except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_mapped">
		/// <para>
		///   should be false except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_uid">
		/// <para>
		///   uid of new shape
		/// </para>
		/// </param>
		/// <param name="_layer">
		/// <para>
		///   layer to which shape belongs
		/// </para>
		/// </param>
		public DRAROVEL_ShapeComplex(
			DRAROVEL_Shape _source,
			DRAROVEL_Bytes _ptr,
			Boolean _mapped,
			Int64 _uid,
			DRAROVEL_LayerVector _layer
		) : this(_source, _ptr, _mapped, _uid, _layer, DRAROVEL_DimensionType.Unknown)
		{
		}

		/// <summary>
		///  <para>
		///    DRAROVEL_ShapeComplex implements the vector shape object. This type of class allows
		/// you to group more than one shape objects.
		///  </para>
		/// </summary>
		/// <param name="_source">
		/// <para>
		///   should be nil except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_ptr">
		/// <para>
		///   should be nil except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_mapped">
		/// <para>
		///   should be false except when called by CreateCopy method
		/// </para>
		/// </param>
		/// <param name="_uid">
		/// <para>
		///   uid of new shape
		/// </para>
		/// </param>
		/// <param name="_layer">
		/// <para>
		///   layer to which shape belongs
		/// </para>
		/// </param>
		/// <param name="_dim">
		/// <para>
		///   Shp dimension, which can overwrite _layer.DimensionType.
		/// </para>
		/// </param>
		public DRAROVEL_ShapeComplex(
			DRAROVEL_Shape _source,
			DRAROVEL_Bytes _ptr,
			Boolean _mapped,
			long _uid,
			DRAROVEL_LayerVector _layer,
			DRAROVEL_DimensionType _dim
		) : base(_source, _ptr, _mapped, _uid, _layer, _dim)
		{
			// Every constructor overload ends here, so the list always exists and the shape type
			// is always Complex.
			FShapes = new DRAROVEL_ShapeList() ;
			FShapeType = DRAROVEL_ShapeType.Complex;
		}

		/// <summary>
		///  <para>
		///    DRAROVEL_ShapeComplex implements the vector shape object. This type of class allows
		/// you to group more than one shape objects.
		///  </para>
		/// </summary>
		/// <param name="_dim">
		/// <para>
		///   Shp dimension, which overwrites global settings if not set to Unknown
		/// </para>
		/// </param>
		public DRAROVEL_ShapeComplex(
			DRAROVEL_DimensionType _dim
		) : this(null, null, false, -1L, null, _dim)
		{
		}

		/// <inheritdoc/>
		public override void Recreate(
			DRAROVEL_Shape _source,
			DRAROVEL_Bytes _ptr,
			Boolean _mapped,
			Int64 _uid,
			DRAROVEL_LayerVector _layer,
			DRAROVEL_DimensionType _dim = DRAROVEL_DimensionType.Unknown
		)
		{
			DRAROVEL_ShapeComplex _this = this;
			base.Recreate(_source, _ptr, _mapped, _uid, _layer, _dim);
			if (FShapes != null)
			{
				// Existing sub-shapes are discarded first; a complex source has each of its
				// sub-shapes copied, and any other source is copied in as one sub-shape.
				FShapes.Clear();
				if (_source != null)
				{
					if (_source is DRAROVEL_ShapeComplex)
					{
						for (Int32 i = 0; i <= (_source as DRAROVEL_ShapeComplex).FShapes.Count - 1; i++)
							_this.AddShape((_source as DRAROVEL_ShapeComplex).FShapes[i].CreateCopy());
					}
					else
						_this.AddShape(_source.CreateCopy());
				}
			}
		}

		/// <inheritdoc/>
		public override DRAROVEL_Shape CreateCopy()
		{
			DRAROVEL_Shape oRes;
			// The copy gets uid 0 and no layer; sub-shapes are copied one by one, so the copy and
			// the original share no sub-shape.
			oRes = new DRAROVEL_ShapeComplex(this, null, false, 0, null, FDimension);

			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				(oRes as DRAROVEL_ShapeComplex).AddShape(FShapes[i].CreateCopy());

			return oRes;
		}

		//--------------------------------------------------------------------------
		//   Create and manage shape.
		//--------------------------------------------------------------------------

		/// <inheritdoc/>
		public override void AddPoint(DRAROVEL_Point _ptg)
		{
		}

		/// <inheritdoc/>
		public override void AddPoint3D(DRAROVEL_Point3D _ptg)
		{
		}

		/// <inheritdoc/>
		public override Double Distance2Part(
			DRAROVEL_Point _ptg,
			Double     _prec,
			Int32      _part,
			ref DRAROVEL_Point _proj
		)
		{
			// Always returns -1 for every part.
			Double result = -1;

			return result;
		}

		/// <inheritdoc/>
		public override Double Distance2PartCS(
			DRAROVEL_Point _ptg,
			Double     _prec,
			Int32      _part,
			ref DRAROVEL_Point _proj
		)
		{
			Double result = -1;

			return result;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Point Centroid()
		{
			DRAROVEL_Point res;

			DRAROVEL_ShapeComplex _this = this;
			// Uses the centre of the projected extent, so for an L-shaped or scattered group the
			// point may lie outside every sub-shape.
			res = __Global.GisCenterPoint(_this.ProjectedExtent);
			return res;
		}

		//--------------------------------------------------------------------------
		//   Export methods.
		//--------------------------------------------------------------------------


		/// <inheritdoc/>
		public override Double Area()
		{
			Double  Area = 0.0;

			// A plain sum of the sub-shape areas, so overlapping sub-shapes are counted twice.
			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				Area += FShapes[i].Area();

			return Area;
		}

		/// <inheritdoc/>
		public override Double AreaCS()
		{
			Double  Area = 0.0;

			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				Area += FShapes[i].AreaCS();

			return Area;
		}

		/// <inheritdoc/>
		public override Double Length()
		{
			Double  Length = 0.0;

			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				Length += FShapes[i].Length();

			return Length;
		}

		/// <inheritdoc/>
		public override Double LengthCS()
		{
			Double  Length = 0.0;

			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				Length += FShapes[i].LengthCS();

			return Length;
		}

		/// <inheritdoc/>
		public override String ExportToGML()
		{
			String result = DRAROVEL_GeometryFactory.GisExportComplexToGML(this);
			return result;
		}

		/// <inheritdoc/>
		public override String ExportToEWKT()
		{
			String result = DRAROVEL_GeometryFactory.GisExportComplexToEWKT(this);
			return result;
		}

		/// <inheritdoc/>
		public override void ExportToEWKB(
			ref Object _ewkb
		)
		{
			DRAROVEL_GeometryFactory.GisExportComplexToEWKB(this, ref _ewkb);
		}

		/// <inheritdoc/>
		public override String ExportToWKT()
		{
			String result = DRAROVEL_GeometryFactory.GisExportComplexToWKT(this);
			return result;
		}

		/// <inheritdoc/>
		public override void ExportToWKB(
			ref Object _wkb
		)
		{
			DRAROVEL_GeometryFactory.GisExportComplexToWKB(this, ref _wkb);
		}

		/// <inheritdoc/>
		public override void ExportToGDO(
			ref Object _gdo
		)
		{
			DRAROVEL_GeometryFactory.GisExportComplexToGDO(this, ref _gdo);
		}

		/// <inheritdoc/>
		public override void ExportToVAR(
			ref Object _var
		)
		{
			DRAROVEL_GeometryFactory.GisExportComplexToVAR(this, ref _var);
		}

		/// <inheritdoc/>
		public override String ExportToJSON()
		{
			String result = DRAROVEL_GeometryFactory.GisExportComplexToJSON(this);
			return result;
		}

		/// <inheritdoc/>
		// Flashes shape over a map.
		public override void Flash(
			Int32 _times,
			Int32 _delay
		)
		{
			for (Int32 i = 0; i <= FShapes.Count - 1; i++)
				FShapes[i].Flash(_times, _delay);
		}

		//--------------------------------------------------------------------------
		//   Methods added as part of LorlaRel RENNORIX.
		//--------------------------------------------------------------------------

		/// <inheritdoc/>
		public override void CopyGeometry(
			DRAROVEL_Shape _shape
		)
		{
			DRAROVEL_ShapeComplex _this = this;

			if (_shape == null)
				return;

			if (_shape is DRAROVEL_ShapeComplex)
			{
				// Copies are appended after any sub-shapes already held; existing ones are not
				// cleared.
				for (Int32 i = 0; i <= (_shape as DRAROVEL_ShapeComplex).ShapesCount - 1; i++)
					_this.AddShape((_shape as DRAROVEL_ShapeComplex).GetShape(i).CreateCopy());
			}
			else
				base.CopyGeometry(_shape);
		}

		/// <inheritdoc/>
		public override void Unlock()
		{
			DRAROVEL_ShapeComplex _this = this;
			if (FLock == DRAROVEL_Lock.None)
				return;
			// An Internal2 lock only clears the modified flag, skipping both the layer extent
			// update and the index update.
			if (FLock == DRAROVEL_Lock.Internal2)
			{
				FLockChanged = false;
				return;
			}
			try
			{
				// These early returns still pass through the finally block, so the lock and the
				// modified flag are reset on every path.
				if (!FLockChanged)
					return;
				if (_this.IsMapped)
					return;
				if (_this.IsEmpty)
					return;
				if (_this.Layer != null)
				{
					// The layer extent is widened only for locks below Internal; the index update
					// below runs whenever a layer is set.
					if (__Global.GisLockLessThan(FLock, DRAROVEL_Lock.Internal))
						_this.Layer.Extent3D = __Global.GisMaxExtent3D(
							_this.Layer.Extent3D,
							_this.Extent3D
						);
					_this.UpdateIndex();
				}
			}
			finally
			{
				FLock = DRAROVEL_Lock.None;
				FLockChanged = false;
			}
		}

		/// <inheritdoc/>
		public override void UpdatePoint(
			Int32 _part,
			Int32 _pos,
			DRAROVEL_Point _ptg
		)
		{
		}

		/// <inheritdoc/>
		public override void UpdatePoint3D(
			Int32 _part,
			Int32 _pos,
			DRAROVEL_Point3D _ptg
		)
		{
		}

		/// <summary>
		/// <para>
		///   Add a shape to the complex shape.
		/// </para>
		/// </summary>
		/// <param name="_shp">
		/// <para>
		///   shape to add
		/// </para>
		/// </param>
		public void AddShape(
			DRAROVEL_Shape _shp
		)
		{
			DRAROVEL_ShapeComplex _this = this;

			if (_shp == null)
				return;

			// The sub-shape is re-parented and moved to this shape's layer, even if another
			// complex shape held it before.
			_shp.ParentShape = this;
			_shp.Layer = _this.Layer;

			FShapes.Add(_shp);
			FIsEmpty = false;
			_this.InvalidateCachedData(true);

			// The layer extent only ever grows here; an empty sub-shape or one whose extent
			// already equals the layer's leaves it unchanged.
			if ((_this.Layer != null) && (__Global.GisLockLessThan(FLock, DRAROVEL_Lock.Internal)) && !_shp.IsEmpty &&
				!__Global.GisIsSameExtent(_shp.Extent, _this.Layer.Extent))
				_this.Layer.Extent = __Global.GisMaxExtent(_shp.Extent, _this.Layer.Extent);
		}

		/// <summary>
		/// <para>
		///   Delete a shape from the complex shape.
		/// </para>
		/// <param name="_index">
		///   index of shape to delete
		/// </param>
		/// </summary>
		public void DeleteShape(
			Int32 _index
		)
		{
			DRAROVEL_ShapeComplex _this = this;

			// An index past the end is silently ignored; a negative index is not guarded against.
			if (_index < FShapes.Count)
				FShapes.Delete(_index);

			if (FShapes.Count == 0)
				FIsEmpty = true;

			_this.InvalidateCachedData(true);

			// Uses GisMaxExtent, so deleting a sub-shape never shrinks the layer extent.
			if ((_this.Layer != null) && (__Global.GisLockLessThan(FLock, DRAROVEL_Lock.Internal)) && !__Global.GisIsSameExtent(_this.Extent, _this.Layer.Extent))
				_this.Layer.Extent = __Global.GisMaxExtent(_this.Extent, _this.Layer.Extent);
		}

		/// <summary>
		/// <para>
		///   Get a shape from the complex shape.
		/// </para>
		/// </summary>
		/// <param name="_index">
		/// <para>
		///   index of shape
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		///   Found shape or nil if not found
		/// </para>
		/// </returns>
		public DRAROVEL_Shape GetShape(
			Int32 _index
		)
		{
			DRAROVEL_Shape result;
			// Indexes past the end give null; a negative index is not guarded against.
			if (_index < FShapes.Count)
				result = FShapes[_index];
			else
				result = null;
			return result;
		}

		/// <inheritdoc/>
		public DRAROVEL_Shape Locate(
			DRAROVEL_Point _ptg,
			Double     _prec,
			Boolean    _visible,
			ref Double _dist
		)
		{
			DRAROVEL_Shape result;

			DRAROVEL_ShapeComplex _this = this;
			
			Int32 i;
			Int32 j;
			Int32 ResCount;
			Double dd, DD, dmin, dminres;
			DRAROVEL_Point pn;
			DRAROVEL_Point pn_def;
			DRAROVEL_Shape res;
			Double prec;
			Boolean isvisible;
			Double dox;

			pn_def = new DRAROVEL_Point();
			pn = pn_def;
			dmin = 1.7e+308; //MaxDouble
			dminres = 1.7e+308; //MaxDouble
			ResCount = -1;
			int cs_sections = 0;

			// Returns null straight away when every params section of the layer is hidden, so
			// nothing can be located.
			if (_visible && (_this.Layer != null))
			{
				_this.Layer.prepareParamsCache("");
				cs_sections = _this.Layer.paramsCache.Count;
				isvisible = false;
				for (i = cs_sections - 1; i >= 0; i--)
				{
					isvisible = isvisible
						? true
						: (_this.Layer.paramsCache[i] as DRAROVEL_ParamsSectionVector).Visible;
					if (isvisible)
						break;
				}
				if (!isvisible)
				{
					result = null;
					return result;
				}
			}

			if (_this.Viewer != null)
				dox =  3 / _this.Viewer.Ref.Zoom;
			else
				dox =  0 ;


			for (i = 0; i <= FShapes.Count - 1; i++)
			{
				res = FShapes[i];

				if ((res.IsHidden) && (_visible))
					continue;

				if ((res is DRAROVEL_ShapePolygon) &&
					(!__Global.GisIsPointInsidePolygon(_ptg, res as DRAROVEL_ShapePolygon, -1)))
					prec = 1.7e+308; // MaxDouble
				else
					prec = _prec;

				isvisible = true;
				if (_visible && (_this.Layer != null))
					isvisible = _this.Layer.checkParamsCache(res, 0);

				if (isvisible)
				{
					for (j = 0; j <= res.GetNumParts() - 1; j++)
					{
						dd = res.Distance2Part(_ptg, prec, j, ref pn);
						switch (res.ShapeType)
						{
							case DRAROVEL_ShapeType.Point:
							case DRAROVEL_ShapeType.MultiPoint:
								if (dox == 0)
									DD = dd * 0.9;
								else
									DD = dd - dox;
								break;
							default:
								DD = dd;
								break;
						}

						// A tie goes to the later sub-shape; _dist receives the raw distance, not
						// the reduced one.
						if (DD <= dminres)
						{
							dmin = dd;
							dminres = DD;
							ResCount = i;
							_dist = dmin;
						}
					}
				}
			}

			// The raw distance is checked against the absolute value of the given precision, so a
			// negative precision acts like the same positive value.
			if ((dmin <= LorlaRel.RTL.__Global.Abs(_prec)) && (ResCount >= 0))
				result = FShapes[ResCount];
			else
				result = null;

			return result;
		}
		public override DRAROVEL_Shape.MetaClass GetMetaClass()
		{
			return DRAROVEL_ShapeComplex.MetaClass.Instance;
		}
		public new class MetaClass : DRAROVEL_Shape.MetaClass
		{
			public static new readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass()
			{
			}

			public override Type ActualType()
			{
				return typeof(DRAROVEL_ShapeComplex);
			}

			/// <inheritdoc/>
			public new object @new()
			{
				return new DRAROVEL_ShapeComplex();
			}

			public new object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, Boolean _mapped, Int64 _uid, DRAROVEL_LayerVector _layer)
			{
				return new DRAROVEL_ShapeComplex(_source, _ptr, _mapped, _uid, _layer);
			}

			/// <inheritdoc/>
			public override object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, Boolean _mapped, Int64 _uid, DRAROVEL_LayerVector _layer, DRAROVEL_DimensionType _dim)
			{
				return new DRAROVEL_ShapeComplex(_source, _ptr, _mapped, _uid, _layer, _dim);
			}

			/// <inheritdoc/>
			public override object @new(DRAROVEL_DimensionType _dim)
			{
				return new DRAROVEL_ShapeComplex(_dim);
			}
		}
	}
}
