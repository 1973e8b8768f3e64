//=============================================================================
//
// @brief   Contains declaration of a helper class for simple 3D shape handling.
//          Usually not meant to be used directly.
//=============================================================================


using System;

using System.Drawing ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///  Represents a single shape with 3D data.
	/// </summary>
	public class DRAROVEL_Renderer3DShape : DRAROVEL_BaseObjectDisposable
	{
		internal DRAROVEL_Point3DList points ;
		/// <summary>
		/// parts holds running end offsets into points: parts[k] is one past the last point of part
		/// k. Example: parts {3, 7} puts points 0..2 in part 0 and points 3..6 in part 1.
		/// </summary>
		internal int[] parts ;
		internal DRAROVEL_ShapeType shapeType ;
		internal long uid ;
		internal DRAROVEL_Layer layer ;
		internal bool isSelected ;
		internal int size ;
		internal bool showCeiling ;
		internal bool showWalls ;
		internal DRAROVEL_Color color ;
		internal DRAROVEL_Color outlineColor ;
		internal String texture ;
		internal String outlineTexture ;
		internal DRAROVEL_MarkerStyle markerStyle ;
		internal DRAROVEL_3DGroundType ground ;
		internal DRAROVEL_3DBasementType basement ;
		internal double scaleZ ;
		internal double falseZ ;
		internal double scaleM ;
		internal double falseM ;
		internal DRAROVEL_Point centroid ;
		internal DRAROVEL_Bitmap labelBitmap ;
		internal Point labelSize ;
		internal Point bitmapSize ;
		internal double labelZ ;
		internal double labelB ;
		internal Int32[] vertexColors ;
		protected internal override void doDestroy()
		{
			// The shape owns points and labelBitmap and frees both here. FreeObject takes an
			// object by ref, hence the temporary and the cast back.
			object _v = points ;
			LorlaRel.RTL.__Global.FreeObject(ref  _v) ;
			points = (DRAROVEL_Point3DList)(_v) ;
			_v = labelBitmap ;
			LorlaRel.RTL.__Global.FreeObject(ref  _v) ;
			labelBitmap = (DRAROVEL_Bitmap)(_v) ;
			base.doDestroy();
		}


		/// <summary>
		/// Creates an instance of <see cref="DRAROVEL_Renderer3DShape"></see> class.
		/// </summary>
		/// <param name="_type">shape type</param>
		/// <param name="_uid">shape uid</param>
		/// <param name="_layer">shape parent layer</param> 
		public DRAROVEL_Renderer3DShape(  DRAROVEL_ShapeType _type, long _uid, DRAROVEL_Layer _layer )
		{
			shapeType= _type;
			uid = _uid;
			layer = _layer;
			points = new DRAROVEL_Point3DList();
			// The shape has no parts until AddPart, so GetNumParts reports 0.
			parts = null ;
		}

		/// <summary>
		/// Reset.
		/// </summary>
		public void Reset()
		{
			// Clears geometry only; colours, textures, labels and other settings stay. AddPart is
			// needed again before adding points.
			points.Clear() ;
			parts = null ;
		}

		/// <summary>
		/// Add additional part.
		/// </summary>
		public void AddPart()
		{
			DRAROVEL_Renderer3DShape shape = this;
			Int32 lastEnd;
			if ( shape.GetNumParts() == 0 )
				lastEnd = 0;
			else
				lastEnd = parts[shape.GetNumParts() - 1];
			Int32 length;
			if(parts!= null)
				length=parts.Length;
			else length=0;
			Int32 index = length;
			Int32 newLength = index + 1;
			Array.Resize(ref parts, (Int32)(newLength));
			// The new part starts empty, ending where the previous part ends, or at 0 for the
			// first part.
			parts[index] = (Int32)(lastEnd);
		}

		/// <summary>
		/// Adds 3D point to the shape.
		/// </summary>
		/// <param name="_ptg">point</param>
		public void AddPoint3D( DRAROVEL_Point3D _ptg )
		{
			points.Add( _ptg ) ;
			Int32 length;
			if(parts!= null)
				length=parts.Length;
			else length=0;
			Int32 last = length - 1;
			// Only the last part grows, so points must be added part by part in order. AddPart
			// must come first; while parts is null this line throws.
			parts[last] = parts[last] + 1;
		}

		/// <summary>
		/// Gets 3D point.
		/// </summary>
		/// <param name="_part">requested part</param>
		/// <param name="_pos">requested point index</param>
		/// <returns>requested point</returns>
		public DRAROVEL_Point3D GetPoint3D( int _part, int _pos )
		{
			int start;
			if ( _part == 0 )
				start = 0;
			else
				start = parts[_part - 1];
			// _pos must stay below GetPartSize(_part); a larger value reads into the following
			// part.
			int index = start + _pos;
			DRAROVEL_Point3D result = points[( index )];
			return (result);
		}
		
		
		/// <summary>
		/// Get nuber of points in all parts.
		/// </summary>
		/// <returns>number of points.</returns>
		public int GetNumPoints()
		{
			int count;
			count =  points.Count;
			return (count);
		}

		/// <summary>
		/// Get number of parts.
		/// </summary>
		/// <returns>number of parts</returns>
		public int GetNumParts()
		{
			Int32 count;
			if(parts!= null)
				count=parts.Length;
			else count=0;
			return (count);
		}
		
		/// <summary>
		/// Gets number of point in part.
		/// </summary>
		/// <param name="_part">part</param>
		/// <returns>number of points in part</returns>
		public int GetPartSize( int _part )
		{
			int start;
			if ( _part == 0 ) 
				start = 0; 
			else 
				start = parts[_part - 1];
			// Example: with parts {3, 7}, part 1 has 7 - 3 = 4 points.
			Int32 partSize = (Int32)(parts[_part] - start);
			return (partSize);
		}
		
		/// <summary>
		/// Shape type.
		/// </summary>
		public DRAROVEL_ShapeType ShapeType
		{
			get
			{
				return shapeType ;
			}
		}

		/// <summary>
		/// Shape Uid.
		/// </summary>
		public Int64 Uid
		{
			get
			{
				return uid ;
			}
		}

		/// <summary>
		/// Shape parent layer.
		/// </summary>
		public DRAROVEL_Layer Layer
		{
			get
			{
				return layer ;
			}
			set
			{
				layer = value ;
			}
		}

		/// <summary>
		/// Indicates if the shape is selected.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return isSelected ;
			}
			set
			{
				isSelected = value ;
			}
		}

		/// <summary>
		/// Size of the point shape.
		/// </summary>
		public int Size
		{
			get
			{
				return size ;
			}
			set
			{
				size = value ;
			}
		}

		/// <summary>
		/// If ceiling should be rendered.
		/// </summary>
		public bool ShowCeiling
		{
			get
			{
				return showCeiling ;
			}
			set
			{
				showCeiling = value;
			}
		}

		/// <summary>
		/// If walls should be rendered.
		/// </summary>
		public bool ShowWalls
		{
			get
			{
				return showWalls ;
			}
			set
			{
				showWalls = value ;
			}
		}

		/// <summary>
		/// Shape color.
		/// </summary>
		public DRAROVEL_Color Color
		{
			get
			{
				return color ;
			}
			set
			{
				color = value ;
			}
		}

		/// <summary>
		/// Shape outline color.
		/// </summary>
		public DRAROVEL_Color OutlineColor
		{
			get
			{
				return outlineColor ;
			}
			set
			{
				outlineColor = value ;
			}
		}

		/// <summary>
		/// Shape texture.
		/// </summary>
		public string Texture
		{
			get
			{
				return texture ;
			}
			set
			{
				texture = value ;
			}
		}

		/// <summary>
		/// Shape outline texture.
		/// </summary>
		public string OutlineTexture
		{
			get
			{
				return outlineTexture ;
			}
			set
			{
				outlineTexture = value ;
			}
		}

		/// <summary>
		/// Shape marker style.
		/// </summary>
		public DRAROVEL_MarkerStyle MarkerStyle
		{
			get
			{
				return markerStyle ;
			}
			set
			{
				markerStyle = value ;
			}
		}

		/// <summary>
		/// Shape ground type.
		/// </summary>
		public DRAROVEL_3DGroundType Ground
		{
			get
			{
				return ground ;
			}
			set
			{
				ground = value ;
			}
		}

		/// <summary>
		/// Shape basement type.
		/// </summary>
		public DRAROVEL_3DBasementType Basement
		{
			get
			{
				return basement ;
			}
			set
			{
				basement = value ;
			}
		}

		/// <summary>
		/// Scale Z value.
		/// </summary>
		public double ScaleZ
		{
			get
			{
				return scaleZ ;
			}
			set
			{
				scaleZ = value ;
			}
		}

		/// <summary>
		/// False Z value.
		/// </summary>
		public double FalseZ
		{
			get
			{
				return falseZ ;
			}
			set
			{
				falseZ = value ;
			}
		}

		/// <summary>
		/// Scale M value.
		/// </summary>
		public double ScaleM
		{
			get
			{
				return scaleM ;
			}
			set
			{
				scaleM = value ;
			}
		}
		
		/// <summary>
		/// False M value.
		/// </summary>
		public double FalseM
		{
			get
			{
				return falseM ;
			}
			set
			{
				falseM = value ;
			}
		}
		
		/// <summary>
		/// Centroid value.
		/// </summary>
		public DRAROVEL_Point Centroid
		{
			get
			{
				return centroid ;
			}
			set
			{
				centroid = value ;
			}
		}

		/// <summary>
		/// Label bitmap.
		/// </summary>
		public DRAROVEL_Bitmap LabelBitmap
		{
			get
			{
				return labelBitmap ;
			}
			set
			{
				// A replaced bitmap is not freed here; doDestroy frees only the one held at that
				// time.
				labelBitmap = value ;
			}
		}

		/// <summary>
		/// Label size.
		/// </summary>
		public Point LabelSize
		{
			get
			{
				return labelSize ;
			}
			set
			{
				labelSize = value ;
			}
		}

		/// <summary>
		/// Bitmap size.
		/// </summary>
		public Point BitmapSize
		{
			get
			{
				return bitmapSize ;
			}
			set
			{
				bitmapSize = value ;
			}
		}

		/// <summary>
		/// Label Z value.
		/// </summary>
		public double LabelZ
		{
			get
			{
				return labelZ ;
			}
			set
			{
				labelZ = value ;
			}
		}

		/// <summary>
		/// Label b parameter.
		/// </summary>
		public double LabelB
		{
			get
			{
				return labelB ;
			}
			set
			{
				labelB = value ;
			}
		}

		/// <summary>
		/// Vertex colors.
		/// </summary>
		public int[] VertexColors
		{
			get
			{
				return vertexColors ;
			}
			set
			{
				// The array is stored as given, so the caller's later changes to it show through.
				vertexColors = value ;
			}
		}
	}
}
