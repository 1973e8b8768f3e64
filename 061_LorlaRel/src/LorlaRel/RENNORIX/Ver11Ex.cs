using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	[Serializable()]
	public class DRAROVEL_ShapePosEventArgs : EventArgs
	{
		internal DRAROVEL_Shape FShape;
		internal DRAROVEL_LabelPosition FPos;
		internal System.Drawing.Point FPoint;
		internal System.Drawing.Rectangle FRect;

		/// <summary>
		/// Captures the shape, label position, point and rectangle as given; only Point can be
		/// changed afterwards, so a handler may move the point while the other values stay fixed.
		/// </summary>
		public DRAROVEL_ShapePosEventArgs(
			DRAROVEL_Shape _shape,
			DRAROVEL_LabelPosition _pos,
			System.Drawing.Point _pt,
			System.Drawing.Rectangle _rct
		) : base()
		{
			FShape = _shape;
			FPos = _pos;
			FPoint = _pt;
			FRect = _rct;
		}

		public DRAROVEL_Shape Shape
		{
			get
			{
				return FShape;
			}
		} // Shape

		public DRAROVEL_LabelPosition Pos
		{
			get
			{
				return FPos;
			}
		} // Pos

		/// <summary>
		/// Settable, unlike the other properties, so a handler can write back a new point for the
		/// caller to read once the event returns.
		/// </summary>
		public System.Drawing.Point Point
		{
			get
			{
				return FPoint;
			}
			set
			{
				FPoint = value;
			}
		} // Point

		public System.Drawing.Rectangle Rect
		{
			get
			{
				return FRect;
			}
		} // Rect
	}

	[Serializable()]
	public class DRAROVEL_ShapeFieldChangeEventArgs : EventArgs
	{
		internal DRAROVEL_Shape FShape;
		internal Int32 FId;

		/// <summary>
		/// Carries the shape and an integer id of the changed field; neither is checked, so a
		/// handler must allow for a null shape.
		/// </summary>
		public DRAROVEL_ShapeFieldChangeEventArgs(
			DRAROVEL_Shape _shape,
			Int32      _id
		) : base()
		{
			FShape = _shape;
			FId = _id;
		}

		public DRAROVEL_Shape Shape
		{
			get
			{
				return FShape;
			}
		} // Shape

		public Int32 Id
		{
			get
			{
				return FId;
			}
		} // Id
	}

	/// <summary>
	///   Factory object for convenient Shape enumeration from   <see cref="DRAROVEL_LayerVector">
	///   DRAROVEL_LayerVector</see>
	///    using   <see cref="DRAROVEL_LayerVectorEnumerator">DRAROVEL_LayerVectorEnumerator</see>
	///    .
	///    usage:
	///   <code>
	///		var en = new DRAROVEL_LayerVectorEnumerator( _layer ) ;
	///		foreach( var shp in  new DRAROVEL_LayerVectorEnumeratorFactoryLinq( en ) )
	///		{
	///			//some actions for each shape
	///		}
	///   </code>
	///
	/// </summary>
	public class DRAROVEL_LayerVectorEnumeratorFactoryLinq : IEnumerable
	{
		internal DRAROVEL_LayerVectorEnumerator FEnumerator;

		/// <summary>
		///   Constructs enumerator for   <see cref="DRAROVEL_LayerVector">DRAROVEL_LayerVector</see>
		///    .
		/// </summary>
		/// <param name="_en">
		///   existing enumerator
		/// </param>
		public DRAROVEL_LayerVectorEnumeratorFactoryLinq(DRAROVEL_LayerVectorEnumerator _en)
		{
			FEnumerator = _en;
		}

		/// <inheritdoc/>
		public IEnumerator GetEnumerator()
		{
			// Returns the wrapped enumerator itself instead of a fresh one, so a second foreach
			// over the same factory resumes from wherever the first stopped.
			var res = FEnumerator as System.Collections.IEnumerator;
			return res;
		}
	}

	/// <summary>
	///   Special version of   <see cref="DRAROVEL_LayerVector">DRAROVEL_LayerVector</see>
	///    dedicated for fast operation involving   <see cref="DRAROVEL_LayerVector.UseCachedWriter">
	///   caching writes</see>
	///    . Can be used only on a   <see cref="DRAROVEL_LayerVector.IsOpened">opened</see>
	///    layer.
	///    usage:
	///   <code>
	/// 	var importer = new DRAROVEL_LayerVectorMergeHelper (  _layer, 1000 ) ;
	/// 		for( int i = 0; i &lt; 1000;++i )
	/// 		{
	/// 			var shp = new_shape ;
	/// 			
	/// 			//modify the new shape with your logic
	/// 			
	/// 			importer.AddShape(shp) ;
	/// 		}
	/// 	importer.Commit() ; //will save only if there are >= 1000 modified shapes
	///   </code>
	///
	/// </summary>
	/// <seealso cref="DRAROVEL_LayerVector"></seealso>
	public class DRAROVEL_LayerVectorMergeHelper : DRAROVEL_LayerVector
	{
		public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			public static new readonly MetaClass Instance = new MetaClass();

			protected internal MetaClass()
			{
			}

			public override Type ActualType()
			{
				return typeof(DRAROVEL_LayerVectorMergeHelper);
			}

			/// <inheritdoc/>
			public override object @new()
			{
				return new DRAROVEL_LayerVectorMergeHelper();
			}

			public object @new(DRAROVEL_LayerVector _layer, Int32 _threshold)
			{
				return new DRAROVEL_LayerVectorMergeHelper(_layer, _threshold);
			}
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			// Pending shapes are merged into the base layer before the base teardown runs, so
			// anything added but not yet committed still reaches the layer.
			SaveData();
			base.doDestroy();
		}
		internal DRAROVEL_LayerVector FBaseLayer;
		internal Int32 FThreshold;

		/// <summary>
		///   Default constructor.
		/// </summary>
		public DRAROVEL_LayerVectorMergeHelper()
			: base()
		{
			// With no base layer, SaveData merges nothing and only reverts the pending shapes.
			FThreshold = 100;
			FBaseLayer = null;
		}

		/// <summary>
		///   Constructor with initial properties.
		/// </summary>
		/// <param name="_layer">
		///   base layer
		/// </param>
		/// <param name="_threshold">
		///   commit will check if number of shape reaches this value
		/// </param>
		public DRAROVEL_LayerVectorMergeHelper(DRAROVEL_LayerVector _layer, Int32 _threshold)
			: base()
		{
			FThreshold = _threshold;
			FBaseLayer = _layer;
			// Copies the base layer's structure so that shapes added here carry fields matching
			// the target of the merge.
			ImportStructure(FBaseLayer);
		}

		/// <summary>
		///   Commit internal changes. Will commit only if number of changes is not lower than
		///   threshold.
		/// </summary>
		public void Commit()
		{
			// Count below the threshold leaves the shapes pending; with a threshold of 1000, 999
			// added shapes are kept and only the 1000th triggers a merge.
			if (Items.Count >= FThreshold)
				SaveData();
		}

		/// <inheritdoc/>
		public override void SaveData()
		{
			// Merges every pending shape over the whole world extent, with an unknown shape type
			// and an empty string argument, so no filter keyed on these narrows what is merged.
			if (FBaseLayer != null)
				FBaseLayer.MergeLayer(
					this,
					__Global.GisWholeWorld(),
					DRAROVEL_ShapeType.Unknown,
					"",
					false,
					false
				);
			// Runs even when there is no base layer, so pending shapes are always cleared after a
			// save and a later Commit starts counting from zero.
			RevertShapes();
		}

		public DRAROVEL_LayerVector Layer
		{
			get
			{
				return FBaseLayer;
			}
		} // Layer

		public Int32 Threshold
		{
			get
			{
				return FThreshold;
			}
		} // Threshold
		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerVectorMergeHelper.MetaClass.Instance;
		}
	}

	/// <summary>
	///   Special version of   <see cref="DRAROVEL_LayerVector">DRAROVEL_LayerVector</see>
	///    dedicated for fast operation involving direct
	///   write. Directly writes shapes into disk skipping memory caches.
	///    usage:  <code>
	/// 		var importer = new DRAROVEL_LayerVectorDirectWriteHelper ( _layer ) ;
	/// 		importer.Build( _path_to_file, _extent, _type, _dim ) ;
	/// 		for( int i = 0; i &lt; 1000;++i )
	/// 		{
	/// 			var shp = new_shape ;
	/// 			
	/// 			//modify the new shape with your logic
	/// 			
	/// 			importer.AddShape(shp) ;
	/// 		}
	/// 		importer.Close() ; //finalize processing
	/// 	</code>
	///
	///   <note type="note">
	/// 		To ensure maximum performance any 3D is not supported for direct writing. In such case  all shapes must
	/// 		be converted to 2D before adding to file.
	/// 	</note>
	///
	/// </summary>
	/// <seealso cref="DRAROVEL_LayerVector"></seealso>
	public class DRAROVEL_LayerVectorDirectWriteHelper
	{
		internal DRAROVEL_LayerVector FLayerObject;

		/// <summary>
		///   Constructs helper to save things directly
		/// </summary>
		/// <param name="_layer">
		///   vectorLayer
		/// </param>
		public DRAROVEL_LayerVectorDirectWriteHelper(DRAROVEL_LayerVector _layer)
		{
			FLayerObject = _layer;
		}

		/// <summary>
		///   Adds a shape directly into the file.
		/// </summary>
		/// <param name="_shape">
		///   shape to directly save into the file
		/// </param>
		public void AddShape(DRAROVEL_Shape _shape)
		{
			// Writes straight through the layer; Build must run before the first AddShape, and
			// Close after the last one.
			FLayerObject.WriteShapeDirect(_shape);
		}

		/// <summary>
		///   Start direct add session. To save time only shp and shx is created. Any extra files
		///    (dbf and prj) must be manualy added based on your business logic.
		/// </summary>
		/// <param name="_path">
		///   path to newly created shp file
		/// </param>
		/// <param name="_extent">
		///   of finalized file
		/// </param>
		/// <param name="_type">
		///   of shape
		/// </param>
		/// <param name="_dim">
		///   Shp dimension
		/// </param>
		public void Build(String _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
		{
			// Starts the session that AddShape writes into; the shape type and dimension passed
			// here govern every shape added afterwards.
			FLayerObject.InitializeDirectWrite(_path, _extent, _type, _dim);
		}

		/// <summary>
		///   Close and finialize processing
		/// </summary>
		public void Close()
		{
			FLayerObject.FinalizeDirectWrite();
		}
		/// <summary>
		///   Layer object
		/// </summary>
		public DRAROVEL_LayerVector Layer
		{
			get
			{
				return FLayerObject;
			}
		} // Layer
	}
}
