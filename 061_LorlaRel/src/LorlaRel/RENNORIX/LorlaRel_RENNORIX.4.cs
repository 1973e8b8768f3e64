/*
 * Turns polyline and region shapes into object records of a map file. Validate runs first: it
 * picks a numeric object type from the shape's kind, part count and point count, and stores it in
 * FMapInfoType along with coordinate or bounding data. Write then branches on that stored type. A
 * two-point line gets its endpoints as integers, while polylines and regions append their vertices
 * to the map file's current coordinate block, with section headers first for multi-part shapes,
 * and record the block address, data size, label point and pen (and brush) indexes on the object.
 * Each feature class exposes a MetaClass singleton that creates new instances, and T_ProjInfo
 * carries projection, datum and affine parameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LorlaRel.RENNORIX
{
		/// <summary>
		/// Polyline feature that caches a label centre and carries two flags that steer Validate
		/// and Write.
		/// </summary>
		internal class T_FeaturePolyline : T_Feature
		{
			/// <summary>
			/// True once dCenterX and dCenterY hold a computed centre; GetCenter fills them on its
			/// first successful call and returns them afterwards without reading the shape again.
			/// </summary>
			internal bool bCenterIsSet;
			internal double dCenterX;
			internal double dCenterY;
			/// <summary>
			/// Copied to the object's Smooth flag in every polyline branch of Write.
			/// </summary>
			internal bool bSmooth;
			/// <summary>
			/// When set, Validate types a two-point shape as 8 (written as a polyline with a
			/// coordinate block) instead of 5 (written as a simple line).
			/// </summary>
			internal bool bWriteLineAsPolyline;

//Constructor
        public T_FeaturePolyline() : base()
        {
            // defaults
            bCenterIsSet  = false;
            bSmooth       = false;
            bWriteLineAsPolyline = false;
            FFeatureClass = (int)T_Feature.FeatureClassType.FClassPolyline;
        }

// Validate
        public override int Validate(T_MAPFile _mapfile)
        {
            int       nNumParts;
            int       nNumPts;
            DRAROVEL_ShapeArc shape;
            // With no shape the method returns 0 here and FMapInfoType stays 0, so no Write branch
            // matches later.
            FMapInfoType   = 0;
            if (FShape == null)
                return 0;

            nNumParts = FShape.GetNumParts();
            // Single-part arc: the type depends on the point count. For example, 2 points with
            // bWriteLineAsPolyline false gives 5, 3 points gives 8, 40000 points gives 50, and 0
            // or 1 point gives 0.
            if ((FShape.ShapeType == DRAROVEL_ShapeType.Arc) && (nNumParts == 1))
            { // polyline, single part
                shape = (DRAROVEL_ShapeArc)FShape;
                nNumPts = shape.GetNumPoints();
                // 32767 is the largest signed 16-bit value; above it type 50 is chosen, which
                // Write handles with 28-byte section headers instead of 24.
                if (nNumPts > 32767)
                {  // exceeds limits for referencing in PLINE objects pt hdr offset
                        FMapInfoType = 50;
                }
                else
                { 
                    // normal case
                    if (nNumPts > 2)
                    {
                        FMapInfoType = 8;
                    }
                    else if ((nNumPts == 2) && bWriteLineAsPolyline)
                        FMapInfoType = 8;
                    else if ((nNumPts == 2) && (!bWriteLineAsPolyline))
                        FMapInfoType = 5;
                    else FMapInfoType = 0;
                }

            }
            else if (FShape.ShapeType == DRAROVEL_ShapeType.Arc && nNumParts > 1)
            {
                // Multi-part arc: 38 unless the total point count over all parts exceeds 32767, in
                // which case it is 50.
                shape = (DRAROVEL_ShapeArc)FShape;
                FMapInfoType = 38;
                nNumPts = shape.GetNumPoints();
                if (nNumPts > 32767)
                    FMapInfoType = 50;
            }
            else
            {
                // Any other shape kind gets 0, which matches no branch in Write.
                FMapInfoType = 0;
            }

            // validate for internal references
            if (FMapInfoType != 5)
                ValidateCoordType(_mapfile);
            else
                // since we have a simple line - there won't be any coord or line data
                UpdateBoundingRect(_mapfile);
            // Type 5 skips ValidateCoordType and only refreshes the bounding rectangle; every
            // other result, 0 included, goes through ValidateCoordType. The returned value is the
            // one Write later reads to pick its branch.
            return FMapInfoType;
        }


// TCustomPolyline::Write
        public override void Write(T_MAPFile _mapfile, T_Object _object)
        {
            DRAROVEL_ShapeArc shape;
            T_BlockCoord coordblock;
            T_MAPObjLine line;
            int i;
            int npts;
            int address;
            int size;
            DRAROVEL_Point ptg=default(DRAROVEL_Point), point2=default(DRAROVEL_Point);
            bool compressed;
            int n;
            int nsects = 0;
            T_Section[] sects = null;
            bool longoffset;
            int datastart;
            DRAROVEL_Extent boundsExt;
            DRAROVEL_Point cen=new DRAROVEL_Point();
            Point tmpCent;

            // Types 4 and 5 with exactly two points use no coordinate block: both endpoints are
            // converted to integer map coordinates and stored on the object, which must be a
            // T_MAPObjLine for the cast to succeed.
            if ((FMapInfoType == 5 || FMapInfoType == 4) && ((FShape.ShapeType == DRAROVEL_ShapeType.Arc) && (FShape.GetNumPoints() == 2)))
            {
                line = (T_MAPObjLine)_object;
                shape = (DRAROVEL_ShapeArc)FShape;
                ptg = shape.GetPoint(0, 0);
                point2 = shape.GetPoint(0, 1);
                line.A = _mapfile.Coordsys2Int(ptg, false);
                line.B = _mapfile.Coordsys2Int(point2, false);
                line.SetBoundingRect(__Global.IntExtent(line.A.X, line.A.Y, line.B.X, line.B.Y));

                // WritePenDef returns an index that is kept on the feature and narrowed to a byte
                // for the object's PenId.
                FPenDefIndex = _mapfile.WritePenDef(FPenDef);
                line.PenId = (byte)FPenDefIndex;
            }
            else if ((FMapInfoType == 8 ||
                      FMapInfoType == 7) &&
                      FShape.ShapeType == DRAROVEL_ShapeType.Arc)
            
            { // polyline, single part
                // The address is taken after StartNewFeature and before any vertex is written, so
                // it points at this feature's first coordinate; the size is read from the block
                // only after all vertices are written.
                compressed = _object.IsCompressedType();
                shape = (DRAROVEL_ShapeArc)FShape;
                npts = shape.GetNumPoints();
                coordblock = _mapfile.poCurCoordBlock;
                coordblock.StartNewFeature();
                address = coordblock.GetCurAddress();
                coordblock.SetComprCoordOrigin(FComprOrg);
                // Points are read from part 0 up to the total point count, which equals part 0's
                // size when the shape has one part, as Validate requires before giving type 8.
                for(i=0;i<npts;i++)
                {
                    ptg = shape.GetPoint(0, i); 
                    coordblock.WriteIntCoord(_mapfile.Coordsys2Int(ptg, false), compressed);
                }
                size = coordblock.nFeatureDataSize;
                
                T_MAPObjPLine pline= (T_MAPObjPLine)_object;
                pline.nCoordBlockPtr = address;
                pline.nCoordDataSize = (UInt32)size;
                pline.LineSections = 1;
                pline.Smooth = bSmooth;
                pline.SetBoundingRect(FBoundingRect);
                    // collect the data item for the pline class
                if (GetCenter(ref cen) != -1)
                    pline.LabelPos = _mapfile.Coordsys2Int(cen, false);
                else pline.LabelPos = FComprOrg;
                pline.ComprOrg = FComprOrg;

                FPenDefIndex = _mapfile.WritePenDef(FPenDef);
                pline.PenId = (byte)FPenDefIndex;

            }
            else if ((FMapInfoType == 38 || FMapInfoType == 37 || FMapInfoType == 50
            || FMapInfoType == 49) && FShape.ShapeType == DRAROVEL_ShapeType.Arc)
            {
                // Multi-part polyline: a table of section headers goes before the vertices, one
                // header per part.
                compressed = _object.IsCompressedType();
                coordblock = _mapfile.poCurCoordBlock;
                coordblock.StartNewFeature();
                address = coordblock.GetCurAddress();
                coordblock.SetComprCoordOrigin(FComprOrg);
                nsects = FShape.GetNumParts();

                System.Array.Resize<T_Section>(ref sects, nsects);

                // Types 50 and 49 use 28-byte headers and the others 24. datastart is the byte
                // length of the header table, so vertex data begins right after it.
                longoffset = (bool)((FMapInfoType == 50) || (FMapInfoType == 49));
                if (longoffset)
                { datastart = 28 * nsects; }
                else { datastart = 24 * nsects; };


                    shape = (DRAROVEL_ShapeArc)FShape;
                    int j = 0;
                
                for (i = 0; i < nsects; i++)
                {
                        // Every section's bounding rectangle is taken from the extent of the whole
                        // shape, converted corner by corner to integer coordinates.
                        boundsExt = shape.Extent;
                        sects[i].FVertices = shape.GetPartSize(i);
                        sects[i].FHoles = 0;
                        tmpCent  = _mapfile.Coordsys2Int(__Global.GisPoint(boundsExt.XMin, boundsExt.YMin),false);
                        sects[i].FBoundingRect.XMin =  tmpCent.X;
                        sects[i].FBoundingRect.YMin =  tmpCent.Y;
                        tmpCent = _mapfile.Coordsys2Int(__Global.GisPoint(boundsExt.XMax, boundsExt.YMax),false);
                        sects[i].FBoundingRect.XMax =  tmpCent.X;
                        sects[i].FBoundingRect.YMax =  tmpCent.Y;
                        // Each preceding vertex adds 8 bytes (two 4-byte values). Example with
                        // parts of 3 and 5 vertices and short headers: datastart is 48, section 0
                        // gets offset 48 and vertex offset 0, and section 1 gets 48 + 3*8 = 72 and
                        // vertex offset 3.
                        sects[i].FDataOffset = datastart + j * 4 * 2;
                        sects[i].FVertexOffset = j;
                    j += shape.GetPartSize(i);
                }
                // Headers are written before the vertices, and vertices in part order, so the data
                // lands at the offsets just recorded.
                coordblock.WriteCoordSecHdrs(longoffset, nsects, sects, compressed);
                    sects = null;
                    shape = (DRAROVEL_ShapeArc)FShape;
                    for (n = 0; n < nsects; n++)
                    {
                        npts = shape.GetPartSize(n);
                        for (i = 0; i < npts; i++)
                        {
                            ptg = shape.GetPoint(n, i); 
                            coordblock.WriteIntCoord(_mapfile.Coordsys2Int(ptg, false), compressed);
                        }
                    }
                size = coordblock.nFeatureDataSize;
                T_MAPObjPLine pline= (T_MAPObjPLine)_object;
                pline.nCoordBlockPtr = address;
                pline.nCoordDataSize = (UInt32)size;
                // LineSections is 16-bit; the cast narrows the part count.
                pline.LineSections = (UInt16)nsects;
                pline.Smooth = bSmooth;
                pline.SetBoundingRect(FBoundingRect);
                // collect the data item for the pline class
                if (GetCenter(ref cen) != -1)
                    pline.LabelPos = _mapfile.Coordsys2Int(cen, false);
                 else pline.LabelPos = FComprOrg;     
            
                pline.ComprOrg = FComprOrg;

                FPenDefIndex = _mapfile.WritePenDef(FPenDef);
                pline.PenId = (byte)FPenDefIndex;
            }
        }

// TCustomPolyline::GetCenter
        public int GetCenter(ref DRAROVEL_Point _ptg)
        {
            DRAROVEL_Point ptg1, ptg2;
            int n;
            int res = -1;
            if (FShape == null)
                return res;
            // The centre is computed only once and only when the shape has points; later calls
            // return the cached value.
            if ((bCenterIsSet == false) && (FShape.GetNumPoints() > 0))
            {
                // Middle of part 0. With 4 points, n is 2 and the centre is the average of points
                // 1 and 2; with 5 points it is point 2 itself.
                n = (FShape.GetPartSize(0) / 2);
                if (FShape.GetPartSize(0) % 2 == 0)
                {
                    // Only part 0 is read, and the point count is that of part 0.
                    ptg1 = FShape.GetPoint(0, n - 1);
                    ptg2 = FShape.GetPoint(0, n);
                    dCenterX = (ptg1.X + ptg2.X) / 2;
                    dCenterY = (ptg1.Y + ptg2.Y) / 2;
                }
                else
                {
                    ptg2 = FShape.GetPoint(0, n);
                    dCenterX = ptg2.X;
                    dCenterY = ptg2.Y;
                }
                bCenterIsSet = true;
            }
            // With no points and no cached centre the result is -1 and _ptg is left unchanged, so
            // Write falls back to the compression origin.
            if (bCenterIsSet == false)
            {
                res = -1;
                return res;
            }
            _ptg.X = dCenterX;
            _ptg.Y = dCenterY;
            res = 0;
            return res;
        }

            /// <summary>
            /// Returns the shared singleton rather than creating a descriptor per call.
            /// </summary>
            public override T_Feature.MetaClass GetMetaClass() {
                return MetaClass.Instance;
            }


			public new class MetaClass : T_Feature.MetaClass
			{
				public static readonly MetaClass Instance;

				protected internal MetaClass()
				 : base()
				{
				}
				static MetaClass()
				{
					Instance = new MetaClass();
				}
				public override System.Type ActualType() {
					return typeof(T_FeaturePolyline);
				}
				public override object @new()
				{
					return new T_FeaturePolyline();
				}
			}
		}

		/// <summary>
		/// Region feature: polygon shapes written as rings with section headers and both pen and
		/// brush definitions.
		/// </summary>
		internal class T_FeatureRegion : T_Feature
		{
			internal bool bSmooth;

			//Constructor
			public T_FeatureRegion()
			 : base()
			{
				bSmooth      = false;
				FFeatureClass = (int)T_Feature.FeatureClassType.FClassRegion;
			}

			public override int Validate(T_MAPFile _mapfile)
			{

				int nNumPts;
				// Any polygon gets 14, or 47 when its total point count across all rings exceeds
				// 32767; any other shape gets 0. ValidateCoordType runs in every case.
				if (FShape.ShapeType == DRAROVEL_ShapeType.Polygon)  {
					nNumPts   = FShape.GetNumPoints();
					if (nNumPts > 32767)
						FMapInfoType = 47; // extended precision region
					else FMapInfoType = 14;
				}
				else {
					FMapInfoType = 0;
				}
				ValidateCoordType(_mapfile);
				return FMapInfoType;
			}

            public override void Write(T_MAPFile _mapfile, T_Object _object)
            {
				T_BlockCoord coordblock;
				int nsects;
				int npts;
				int address;
				int size;
				DRAROVEL_Point ptg;
				bool compressed;
				int i;
				int n;
				T_Section[] sects = null;
				bool longoffset;
				DRAROVEL_Point cen = default(DRAROVEL_Point);

                // Types 13, 14, 46 and 47 on a polygon are written; any other type writes nothing
                // and leaves the object untouched.
                if ((FMapInfoType == 14 || FMapInfoType == 13 || FMapInfoType == 47

                    || FMapInfoType == 46) && FShape.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
					sects = null;
                    compressed = _object.IsCompressedType();
                    coordblock = (T_BlockCoord)_mapfile.poCurCoordBlock;
                    coordblock.StartNewFeature();
                    address = coordblock.GetCurAddress();
                    coordblock.SetComprCoordOrigin(FComprOrg);
                    int r = FShape.GetNumParts();
                    // The section array is sized to the part count, and ComputeNumRings fills it
                    // from slot 0.
                    System.Array.Resize<T_Section>(ref sects, r);
                    
					nsects = ComputeNumRings(ref sects, _mapfile);
                    // Types 47 and 46 select 28-byte headers. This must agree with the header size
                    // ComputeNumRings used for the data offsets, which tests the same two types.
                    longoffset  = (bool)((FMapInfoType == 47) || (FMapInfoType == 46));

                    coordblock.WriteCoordSecHdrs(longoffset, nsects, sects, compressed);
                    sects = null;
                    // Vertices follow the headers ring by ring, in the same order the vertex
                    // offsets were counted.
                    for (n = 0; n < nsects; n++)
                    {
                        npts = FShape.GetPartSize(n);
                        
                        for (i = 0; i < npts; i++)
                        {
                            ptg = FShape.GetPoint(n, i);
                            coordblock.WriteIntCoord(_mapfile.Coordsys2Int(ptg, false), compressed);
                        }
                    }
                    size = coordblock.nFeatureDataSize;
                    T_MAPObjPLine pline= ((T_MAPObjPLine)_object);
                    // collect the data item for the pline class
                    pline.nCoordBlockPtr = address;
                    pline.nCoordDataSize = (UInt32)size;

                    pline.LineSections = (UInt16)nsects;
                    pline.Smooth = bSmooth;
                    pline.SetBoundingRect(FBoundingRect);
                    if (GetCenter(ref cen) != -1)
                        pline.LabelPos = _mapfile.Coordsys2Int(cen, false);
                     else pline.LabelPos = FComprOrg;     
                     
                    pline.ComprOrg = FComprOrg;

                    FPenDefIndex   = _mapfile.WritePenDef(FPenDef);
                    pline.PenId = (byte)FPenDefIndex;

                    // Regions also record a brush index, narrowed to a byte like the pen index.
                    FBrushDefIndex = _mapfile.WriteBrushDef(FBrushDef);
                    pline.BrushId = (byte)FBrushDefIndex;
                }
			}

            /// <summary>
            /// Fills one section header per part and returns the part count. For a null or
            /// non-polygon shape it returns 0 and leaves _sections as it is.
            /// </summary>
            public int ComputeNumRings(ref T_Section[] _sections, T_MAPFile _mapfile)
            {
                int nsects = 0;
                Int32 lastring = 0;
                if (FShape != null && FShape.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    nsects = FShape.GetNumParts();
                    AppendSections(FShape, ref _sections, _mapfile, ref lastring);
                }
                const int MI_HEADER_SIZE = 24;  // Sec Hdr size for MI Regions
                const int EXTMI_HEADER_SIZE = 28;  // Sec Hdr size for extended MI Regions
                int datastart;
                if ((FMapInfoType == 47 ||
                     FMapInfoType == 46))
                {
                    datastart = (EXTMI_HEADER_SIZE) * nsects;
                }
                else
                {
                    datastart = (MI_HEADER_SIZE) * nsects;
                }

                Int32 counter = 0;
                int i;
                // Offsets count the vertices of earlier rings. Example with rings of 5 and 4
                // vertices and 24-byte headers: datastart is 48, ring 0 gets offset 48 and vertex
                // offset 0, and ring 1 gets 48 + 5*8 = 88 and vertex offset 5.
                for (i = 0; i < nsects; i++)
                {
                    _sections[i].FDataOffset = datastart + counter * 4 * 2;
                    _sections[i].FVertexOffset = counter;
                    counter+=_sections[i].FVertices;
                }
                return nsects;
            }

            /// <summary>
            /// Writes headers into _sections starting at index _last_ring and leaves _last_ring one
            /// past the last slot filled, so the array needs room for _last_ring plus the part
            /// count.
            /// </summary>
            public void AppendSections(DRAROVEL_Shape _shape, ref T_Section[] _sections, T_MAPFile _mapfile, ref Int32 _last_ring)
            {
                int i;
                int nsects = _shape.GetNumParts();
                DRAROVEL_Extent boundsExt = _shape.Extent;
                Point tmpCent;
                for (i = 0; i < nsects; i++)
                {
                    _sections[_last_ring].FVertices = _shape.GetPartSize(i);
                    // The first ring's hole count covers all the other parts. With 3 parts the
                    // headers hold 2, 0 and 0.
                    if (i == 0)
                    { _sections[_last_ring].FHoles = (UInt16)(nsects - 1); }
                    else { _sections[_last_ring].FHoles = 0; };
                    // where a bounding rectangle is a floating point value
                    // we need an en equivalent value in Integer units

                    tmpCent = _mapfile.Coordsys2Int(__Global.GisPoint(boundsExt.XMin, boundsExt.YMin), false);
                    // Every ring gets the extent of the whole shape, converted corner by corner to
                    // integer coordinates.
                    _sections[_last_ring].FBoundingRect.XMin = tmpCent.X;
                    _sections[_last_ring].FBoundingRect.YMin = tmpCent.Y;

                    tmpCent = _mapfile.Coordsys2Int(__Global.GisPoint(boundsExt.XMax, boundsExt.YMax), false);
                    _sections[_last_ring].FBoundingRect.XMax = tmpCent.X;
                    _sections[_last_ring].FBoundingRect.YMax = tmpCent.Y;

                    _last_ring++;
                }

            }

            /// <summary>
            /// Uses the shape's centroid on every call, with no caching; the result is -1 only when
            /// there is no shape.
            /// </summary>
            public int GetCenter(ref DRAROVEL_Point _ptg)
            {
                int res = -1;
                if (FShape == null)
                    return res;
                _ptg = FShape.Centroid();
                res = 0;
                return res;
            }


            public override T_Feature.MetaClass GetMetaClass()  {
                return MetaClass.Instance;
            }

			public new class MetaClass : T_Feature.MetaClass
			{
			    public static readonly MetaClass Instance;

				protected internal MetaClass() : base()
				{
				}
				static MetaClass()
				{
				    Instance = new MetaClass();
				}
	            public override System.Type  ActualType(){
                    return typeof(T_FeatureRegion);
	            }
                public override object @new()
                {
                    return new T_FeatureRegion();
                }
			}
		}

		/// <summary>
		/// Coordinate system description: ids for projection, ellipsoid, units and datum, parameter
		/// arrays, three datum shift values, and an affine flag with units and six coefficients A
		/// to F.
		/// </summary>
		internal struct T_ProjInfo
		{
			public byte nProjId;
			public byte nEllipsoidId;
			public byte nUnitsId;
			public double[] adProjParams;
			public ushort nDatumId;
			public double dDatumShiftX;
			public double dDatumShiftY;
			public double dDatumShiftZ;
			public double[] adDatumParams;
			public byte nAffineFlag;
			public byte nAffineUnits;
			public double dAffineParamA;
			public double dAffineParamB;
			public double dAffineParamC;
			public double dAffineParamD;
			public double dAffineParamE;
			public double dAffineParamF;
		}
}
