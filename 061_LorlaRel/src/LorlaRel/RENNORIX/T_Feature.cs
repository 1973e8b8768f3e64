/*
 * Holds a map feature's shape together with its pen, brush, symbol and font styling, and fills in
 * a map-file object from them. Validate sets a type code and refreshes the feature's extent and
 * integer bounding rectangle. Write converts source coordinates to integers with Coordsys2Int,
 * stores any coordinate data in the current coordinate block, and writes style definitions whose
 * returned indices are stored as bytes. The text, point and multipoint subclasses override this
 * pipeline, and each has a singleton MetaClass that reports its type and creates new instances.
 * For multipoints, Write reuses the bounding rectangle and compression origin that Validate
 * computed, so until Validate runs they keep the constructor's zeros.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	public class 
	T_Feature 
	{
		/// <summary>
		/// Sets the default style: pixel pen width 1 with line pattern 2, fill pattern 1 with the
		/// transparency flag 0, symbol 35 at size 12, and the Arial font. FShape starts null, so
		/// the base UpdateBoundingRect changes nothing until a shape is assigned.
		/// </summary>
		public  
		T_Feature 
		(
		) 
		: base
		()
		{
			FMapInfoType = 0;
			FFeatureClass = 0;
			FComprOrg = LorlaRel.RTL.__Global.Point(0, 0);
			FBoundingRect.XMin = 0;
			FBoundingRect.YMin = 0;
			FBoundingRect.XMax = 0;
			FBoundingRect.YMax = 0;
			FShape = null;
			FPenDefIndex = 0;
			FPenDef.nRefCount = 0;
			FPenDef.nPixelWidth = 1;
			FPenDef.nLinePattern = 2;
			FPenDef.nPointWidth = 0;
			FPenDef.rgbColor = DRAROVEL_Color.Black ;
			FBrushDefIndex = 0;
			FBrushDef.nRefCount = 0;
			FBrushDef.nFillPattern = 1;
			FBrushDef.bTransparentFill = (byte)0;
			FBrushDef.rgbFGColor = DRAROVEL_Color.Black ;
			FBrushDef.rgbBGColor = DRAROVEL_Color.White ;
			FSymbolDefIndex = 0;
			FSymbolDef.nRefCount = 0;
			FSymbolDef.nSymbolNo = 35;
			FSymbolDef.nPointSize = 12;
			FSymbolDef.nUnknownValue = 0;
			FSymbolDef.rgbColor = DRAROVEL_Color.Black ;
			FFontDefIndex = 0;
			FFontDef.nRefCount = 0;
			FFontDef.szFontName = "Arial";
			SetExtent(__Global.GisExtent(0d, 0d, 0d, 0d));
		}
		/// <summary>
		/// Type code set by Validate: 17, 2 or 53 in the subclasses, or 0 when the shape type does
		/// not match. ValidateCoordType may then shift it by one.
		/// </summary>
		internal int FMapInfoType;
		internal int FFeatureClass;
		/// <summary>
		/// Extent in source (double) coordinates; FBoundingRect holds the same box after conversion
		/// to integer map coordinates.
		/// </summary>
		internal DRAROVEL_Extent FExtent;
		internal T_BoundingRect FBoundingRect;
		/// <summary>
		/// Midpoint of FBoundingRect, set only by ValidateCoordType and used as the compression
		/// origin for multipoint coordinates.
		/// </summary>
		internal System.Drawing.Point FComprOrg;
		internal DRAROVEL_Shape FShape;
		/// <summary>
		/// Each *DefIndex field takes the value returned by the map file's Write*Def call and is
		/// cast to byte when copied into the object.
		/// </summary>
		internal int FPenDefIndex;
		internal DRAROVEL_TABPenDef FPenDef;
		internal int FBrushDefIndex;
		internal DRAROVEL_TABBrushDef FBrushDef;
		internal int FSymbolDefIndex;
		internal DRAROVEL_TABSymbolDef FSymbolDef;
		internal int FFontDefIndex;
		internal DRAROVEL_TABFontDef FFontDef;
		/// <summary>
		/// Orders each axis so min &lt;= max; for example XMin 5 and XMax 2 are stored as XMin 2
		/// and XMax 5.
		/// </summary>
		public void SetExtent(DRAROVEL_Extent _ext)
		{
			FExtent.XMin = LorlaRel.RTL.__Global.Min(_ext.XMin,_ext.XMax);
			FExtent.YMin = LorlaRel.RTL.__Global.Min(_ext.YMin,_ext.YMax);
			FExtent.XMax = LorlaRel.RTL.__Global.Max(_ext.XMin,_ext.XMax);
			FExtent.YMax = LorlaRel.RTL.__Global.Max(_ext.YMin,_ext.YMax);
		}
		public virtual void Write(T_MAPFile _mapfile,T_Object _object)
		{
		}
		public virtual int Validate(T_MAPFile _mapfile)
		{
			FMapInfoType = 0;
			return FMapInfoType;
		}
		/// <summary>
		/// Copies the shape's extent into FExtent and converts both corners to integers only when a
		/// map file is given. Passing null refreshes FExtent alone and leaves FBoundingRect
		/// untouched.
		/// </summary>
		public virtual void UpdateBoundingRect(T_MAPFile _mapfile)
		{
			DRAROVEL_Extent ext;
			if (FShape != null)
			{
				ext = FShape.Extent;
				FExtent = ext;
				if (_mapfile != null)
				{
					System.Drawing.Point pt;
					pt = _mapfile.Coordsys2Int(__Global.GisPoint(ext.XMin,ext.YMin), false);
					FBoundingRect.XMin = pt.X;
					FBoundingRect.YMin = pt.Y;
					pt = _mapfile.Coordsys2Int(__Global.GisPoint(ext.XMax,ext.YMax), false);
					FBoundingRect.XMax = pt.X;
					FBoundingRect.YMax = pt.Y;
				}
			}
		}
		/// <summary>
		/// Returns true when both integer spans are below 65536, then sets the compression origin
		/// to the truncated midpoint. For example, XMin 100 and XMax 70000 give a span of 69900, so
		/// the result is false and the origin X is 35050. UpdateBoundingRect is virtual here, so
		/// each subclass's own box is the one measured.
		/// </summary>
		public bool ValidateCoordType(T_MAPFile _mapfile)
		{
			bool result;
			result = false;
			UpdateBoundingRect(_mapfile);
			if (FBoundingRect.XMax - FBoundingRect.XMin < 65536 && FBoundingRect.YMax - FBoundingRect.YMin < 65536)
			{
				result = true;
			}
			FComprOrg.X = (int)(LorlaRel.RTL.__Global.TruncS((1d * (FBoundingRect.XMin + FBoundingRect.XMax) / 2)));
			FComprOrg.Y = (int)(LorlaRel.RTL.__Global.TruncS((1d * (FBoundingRect.YMin + FBoundingRect.YMax) / 2)));
			// A code with remainder 2 (mod 3) drops by one when the box fits, and a code with
			// remainder 1 rises by one when it does not; for example 53 becomes 52 when the box
			// fits. A code of 0 has remainder 0 and never changes.
			if ((result && (FMapInfoType % 3) == 2))
			{
				FMapInfoType = FMapInfoType-1;
			}
			else  if ((!result && (FMapInfoType % 3) == 1))
			{
				FMapInfoType = FMapInfoType+1;
			}
			return result;
		}
		public void SetBrushFGColor(DRAROVEL_Color _color)
		{
			FBrushDef.rgbFGColor = _color;
		}
		public void SetBrushBGColor(DRAROVEL_Color _color)
		{
			FBrushDef.rgbBGColor = _color;
		}
		public void SetBrushPattern(byte _val)
		{
			FBrushDef.nFillPattern = _val;
		}
		public void SetBrushTransparent(byte _val)
		{
			FBrushDef.bTransparentFill = _val;
		}
		public void SetPenColor(DRAROVEL_Color _color)
		{
			FPenDef.rgbColor = _color;
		}
		public void SetPenPattern(byte _val)
		{
			FPenDef.nLinePattern = _val;
		}
		/// <summary>
		/// Widths above 10 become a point width of width-10, capped at 2037, with the pixel width
		/// cleared. Smaller widths are clamped to a pixel width of 1..7 with the point width
		/// cleared: 15 gives point width 5, 0 gives pixel width 1, and 9 gives pixel width 7.
		/// </summary>
		public void SetPenWidth(int _width)
		{
			if (_width > 10)
			{
				FPenDef.nPointWidth = LorlaRel.RTL.__Global.Min(_width-10,2037);
				FPenDef.nPixelWidth = 0;
			}
			else
			{
				FPenDef.nPixelWidth = (byte)LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Max(_width,1),7);
				FPenDef.nPointWidth = 0;
			}
		}
		public void SetSymbolNo(ushort _no)
		{
			FSymbolDef.nSymbolNo = _no;
		}
		public void SetSymbolSize(ushort _size)
		{
			FSymbolDef.nPointSize = _size;
		}
		public void SetSymbolColor(DRAROVEL_Color _color)
		{
			FSymbolDef.rgbColor = _color;
		}
		/// <summary>
		/// Fixed per class by its constructor: 0 in the base, 4 for text, 1 for point and 10 for
		/// multipoint.
		/// </summary>
		public int FeatureClass
		{
			get {
				return FFeatureClass ;
			} 
		}
		/// <summary>
		/// Singleton factory; callers holding a MetaClass can get the concrete type and create an
		/// instance without naming the class. Subclasses hide Instance with their own.
		/// </summary>
		public class MetaClass
		{
			public static readonly T_Feature.MetaClass Instance = new T_Feature.MetaClass();
			protected internal MetaClass
			(
			) 
			: base
			()
			{
			}
			public virtual Type ActualType(){
				return typeof(T_Feature);
			}
			public virtual object @new(){
				return new T_Feature();
			}
		}
		public virtual T_Feature.MetaClass GetMetaClass()
		{
			return T_Feature.MetaClass.Instance;
		}
	}
	
	#region class T_FeatureText
	
	internal class 
	T_FeatureText 
	: T_Feature
	{
		public  
		T_FeatureText 
		(
		) 
		: base
		()
		{
			FText = null;
			FAngle = 0.0;
			FHeight = 0.0;
			FLineEnd.X = 0.0;
			FLineEnd.Y = 0.0;
			FLineEndSet = false;
			FForeground = DRAROVEL_Color.Black ;
			FBackground =  DRAROVEL_Color.White ;
			FTextAlignment = 0;
			FFontStyle = 0;
			FWidth = 0;
			FFeatureClass = 4;
		}
		/// <summary>
		/// ANSI bytes of the label; when null or empty, no coordinate data is written and the block
		/// pointer is stored as 0.
		/// </summary>
		protected internal byte[] FText;
		protected internal double FAngle;
		protected internal double FHeight;
		protected internal double FWidth;
		protected internal DRAROVEL_Point FLineEnd;
		protected internal bool FLineEndSet;
		protected internal DRAROVEL_Color FForeground;
		protected internal DRAROVEL_Color FBackground;
		protected internal Int16 FTextAlignment;
		protected internal Int16 FFontStyle;
		/// <summary>
		/// The angle is stored in tenths, rounded, so 45.3 becomes 453. The height is converted as
		/// a distance by taking the Y part of (0, FHeight). The bounding rectangle is computed into
		/// a local and not into FBoundingRect.
		/// </summary>
		public override void Write(T_MAPFile _mapfile,T_Object _object)
		{
			int ptr, size;
			T_BlockCoord curmbco;
			T_MAPObjText tmpobj;
			T_BoundingRect rct;
			System.Drawing.Point pt;
			curmbco = _mapfile.poCurCoordBlock;
			curmbco.StartNewFeature();
			// The address is read before WriteBytes, so it marks the position of the first text
			// byte.
			ptr = curmbco.GetCurAddress();
			size = FText != null ? FText.Length : 0;
			if (size > 0)
				curmbco.WriteBytes(size, FText);
			else 
				ptr = 0;
			// The caller must pass a T_MAPObjText; otherwise tmpobj is null and the next line
			// throws.
			tmpobj = _object as T_MAPObjText;
			tmpobj.nCoordBlockPtr = ptr;
			tmpobj.nCoordDataSize = (uint)size;
			tmpobj.nTextAlignment = FTextAlignment;
			tmpobj.nAngle = (int)(LorlaRel.RTL.__Global.RoundS(10 * FAngle));
			tmpobj.nFontStyle = FFontStyle;
			tmpobj.nFGColorR = FForeground.R;
			tmpobj.nFGColorG = FForeground.G;
			tmpobj.nFGColorB = FForeground.B;
			tmpobj.nBGColorR = FBackground.R;
			tmpobj.nBGColorG = FBackground.G;
			tmpobj.nBGColorB = FBackground.B;
			// Null map file: this only refreshes FExtent from the rotated text box, and the
			// corners are converted just below.
			UpdateBoundingRect(null);
			
			DRAROVEL_Extent ext = FExtent;
			pt = _mapfile.Coordsys2Int(__Global.GisPoint(ext.XMin, ext.YMin), false);
			rct.XMin = pt.X;
			rct.YMin = pt.Y;
			pt = _mapfile.Coordsys2Int(__Global.GisPoint(ext.XMax, ext.YMax), false);
			rct.XMax = pt.X;
			rct.YMax = pt.Y;
			
			GetTextLineEndPoint();
			pt = _mapfile.Coordsys2Int(FLineEnd, false);
			tmpobj.nLineEndX = pt.X;
			tmpobj.nLineEndY = pt.Y;

			tmpobj.nHeight = _mapfile.Coordsys2IntDist(__Global.GisPoint(0, FHeight)).Y;
			FFontDefIndex = _mapfile.WriteFontDef(FFontDef);
			tmpobj.nFontId = (byte)FFontDefIndex;
			tmpobj.SetBoundingRect(rct);
			FPenDefIndex = _mapfile.WritePenDef(FPenDef);
			tmpobj.nPenId = (byte)FPenDefIndex;
		}

		/// <summary>
		/// FShape must be set, or the ShapeType read throws. ValidateCoordType is not called, so
		/// the code is not shifted and FComprOrg is unchanged.
		/// </summary>
		public override int Validate(T_MAPFile _mapfile)
		{
			if (FShape.ShapeType== DRAROVEL_ShapeType.Point)
				FMapInfoType = 17;
			else
				FMapInfoType = 0;
			UpdateBoundingRect(_mapfile);
			return FMapInfoType;
		}
		
		/// <summary>
		/// Computed once as the centre of the extent and cached through FLineEndSet; later changes
		/// to the shape or text do not move it.
		/// </summary>
		public DRAROVEL_Point GetTextLineEndPoint()
		{
			if (!FLineEndSet)
			{
				UpdateBoundingRect(null);
				DRAROVEL_Extent ext = FExtent;
				FLineEnd.X = (ext.XMin + ext.XMax) / 2;
				FLineEnd.Y = (ext.YMin + ext.YMax) / 2;
				FLineEndSet = true;
			}
			return FLineEnd;
		}
		
		/// <summary>
		/// FShape must already be set, because the final UpdateBoundingRect reads its first point;
		/// _feature supplies only the label text.
		/// </summary>
		public void SetText(double _angle,double _height,double _width,DRAROVEL_Color _fgcolor,DRAROVEL_Color _bgcolor,int _justification,int _spacing,int _linetype,DRAROVEL_Shape _feature)
		{
			FAngle = _angle;
			FHeight = _height;
			FWidth = _width;
			FForeground = _fgcolor;
			FBackground = _bgcolor;
			// The mask 1536 ^ 65535 clears bits 0x200 and 0x400, and one of them is then set by
			// the justification; for example 0x0600 with justification 2 becomes 0x0400. The next
			// two lines clear the 0x1800 and 0x6000 bit pairs.
			FTextAlignment = (short)(FTextAlignment & (1536 ^ 65535));
			if (_justification == 1) // centered
				FTextAlignment |= (short)512;
			  else  if (_justification == 2) // right justified
				FTextAlignment |= (short)1024;
			FTextAlignment = (short)(FTextAlignment & (6144 ^ 65535));
			FTextAlignment = (short)(FTextAlignment & (24576 ^ 65535));
			FText = LorlaRel.RTL.__Global.ConvertAnsiString(_feature.GetLabel());
			UpdateBoundingRect(null);
		}
		/// <summary>
		/// Builds the unrotated text box from the first shape point (the anchor), rotates its four
		/// corners about the anchor by FAngle degrees, and takes the min/max. For example, with
		/// anchor (0,0), width 10, height 2 and angle 90, the corners map to (0,0), (0,10), (-2,10)
		/// and (-2,0), giving X -2..0 and Y 0..10.
		/// </summary>
		public override void UpdateBoundingRect(T_MAPFile _mapfile)
		{
			T_FeatureText self;
			double cs, sn;
			double x1, y1;
			double[] t1 = new double[4];
			double[] t2 = new double[4];
			int i;
			self = this;
			
			cs = 0;
			sn = 0;
			DRAROVEL_Point tmp;
			tmp = self.FShape.GetPoint(0,0);
			x1 = tmp.X;
			y1 = tmp.Y;
			LorlaRel.RTL.__Global.SinCos(self.FAngle * Math.PI / 180, ref sn, ref cs);
			// Estimates a missing width as 0.6 × height per byte and keeps it in FWidth, so later
			// calls reuse the estimate.
			if (self.FWidth == 0 && (self.FText != null ? self.FText.Length : 0) > 0)
				self.FWidth = 0.6 * self.FHeight * self.FText.Length;
			
			t1[0] = x1;
			t2[0] = y1;
			t1[1] = x1 + self.FWidth;
			t2[1] = y1;
			t1[2] = x1 + self.FWidth;
			t2[2] = y1 + self.FHeight;
			t1[3] = x1;
			t2[3] = y1 + self.FHeight;
			
			// Seeding the extent with the anchor means the loop can only grow it.
			self.SetExtent(__Global.GisExtent(x1, y1, x1, y1));
			
			double tmpX, tmpY;
			System.Drawing.Point pt;
			for (i = 0; i <= 3; i++)
			{
				tmpX = x1 + (t1[i] - x1) * cs - (t2[i] - y1) * sn; 
				tmpY = y1 + (t1[i] - x1) * sn + (t2[i] - y1) * cs;
				if (tmpX < self.FExtent.XMin)
					self.FExtent.XMin = tmpX;
				if (tmpX > self.FExtent.XMax)
					self.FExtent.XMax = tmpX;
				if (tmpY < self.FExtent.YMin)
					self.FExtent.YMin = tmpY;
				if (tmpY > self.FExtent.YMax)
					self.FExtent.YMax = tmpY;
			}
			if (_mapfile != null)
			{
				pt = _mapfile.Coordsys2Int(__Global.GisPoint(FExtent.XMin,FExtent.YMin), false);
				FBoundingRect.XMin = pt.X;
				FBoundingRect.YMin = pt.Y;
				pt = _mapfile.Coordsys2Int(__Global.GisPoint(FExtent.XMax,FExtent.YMax), false);
				FBoundingRect.XMax = pt.X;
				FBoundingRect.YMax = pt.Y;
			}
		}
		public class MetaClass : T_Feature.MetaClass
		{
			public new static readonly T_FeatureText.MetaClass Instance = new T_FeatureText.MetaClass();
			protected internal MetaClass
			(
			) 
			: base
			()
			{
			}
			public override Type ActualType(){
				return typeof(T_FeatureText);
			}
			public override object @new(){
				return new T_FeatureText();
			}
		}
		public override T_Feature.MetaClass GetMetaClass()
		{
			return  T_FeatureText.MetaClass.Instance;
		}
	}
	
	#endregion class T_FeatureText
	#region class T_FeaturePoint
	
	internal class 
	T_FeaturePoint 
	: T_Feature
	{
		public  
		T_FeaturePoint 
		(
		) 
		: base
		()
		{
			FFeatureClass = 1;
		}
		/// <summary>
		/// A shape that is not a DRAROVEL_ShapePoint is written at the converted default point; the
		/// bounding rectangle collapses to that single integer point.
		/// </summary>
		public override void Write(T_MAPFile _mapfile,T_Object _object)
		{
			System.Drawing.Point pt;
			DRAROVEL_ShapePoint tmp;
			DRAROVEL_Point tmpPt;
			T_MAPObjPoint tmpobj;

			tmpPt = new DRAROVEL_Point();

			tmp = FShape as DRAROVEL_ShapePoint;
			if (tmp!=null)
				tmpPt = tmp.GetPoint(0,0);

			pt = _mapfile.Coordsys2Int(tmpPt,false);
			tmpobj = _object as T_MAPObjPoint;
			tmpobj.Pos = pt;
			tmpobj.SetBoundingRect(__Global.IntExtent(pt.X, pt.Y, pt.X, pt.Y));
			FSymbolDefIndex = _mapfile.WriteSymbolDef(FSymbolDef);
			tmpobj.nSymbolId = (byte)FSymbolDefIndex;
		}
		/// <summary>
		/// Uses the base UpdateBoundingRect without ValidateCoordType, so the code stays 2 or 0.
		/// </summary>
		public override int Validate(T_MAPFile _mapfile)
		{
			if (FShape.ShapeType== DRAROVEL_ShapeType.Point)
				FMapInfoType = 2;
			else // multipoint etc
				FMapInfoType = 0;
			UpdateBoundingRect(_mapfile);
			return FMapInfoType;
		}
		public class MetaClass : T_Feature.MetaClass
		{
			public new static readonly T_FeaturePoint.MetaClass Instance = new T_FeaturePoint.MetaClass();
			protected internal MetaClass
			(
			) 
			: base
			()
			{
			}
			public override Type ActualType(){
				return typeof(T_FeaturePoint);
			}
			public override object @new(){
				return new T_FeaturePoint();
			}
		}
		public override T_Feature.MetaClass GetMetaClass()
		{
			return  T_FeaturePoint.MetaClass.Instance;
		}
	}
	
	#endregion class T_FeaturePoint
	#region class T_FeatureMultiPoint

	internal class 
	T_FeatureMultiPoint 
	: T_Feature
	{
		public  
		T_FeatureMultiPoint 
		(
		) 
		: base
		()
		{
			FCenterIsSet = false;
			FFeatureClass = 10;
		}
		/// <summary>
		/// Cached label point, taken from the shape's first point on the first GetCenter call.
		/// </summary>
		internal bool FCenterIsSet;
		internal DRAROVEL_Point FCenter;
		/// <summary>
		/// Coordinates are written relative to FComprOrg, and the stored bounding rectangle is
		/// FBoundingRect, both of which come from Validate. The label set inside the loop is
		/// overwritten afterwards by the centre, or by (0,0) when GetCenter returns -1. With zero
		/// points the loop writes nothing.
		/// </summary>
		public override void Write(T_MAPFile _mapfile, T_Object _object)
		{
			System.Drawing.Point pt;
			System.Drawing.Point ptLabel;
			TABMAPObjMultiPoint curobj;
			DRAROVEL_ShapeMultiPoint shp;
			T_BlockCoord curmbco;
			bool haveZ;
			int n;
			DRAROVEL_Point ptg, center;

			ptLabel = new System.Drawing.Point(0,0);
			center = new DRAROVEL_Point();

			curobj = _object as TABMAPObjMultiPoint;
			shp = FShape as DRAROVEL_ShapeMultiPoint;
			curobj.nNumPoints = shp.GetNumPoints();
			// The object's compressed-type flag is passed through as WriteIntCoord's second
			// argument for every point.
			haveZ = _object.IsCompressedType();
			curmbco = _mapfile.poCurCoordBlock;
			curmbco.StartNewFeature();
			curobj.nCoordBlockPtr = curmbco.GetCurAddress();
			curmbco.SetComprCoordOrigin(FComprOrg);
			for (n = 0; n <= curobj.nNumPoints - 1; n++)
			{
				ptg = shp.GetPoint(0, n);
				pt = _mapfile.Coordsys2Int(ptg, false);
				if (n == 0)
				{
					curobj.nLabelX = pt.X;
					curobj.nLabelY = pt.Y;
				}
				curmbco.WriteIntCoord(pt, haveZ);
			}
			curobj.ComprOrg = FComprOrg;
			curobj.nCoordDataSize = (uint)curmbco.nFeatureDataSize;
			curobj.SetBoundingRect(FBoundingRect);
			if (GetCenter(ref center) != -1)
				ptLabel = _mapfile.Coordsys2Int(center, false);
			curobj.nLabelX = ptLabel.X;
			curobj.nLabelY = ptLabel.Y;
			
			FSymbolDefIndex = _mapfile.WriteSymbolDef(FSymbolDef);
			
			curobj.nSymbolId = (byte)FSymbolDefIndex;
		}

		/// <summary>
		/// Sets 53 for a multipoint shape; ValidateCoordType then lowers it to 52 when both integer
		/// spans are under 65536. A non-matching shape keeps 0.
		/// </summary>
		public override int Validate(T_MAPFile _mapfile)
		{
			T_FeatureMultiPoint self;
			
			self = this;
			if (FShape.ShapeType== DRAROVEL_ShapeType.MultiPoint)
				FMapInfoType = 53;
			else
				FMapInfoType = 0;
			self.ValidateCoordType(_mapfile);
			return FMapInfoType;
		}

		/// <summary>
		/// Returns 0 and the cached centre, or -1 when no centre was set and the shape is null or
		/// has no points. Once set, the centre no longer follows changes to the shape.
		/// </summary>
		public int GetCenter(ref DRAROVEL_Point _ptg)
		{
			int result;
			int nc;
			DRAROVEL_Point pt = new DRAROVEL_Point();

			if (FShape != null)
			{
				nc = FShape.GetNumPoints();
				pt = FShape.GetPoint(0,0);
			}
			else 
				nc = 0;

			if (!FCenterIsSet && nc > 0)
			{
				FCenter = pt;
				FCenterIsSet = true;
			}
			if (!FCenterIsSet)
			{
				result = -1;
				return result;
			}
			_ptg = FCenter;
			result = 0;
			return result;
		}
		public class MetaClass : T_Feature.MetaClass
		{
			public new static readonly T_FeatureMultiPoint.MetaClass Instance = new T_FeatureMultiPoint.MetaClass();
			protected internal MetaClass
			(
			) 
			: base
			()
			{
			}
			public override Type ActualType(){
				return typeof(T_FeatureMultiPoint);
			}
			public override object @new(){
				return new T_FeatureMultiPoint();
			}
		}
		public override T_Feature.MetaClass GetMetaClass()
		{
			return  T_FeatureMultiPoint.MetaClass.Instance;
		}
	}
	#endregion class T_FeatureMultiPoint
	/// <summary>
	/// Plain value record with no behaviour here; as a struct it is copied on assignment.
	/// </summary>
	public struct T_Section
	{
		public int FVertices;
		public ushort FHoles;
		public T_BoundingRect FBoundingRect;
		public int FDataOffset;
		public int FVertexOffset;
	}
}
