/*
 * Holds helpers for a GIS layer reader: a rational B-spline evaluator, plain descriptor records
 * for column, storage and image metadata, two fixed-layout binary header readers, a SAX handler
 * that drives GML parsing, and a per-key shape-type counter. T_Nurbs needs a successful Prepare
 * before CalculatePoint, because evaluation reads the stored knots and range without checks. The
 * SAX handler keeps no parse state of its own beyond its layer reference. StartElement, Characters
 * and EndElement share flags, pending values and the depth counter AWOa on the DRAROVEL_LayerGML
 * it was built with. The header structs fill their fields from a stream in declaration order, and
 * T_ShapeTypeStats groups shape-type counts under string keys.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Evaluates a rational B-spline curve. Prepare stores the degree, control points, weights and
    /// knot vector. CalculatePoint maps t in 0..1 onto the valid knot interval and runs de Boor's
    /// recurrence on weighted points.
    /// </summary>
    internal class T_Nurbs
    {
        private int degree;
        private DRAROVEL_Point3D[] ctrlPoints;
        /// <summary>
        /// One weight per control point; during evaluation the weight travels in the M coordinate.
        /// </summary>
        private double[] weights;
        private double[] knots;
        /// <summary>
        /// Knot indices degree and knots.Length-1-degree; the knot values at these indices bound
        /// the parameter interval that CalculatePoint evaluates.
        /// </summary>
        private int[] range;

        /// <summary>
        /// Prepare NURBS.
        /// </summary>
        /// <param name="_degree">curve's degree</param>
        /// <param name="_ctrlpoints">curve's control points</param>
        /// <param name="_knots">knots</param>
        /// <param name="_weights">weights</param>
        /// <returns>
        /// True if parameters are prepared
        /// </returns>
        public bool Prepare(int _degree, DRAROVEL_Point3D[] _ctrlpoints, double[] _knots, double[] _weights)
        {
            int i, last, val;
            bool res = false;
            int npoints;
            int len;
            if (_ctrlpoints != null)
            {
                len = _ctrlpoints.Length;
            }
            else
            {
                len = 0;
            }
            npoints = len;
            // Prepare needs a degree of at least 1 and at least degree+1 control points. A null
            // array counts as zero points, so it also fails here. On failure the fields keep their
            // previous contents.
            if (_degree < 1)
            {
                return res;
            }
            if (_degree > npoints - 1)
            {
                return res;
            }
            {
                int n;
                if (_ctrlpoints != null)
                {
                    n = _ctrlpoints.Length;
                }
                else
                {
                    n = 0;
                }

                // The field array is resized and each point is copied by value, since
                // DRAROVEL_Point3D is a value type (CalculatePoint writes fields of uninitialized
                // elements and locals). Later changes to the caller's array therefore do not reach
                // the curve.
                Array.Resize<DRAROVEL_Point3D>(ref ctrlPoints, n);
                if (_ctrlpoints != null) for (i = 0; i < _ctrlpoints.Length; i++)
                {
                    {
                        ref var pt = ref ctrlPoints[i]; pt = _ctrlpoints[i];
                    }
                }
            }
            degree = _degree;
            Array.Resize<double>(ref weights, npoints);
            {
                // Missing weights default to 1 for every point, which gives a plain B-spline. A
                // supplied array must hold at least npoints values, or the indexing below throws.
                if (_weights == null || _weights.Length == 0)
                {
                    last = npoints - 1;
                    i = 0;
                    if (i <= last)
                    {
                        last++;
                        do
                        {
                            weights[i] = 1;
                            i++;
                        }
                        while (i != last);
                    }
                }
                else
                {
                    last = npoints - 1;
                    i = 0;
                    if (i <= last)
                    {
                        last++;
                        do
                        {
                            weights[i] = _weights[i];
                            i++;
                        }
                        while (i != last);
                    }
                }
                // Default knots are the uniform sequence 0,1,...,npoints+degree; for example, 4
                // points of degree 2 give knots 0..6, seven values.
                if (_knots == null || _knots.Length == 0)
                {
                    last = npoints + degree;
                    Array.Resize<double>(ref knots, last + 1);
                    i = 0;
                    if (i <= last)
                    {
                        last++;
                        do
                        {
                            knots[i] = (double)i;
                            i++;
                        }
                        while (i != last);
                    }
                }
                else
                {
                    Array.Resize<double>(ref knots, npoints + degree + 1);
                    // A knot array of the wrong length is replaced by generated values. Entries
                    // degree+1..npoints+degree get a value that rises by 1 after each index
                    // divisible by degree, and lower entries keep what Resize left. For a fresh
                    // array with degree 2 and 4 points this yields 0,0,0,1,1,2,2.
                    if (_knots.Length != npoints + degree + 1)
                    {
                        val = 1;
                        for (i = degree + 1; i <= npoints + degree; i++)
                        {
                            knots[i] = (double)val;
                            if (i % degree == 0)
                            {
                                val = val + 1;
                            }
                        }
                    }
                    else
                    {
                        for (i = 0; i < _knots.Length; i++)
                        {
                            knots[i] = (double)_knots[i];
                        }
                    }
                }

                // Every branch above sizes knots to npoints+degree+1, so range[1] always equals
                // npoints; 4 points of degree 2 give range [2,4].
                Array.Resize<int>(ref range, 2);
                range[0] = degree;
                range[1] = knots.Length - 1 - degree;
                res = true;
                return res;
            }
        }
        /// <summary>
        /// Calculate point for given t.
        /// </summary>
        /// <param name="t">parameter t</param>
        /// <returns>
        /// x, y and m as a DRAROVEL_Point3D on the curve.
        /// </returns>
        public DRAROVEL_Point3D CalculatePoint(double t)
        {
            /*t in <0;1>*/
            int i, span, r, count;
            double tMin;
	        double tMax;
	        double alpha;
            double u;
            DRAROVEL_Point3D[] pts = null;
	        // t=0 maps to knots[degree] and t=1 to knots[npoints]; with the default knots for 4
	        // points of degree 2, t=0.5 gives u=3.
	        tMin = (double)knots[range[0]];
	        tMax = (double)knots[range[1]];
	        u = (tMax - tMin) * t + tMin;
	        // Finds the first span whose knot interval contains u; a value on a shared knot takes
	        // the lower span, so u=3 picks span 2. If no span matches, the loop leaves span equal
	        // to range[1].
	        for (span = range[0]; span < range[1]; span++) {
		        if (u >= knots[span] && u <= knots[span + 1]) {
			        break;
		        }
	        }
            {
                int p;
                if (ctrlPoints != null)
                {
                    p = ctrlPoints.Length;
                }
                else
                {
                    p = 0;
                }

                count = p;
                // Builds homogeneous points in a fresh array: each coordinate is multiplied by its
                // weight and the weight is held in M, so the blending below is rational and the
                // stored control points stay untouched.
                Array.Resize<DRAROVEL_Point3D>(ref pts, count);
                for (i = 0; i <= count - 1; i++)
                {
                    pts[i].X = ctrlPoints[i].X * (double)weights[i];
                    pts[i].Y = ctrlPoints[i].Y * (double)weights[i];
                    pts[i].Z = ctrlPoints[i].Z * (double)weights[i];
                    pts[i].M = (double)weights[i];
                }
            }
	        // Runs de Boor's recurrence in place. i runs downward so that pts[i-1] still holds the
	        // previous level when pts[i] is overwritten. The final pass, r=degree+1, has an empty
	        // inner range, so degree levels are computed and the curve point ends in pts[span].
	        for (r = 1; r <= degree + 1; r++) {
		        for (i = span; i > span - degree - 1 + r; i--) {
			        // Worked example with default knots 0..6, degree 2, u=3, span 2 and r=1: at
			        // i=2, alpha=(3-2)/(knots[4]-knots[2])=1/2=0.5.
			        alpha = (u - (double)knots[i]) / ((double)knots[i + degree + 1 - r] - (double)knots[i]);
			        pts[i].X = (1 - alpha) * pts[i - 1].X + alpha * pts[i].X;
			        pts[i].Y = (1 - alpha) * pts[i - 1].Y + alpha * pts[i].Y;
			        pts[i].Z = (1 - alpha) * pts[i - 1].Z + alpha * pts[i].Z;
			        pts[i].M = (1 - alpha) * pts[i - 1].M + alpha * pts[i].M;
		        }
	        }
            DRAROVEL_Point3D result;
            // Dividing by the blended weight projects the result back to 3D; the returned M is set
            // to 0 rather than to the weight.
            result.X = pts[span].X / pts[span].M;
            result.Y = pts[span].Y / pts[span].M;
            result.Z = pts[span].Z / pts[span].M;
            result.M = 0.0;
            return result;
        }

        public T_Nurbs()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Alias array.
    /// </summary>
    internal class T_AliasArray
    {
        internal string[] Aliases;

        public T_AliasArray()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Characters Count descriptor.
    /// </summary>
    internal class T_CharactersCount
    {
        internal int Count;
        internal int Size;
        internal string Name;
        internal string[] Values;

        public T_CharactersCount()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Columns descriptor.
    /// </summary>
    internal class T_ColumnsDescriptor
    {
        internal string Name;
        internal int Index;
        internal string TypeName;
        internal int Width;
        internal string[] Values;
        internal int AliasesCount;
        internal string[] Aliases;

        public T_ColumnsDescriptor()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    /// Virtual layer GTA virtual descriptor.
    /// </summary>
    internal class T_GtaDescriptor
    {
        internal string Name;
        internal int Version;
        internal string Path;
        internal int Flags;
        /// <summary>
        /// Count fields are stored apart from their arrays; assigning one does not change the
        /// other.
        /// </summary>
        internal int ColumnsCount;
        internal bCG[] Columns;
        internal int AliasesCount;
        internal string[] Aliases;

        public T_GtaDescriptor()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Storage GTX descriptor.
    /// </summary>
    internal class T_GtxDescriptor
    {
        internal uint Signature;
        internal int Version;
        internal string Name;
        internal int Flags;
        internal int ColumnsCount;
        internal NCI[] Columns;
        internal int NamesCount;
        internal string[] Names;

        public T_GtxDescriptor()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Images GTI header.
    /// </summary>
    internal class T_GtiHeader
    {

        internal int Version;
        internal uint Signature;
        internal int Width;
        internal int Height;
        internal string Name;
        internal string Path;
        internal int ImagesCount;
        internal aCU[] Images;

        public T_GtiHeader()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   IFCHeaderV2 BIM header.
    /// </summary>
    internal struct T_BimHeader
    {
        /// <summary>
        /// The fields are read in declaration order: two 16-bit words, then three bytes.
        /// </summary>
        internal UInt16 VersionMajor;
        internal UInt16 VersionMinor;
        internal Byte Flags;
        internal Byte Reserved1;
        internal Byte Reserved2;

        /// <summary>
        ///  Read header from stream.
        ///</summary>
        /// <param name="_src">
        ///  Basic stream from which we are reading
        ///</param>
        /// <returns>
        ///  Readed bytes
        ///</returns>
        public Int32 Read(DRAROVEL_BaseStream _src)
        {
            // Returns the sum of the counts that each read call reports; a full header gives
            // 2+2+1+1+1=7 when every call reports its requested size. Because this is a struct
            // filled through ref, calling Read on a copy leaves the original unchanged.
            var count = _src.ReadWord(ref VersionMajor, 2) +
                    _src.ReadWord(ref VersionMinor, 2) +
                    _src.ReadByte(ref Flags, 1) +
                    _src.ReadByte(ref Reserved1, 1) +
                    _src.ReadByte(ref Reserved2, 1);

            return count;
        }

    }

    /// <summary>
    ///   BIMF Header.
    /// </summary>
    internal struct T_BimfHeader
    {
        internal Byte Version;
        internal UInt16 Size;
        internal Byte Flags;
        internal Byte Reserved;

        /// <summary>
        ///  Read header from stream.
        ///</summary>
        /// <param name="_src">
        ///  Basic stream from which we are reading
        ///</param>
        /// <returns>
        ///  Readed bytes
        ///</returns>
        public Int32 Read(DRAROVEL_BaseStream _src )
        {
            // Same pattern with the order byte, word, byte, byte; a full read sums to 1+2+1+1=5
            // when each call reports its requested size.
            var count = _src.ReadByte(ref Version, 1) +
                    _src.ReadWord(ref Size, 2) +
                    _src.ReadByte(ref Flags, 1) +
                    _src.ReadByte(ref Reserved, 1);

            return count;
        }

    }

    /// <summary>
    ///   File handler to expose xml contents.
    /// </summary>
    internal class T_GmlSaxHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// All parse state lives on this layer; the three callbacks communicate only through its
        /// fields.
        /// </summary>
        private DRAROVEL_LayerGML oLayer;

        internal bool IsGmlElement(string _name, LorlaRel.XML.IVBSAXAttributes _atts, ref bool _prefixed)
        {

            _prefixed = false;
            int i;
            int last;
            string attrName;
            // Pos gives -1 when the text is absent, so "gml:" anywhere in the name counts, and
            // _prefixed records that the name itself carries the prefix.
            var res = LorlaRel.RTL.__Global.Pos("gml:", _name) > -1;
            if (res)
            {
                _prefixed = true;
            }

            // Otherwise, an attribute with local name xmlns whose value starts with the GML
            // namespace URI (Pos == 0) marks the element as GML; the first match ends the scan.
            if (!res && _atts != null)
            {
		        last = _atts.Length - 1;
		        i = 0;
		        if (i <= last)
		        {
			        last++;
			        do
                    {
                        attrName = _atts.GetLocalName(i);
				        if (attrName == "xmlns" && LorlaRel.RTL.__Global.Pos("http://www.opengis.net/gml", _atts.GetValue(i)) == 0)
                        {
					        res = true;
					        break;
				        }
				        i++;
			        }
			        while (i != last);
		        }
	        }
            return res;
        }

        //SAXContentHandler interface
        //StartElement receive notification of the begging of an element.
        //param name="namespaceURI">
        //The Namespace URI, or the empty string if the element has no Namespace URI or if Namespace processing is not being performed.
        //</param>
        //<param name="localName">
        //The local name (without prefix), or the empty m_iNames if Namespace processing is not being performed.
        //</param>
        //<param name="qualifiedName">
        //The qualified name (with prefix), or the empty string if qualified m_iNames are not available.
        //</param>
        //<param name="atts">
        //IVBSAXAttributes interface for attached atrributes.
        //</param>
        public override void StartElement(
                                string namespaceURI,
                                string localName,
                                string qualifiedName,
                                LorlaRel.XML.IVBSAXAttributes atts ) 
        {
            var i = 0;
            // UWOu and pWOC are rewritten at each start. EndElement and Characters read them
            // later, so they describe the most recently opened element, not necessarily the one
            // being closed.
            base.StartElement(namespaceURI, localName, qualifiedName, atts);
            oLayer.UWOu = IsGmlElement(qualifiedName, atts, ref oLayer.pWOC);
            string attrLocal, attrQName;
            int last;
            // AWOa is the depth before this element is counted. DWOD keeps that depth so
            // EndElement can call wWUD when the depth returns to it, and rWOF is set one level
            // deeper; a match at depth 3 sets DWOD to 3 and rWOF to 4.
            if (!oLayer.FWUO && oLayer.jWUR(localName, qualifiedName))
            {
                oLayer.FWUO = true;
                oLayer.cWOS.Clear();
                oLayer.DWOD = oLayer.AWOa;
                oLayer.rWOF = oLayer.AWOa + 1;
            }
            else if (!oLayer.VWOd && oLayer.cWUn(qualifiedName))
            {
                // This second start marker is taken only once. Only when FWUO is not yet set does
                // it clear cWOS and rWO8 and set rWOF to the current depth.
                oLayer.VWOd = true;
                if (!oLayer.FWUO)
                {
                    oLayer.cWOS.Clear();
                    oLayer.rWO8.Clear();
                    oLayer.rWOF = oLayer.AWOa;
                }
            }
            else if (oLayer.qWU8(qualifiedName))
            {
                // NWUz stays true until EndElement sees a name that qWU8 accepts.
                oLayer.NWUz = true;
            }
            else if ((qualifiedName == "gml:Box") || (qualifiedName == "gml:Envelope"))
            {
                // Takes srsName from a Box or Envelope element; when that attribute is absent,
                // EWOw keeps its earlier value.
                if (atts.Length > 0)
                {
                    last = atts.Length - 1;
                    i = 0;
                    if (i <= last)
                    {
                        last = last + 1;
                        do
                        {
                            if (atts.GetLocalName(i) == "srsName")
                            {
                                oLayer.EWOw = atts.GetValue(i);
                            }
                            i = i + 1;
                        }
                        while (i != last);
                    }
                }

                // The coordinate system is set at most once per layer, and only while no EPSG code
                // is set. Listed name fragments map to fixed EPSG codes, and any other value is
                // passed whole to SetCSByWKT.
                if ((oLayer.CS.EPSG == 0) && !oLayer.LWOE)
                {
                    // Pos > -1 accepts the name at any position, including the start of the value,
                    // as well as inside a prefixed URN.
                    if (LorlaRel.RTL.__Global.Pos("ETRS89_UTM32", oLayer.EWOw) > -1)  
                    {
                        oLayer.SetCSByEPSG(25832);
                    }
                    else if (LorlaRel.RTL.__Global.Pos("ETRS89_UTM33", oLayer.EWOw) > -1)  
                    {
                        oLayer.SetCSByEPSG(25833);
                    }
                    else if (LorlaRel.RTL.__Global.Pos("DE_DHDN_3GK3_", oLayer.EWOw) > -1)  
                    {
                        oLayer.SetCSByEPSG(31467);
                    }
                    else if (LorlaRel.RTL.__Global.Pos("DE_DHDN_3GK2_", oLayer.EWOw) > -1)  
                    {
                        oLayer.SetCSByEPSG(31466);
                    }
                    else
                    {
                        oLayer.SetCSByWKT(oLayer.EWOw);
                    }
                    oLayer.LWOE = true;
                }
            }
            else if (localName == "CityModel")
            {
                // A CityModel element sets mWO4, which switches on the mWO4 branches below and in
                // EndElement, and sets both aWOk and zWOy to 3.
                oLayer.mWO4 = true;
                oLayer.aWOk = 3;
                oLayer.zWOy = 3;
                // When xWOc is set, two string fields, CITYGML_LOD and CITYGML_TYPE, are added to
                // the layer.
                if (oLayer.xWOc)
                {
                    oLayer.AddFieldInternal(
                        "CITYGML_LOD",
                        DRAROVEL_FieldType.String,
                        1,
                        0);
                    oLayer.AddFieldInternal(
                        "CITYGML_TYPE",
                        DRAROVEL_FieldType.String,
                        1,
                        0);
                }
            }
            // Property and attribute capture happens only inside a section opened by FWUO or VWOd.
            if (oLayer.FWUO || oLayer.VWOd)
            {
                if (!oLayer.UWOu && (oLayer.AWOa <= oLayer.rWOF))
                {
                    // For a non-GML element no deeper than rWOF, an hWUd result of 1 records the
                    // element's local name in qWOJ.
                    i = oLayer.hWUd(localName);

                    if (i == 1)
                    {
                        oLayer.qWOJ = localName;
                    }
                }
                // Each attribute is examined in turn. zWOs is overwritten per attribute, so the
                // last attribute whose branch assigns it decides; attributes of g:PROPERTIES are
                // passed over.
                if ((atts.Length > 0) && !oLayer.wWO2)
                {
                    last = atts.Length - 1;
                    i = 0;
                    if (i <= last)
                    {
                        last = last + 1;
                        do
                        {
                            attrLocal = atts.GetLocalName(i);
                            attrQName = atts.GetQName(i);
                            if (qualifiedName == "g:PROPERTIES")
                            {
                            }
                            else if (attrLocal == "srsDimension")
                            {
                                // srsDimension is converted through StrToIntDef with 2 as the
                                // default; fWOq records that the attribute was present.
                                oLayer.zWOy = LorlaRel.RTL.__Global.StrToIntDef(atts.GetValue(i), 2);
                                oLayer.fWOq = true;
                            }
                            else if (!oLayer.UWOu)
                            {
                                if (oLayer.mWO4 && oLayer.uWUF(localName))
                                {
                                    // Under mWO4, an element accepted by uWUF stores the attribute
                                    // value in oWOf. That value later names the property of a
                                    // following value element, or of the next element in the
                                    // no-attribute branch.
                                    oLayer.oWOf = atts.GetValue(i);
                                    oLayer.vWOp = "";
                                }
                                else
                                {
                                    oLayer.vWOp = localName;
                                    // Markup attributes such as xsi:nil or xmlns clear zWOs, so
                                    // EndElement writes no property for them; codeSpace and any
                                    // other attribute set it.
                                    if ((attrQName == "xsi:nil") ||
                                        (attrQName == "nilReason") ||
                                        (attrQName == "xlink:type") ||
                                        (attrQName == "xmlns") ||
                                        (attrQName == "ring"))
                                    {
                                        oLayer.zWOs = false;
                                    }
                                    else if (attrQName == "codeSpace")  
                                    {
                                        oLayer.zWOs = true;
                                    }
                                    else
                                    {
                                        if (!LorlaRel.RTL.__Global.IsStringEmpty(attrLocal))
                                        {
                                            if (attrQName == "gml:id")  
                                            {
                                                // gml:id is stored under that name. Under mWO4 it is
                                                // also kept in GWOI until an element accepted by
                                                // oWUr closes.
                                                oLayer.VWUV("gml:id", atts.GetValue(i));
                                                if (oLayer.mWO4)
                                                {
                                                    oLayer.GWOI = atts.GetValue(i);
                                                }
                                            }
                                            else if (oLayer.mWO4)
                                            {
                                                if ((localName == "value") && !LorlaRel.RTL.__Global.IsStringEmpty(oLayer.oWOf))
                                                {
                                                    oLayer.vWOp = oLayer.oWOf;
                                                }
                                            }
                                            else
                                            {
                                                // Other attributes become values named
                                                // element_attribute; for example, <height unit="m">
                                                // passes height_unit and m to VWUV.
                                                oLayer.VWUV(localName + "_" + attrLocal, atts.GetValue(i));
                                            }
                                        }


                                        oLayer.zWOs = true;
                                    }
                                }
                            }
                            else if (qualifiedName == "gml:Property")
                            {
                                // For gml:Property, the attribute value itself becomes the
                                // property name.
                                oLayer.vWOp = atts.GetValue(i);
                                oLayer.zWOs = true;
                            }
                            else if (qualifiedName == "gml:identifier")
                            {
                                oLayer.vWOp = localName;
                                oLayer.zWOs = true;
                            }
                            i = i + 1;
                        }
                        while (i != last);
                    }
                }
                else if (!oLayer.UWOu)
                {
                    // Without attributes, a non-GML element is captured as a property named after
                    // itself, or after oWOf when a uWUF element set one.
                    if (LorlaRel.RTL.__Global.IsStringEmpty(oLayer.oWOf))
                    {
                        oLayer.vWOp = localName;
                    }
                    else
                    {
                        oLayer.vWOp = oLayer.oWOf;
                    }
                    oLayer.zWOs = true;
                }
                else if (qualifiedName == "gml:name")
                {
                    oLayer.vWOp = "gml:name";
                    oLayer.zWOs = true;
                }
                else
                {
                    // Other GML elements clear vWOp, so EndElement writes nothing for them.
                    oLayer.vWOp = "";
                }

                // GWUa always receives a gml:-prefixed name; an element recognized only through
                // xmlns, such as Point, is passed as gml:Point.
                if (oLayer.UWOu)
                {
                    if (oLayer.pWOC)
                    {
                        oLayer.GWUa(qualifiedName);
                    }
                    else
                    {
                        oLayer.GWUa("gml:" + qualifiedName);
                    }
                }

                // iWOY keeps this element's local name until EndElement sees an oWUr match and
                // clears it.
                if (oLayer.mWO4 && oLayer.oWUr(localName, ref i))
                {
                    oLayer.iWOY = localName;
                }

            }

            // Until a schemaLocation attribute is seen, the attributes of every element are
            // scanned. The first such attribute calls uWUC with the layer path once, and
            // numberReturned is converted with 0 as the default into uWOv.
            if (!oLayer.HWOG)
            {
                last = atts.Length - 1;
                i = 0;
                if (i <= last)
                {
                    last = last + 1;
                    do
                    {
                        if (atts.GetLocalName(i) == "schemaLocation")
                        {
                            oLayer.HWOG = true;
                            oLayer.uWUC(oLayer.Path);
                        }
                        else if (atts.GetLocalName(i) == "numberReturned")
                        {
                            oLayer.uWOv = LorlaRel.RTL.__Global.StrToIntDef(atts.GetValue(i), 0);
                        }
                        i = i + 1;
                    }
                    while (i != last);
                }
            }
            // YWOH holds the qualified name of the latest opened element; Characters uses it to
            // route text from gml:X, gml:Y, gml:Z and gml:radius.
            oLayer.YWOH = qualifiedName;
            oLayer.KWvU(localName);
            // Incremented last, so every check above sees the depth before this element;
            // EndElement decrements it first.
            oLayer.AWOa = oLayer.AWOa + 1;
        }//StartElement(

        /// EndElement receive notification of the end of an element.
        /// <param name="namespaceURI">
        /// The Namespace URI, or the empty string if the element has no Namespace URI or if Namespace processing is not being performed.
        /// </param>
        /// <param name="localName">
        /// The local name (without prefix), or the empty strings if Namespace processing is not being performed.
        /// </param>
        /// <param name="qualifiedName">
        /// The qualified name (with prefix), or the empty string if qualified m_iNames are not available.
        /// </param>
        public override void EndElement( string namespaceURI, string localName, string qualifiedName ) 
        {
            int i;
            i = 0;
            base.EndElement(namespaceURI, localName, qualifiedName);
            // On every 200th closing element, for example the 200th and the 400th, HourglassShake
            // is called when a viewer is attached.
            oLayer.GWOx = oLayer.GWOx + 1;
            if ((((oLayer.GWOx % 200) == 0) && (oLayer.Viewer != null)))
            {

                oLayer.HourglassShake();
            }
            // Decrementing first restores the value the element saw at its start, which the AWOa
            // == DWOD test below relies on.
            oLayer.AWOa = oLayer.AWOa - 1;
            double tmp;
            string name;
            // name gets the gml: prefix the same way GWUa's argument did in StartElement, so the
            // comparisons below match both prefixed GML and GML declared through xmlns.
            if (oLayer.UWOu)
            {
                if (oLayer.pWOC)
                {
                    name = qualifiedName;
                }
                else
                {
                    name = "gml:" + qualifiedName;
                }
            }
            else
            {
                name = qualifiedName;
            }

            // (!FWUO ? VWOd : true) equals FWUO || VWOd. Closing gml:coord appends the point built
            // from gml:X, gml:Y and gml:Z text to JWzi, swapping X and Y when AxisOrderReversed is
            // set.
            if ((oLayer.UWOu && (!oLayer.FWUO ? oLayer.VWOd : true)) && (name == "gml:coord"))
            {
                if (oLayer.AxisOrderReversed)
                {
                    tmp = oLayer.HWzd.X;
                    oLayer.HWzd.X = oLayer.HWzd.Y;
                    oLayer.HWzd.Y = tmp;
                }
                oLayer.JWzi.Add(oLayer.HWzd);
                oLayer.cWO0 = false;
            }
            // Writes the pending property captured since StartElement. It then resets zWOs, kWO7
            // and oWOf so the next element starts empty.
            if (oLayer.zWOs)
            {
                if (!LorlaRel.RTL.__Global.IsStringEmpty(oLayer.vWOp))
                {
                    oLayer.jWUQ( oLayer.vWOp, LorlaRel.RTL.__Global.VarToString(oLayer.kWO7), oLayer.zWOs );
                }
                if ( oLayer.mWO4 && ( oLayer.vWOp == "gml:name" ) )
                {
                    oLayer.fWOB = LorlaRel.RTL.__Global.VarToString( oLayer.kWO7 );
                }
                oLayer.zWOs = false;
                oLayer.kWO7 = LorlaRel.RTL.__Global.Unassigned();
                oLayer.oWOf = "";
            }
            if (name == "gml:Arc" )
            {
                oLayer.rWOX = false;
            }

            if (name == "gml:Polygon")
            {
                oLayer.iWOt = true;
            }

            // Pairs with StartElement: GWOI and iWOY are cleared when the element accepted by oWUr
            // closes.
            if (oLayer.mWO4 && oLayer.oWUr(localName, ref i))
            {
                oLayer.GWOI = "";
                oLayer.iWOY = "";
            }

            if (oLayer.qWU8(qualifiedName))
            {
                oLayer.NWUz = false;
            }
            else
            {
                // Closing a coordinate container clears cWO0, which stops Characters from passing
                // text to JWUg.
                if ((oLayer.UWOu) && ((name == "gml:coordinates") || (name == "gml:pos") || (name == "gml:posList")))
                {
                    oLayer.cWO0 = false;
                }
                else
                {
                    int last;
                    // At the end of a boundary, the points gathered in JWzi go to AWOO only when
                    // dWO9 is set; JWzi and dWO9 are cleared in both cases.
                    if ((oLayer.UWOu) && ((name == "gml:innerBoundaryIs") || (name == "gml:outerBoundaryIs")))
                    {
                        if (oLayer.dWO9)
                        {
                            last = oLayer.JWzi.Count - 1;
                            i = 0;
                            if (i <= last)
                            {
                                last = last + 1;
                                do
                                {
                                    oLayer.AWOO.AddPoint3D(oLayer.JWzi[i]);
                                    i = i + 1;
                                }
                                while (i != last);
                            }
                        }
                        oLayer.dWO9 = false;
                        oLayer.JWzi.Clear();
                    }
                    else if (oLayer.jWUR(localName, name) || (oLayer.UWOu && ((name == "gml:MultiPoint") || ((name == "gml:Point") && !oLayer.BWOl) ||
                        ((name == "gml:LineString") && !oLayer.QWOK) || (name == "gml:Polygon") || ((name == "gml:Surface") && !oLayer.BWOA) ||
                        (name == "gml:MultiLineString") || (name == "gml:MultiPolygon") || (name == "gml:MultiCurve") || (name == "gml:MultiSurface") ||
                        ((name == "gml:LinearRing") && oLayer.QWOV)) && ((!oLayer.FWUO && !oLayer.LWOQ) || (!oLayer.FWUO && !oLayer.BWOA) || oLayer.NWUz)) ||
                        (oLayer.AWOa == oLayer.DWOD))
                    {
                        // wWUD runs when jWUR matches, when one of the listed GML geometry
                        // elements closes under its flag conditions, or when the depth returns to
                        // DWOD.
                        oLayer.wWUD();

                    }
                    else if (name == "gml:MultiSurface")
                    {
                        // A MultiSurface that did not trigger wWUD clears BWOA.
                        oLayer.BWOA = false;
                    }
                    else if ((oLayer.lWU5 != null) && (oLayer.yWUv != null))
                    {
                        // AfterAddingMemberEvent fires once for each yWUv entry equal to
                        // localName, so a name listed twice fires twice; cWOS is passed along.
                        last = oLayer.yWUv.Count - 1;
                        i = 0;
                        if (i <= last)
                        {
                            last = last + 1;
                            do
                            {
                                if (localName == oLayer.yWUv[i])
                                {
                                    oLayer.AfterAddingMemberEvent( this, localName, oLayer.cWOS);
                                }
                                i = i + 1;
                            }
                            while (i != last);
                        }
                    }
                }
            }
            // tWvO runs for every closing element, after all the cases above.
            oLayer.tWvO();
        }//EndElement

        //Characters receive notification of character data.
        //<param name="characters">
        //Data returned.
        //</param>
        public override void Characters( string characters )
        {
            base.Characters(characters);
            // While wWO2 is set, character data is ignored entirely.
            if (oLayer.wWO2) { return; }
            string text, trimmed;
            // text keeps the RemoveWhitesFast result. trimmed is used for the empty test and for
            // numeric parsing, while kWO7 receives text itself.
            text = RemoveWhitesFast( characters );
            trimmed = LorlaRel.RTL.__Global.Trim(text);
            if (!LorlaRel.RTL.__Global.IsStringEmpty(trimmed))
            {
                // Values for gml:X, gml:Y and gml:Z go into HWzd, chosen by the latest opened
                // element name; the closing gml:coord in EndElement then commits the point.
                if (oLayer.dWO9 && (!oLayer.FWUO ? oLayer.VWOd : true))
                {
                    if (oLayer.YWOH == "gml:X")
                    {
                        oLayer.HWzd.X = LorlaRel.RTL.__Global.DotStrToFloat(trimmed);
                    }
                    else if (oLayer.YWOH == "gml:Y")
                    {
                        oLayer.HWzd.Y = LorlaRel.RTL.__Global.DotStrToFloat(trimmed);
                    }
                    else if (oLayer.YWOH == "gml:Z")
                    {
                        oLayer.HWzd.Z = LorlaRel.RTL.__Global.DotStrToFloat(trimmed);
                    }

                }

                // These branches are exclusive. Coordinate text (cWO0 without dWO9) goes to JWUg,
                // radius text goes to DWUo when HWO3 is set, and anything else inside an FWUO
                // section becomes kWO7 for EndElement to write.
                if (oLayer.cWO0 && !oLayer.dWO9)
                {
                    oLayer.JWUg(trimmed);

                }
                else if (oLayer.HWO3 && (oLayer.YWOH == "gml:radius"))
                {
                    oLayer.DWUo(trimmed);
                }
                else if (oLayer.FWUO)
                {
                    oLayer.kWO7 = text;
                }
            }
            else if (oLayer.zWOs && oLayer.FWUO)
            {
                // Whitespace-only text still replaces kWO7 while a property is pending inside an
                // FWUO section.
                oLayer.kWO7 = text;
            }
        }//Characters

        ///<summary>
        ///Receive notification of a non-recoverable error.
        ///</summary>
        ///<param name="spLocator">
        ///locator for file.
        ///</param>
        ///<param name="errorMessage">
        ///Error description.
        ///</param>
        ///<param name="errorCode">
        ///Error code.
        ///</param>
        public override void FatalError(
                                LorlaRel.XML.ISAXLocator_ spLocator,
                                string errorMessage,
                                int errorCode ) 
        {
            // An empty message returns without throwing. Otherwise the exception carries the
            // resource text joined with the message, sPath and the locator's line number.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(errorMessage))
            {
                throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT) + "; " + errorMessage,
                                        sPath, spLocator.LineNumber);
            }
        }

        public T_GmlSaxHandler(DRAROVEL_LayerGML _layer)
        {
            DRAROVEL_Utils.InitializeObject(this);

            oLayer = _layer;
        }

    }

    /// <summary>
    ///   List of type.
    /// </summary>
    internal class T_ShapeTypeCount
    {
        public DRAROVEL_ShapeType ShapeType;
        public Int64 Count;

        public T_ShapeTypeCount()
        {
            DRAROVEL_Utils.InitializeObject(this);

        }
    }

    /// <summary>
    ///   Stats type.
    /// </summary>
    internal class T_ShapeTypeStats
    {
        /// <summary>
        /// Maps each key to a list holding one counter per shape type seen for that key.
        /// </summary>
        private TDictionary<string, TObjectList<T_ShapeTypeCount>> oStats;

        public T_ShapeTypeStats()
        {
            DRAROVEL_Utils.InitializeObject(this);

            oStats = new TDictionary<string, TObjectList<T_ShapeTypeCount>>();
        }

        // Add pair statistics occurrence into dictionary
        public void Add(string _key, DRAROVEL_ShapeType _type )
        {
            LorlaRel.RTL.TObjectList<T_ShapeTypeCount> list;
            T_ShapeTypeCount item;
            // For an existing key, the list is searched linearly for the type: the first hit is
            // incremented, otherwise a new counter starting at 1 is appended. For example,
            // Add("a",P), Add("a",P) and Add("a",L) give P:2 and L:1.
            if (oStats.TryGetValue(_key, out list))
            {
                var found = false;

                if (list!=null)
                {
               
                    foreach (T_ShapeTypeCount element in list)
                    {
                        if (element.ShapeType == _type)
                        {
                            element.Count = element.Count + 1;
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    item = new T_ShapeTypeCount();
                    item.ShapeType = _type;
                    item.Count = 1;
                    list.Add(item);
                }
            }
            else
            {
                // A new key starts its list with a single counter of 1 for the given type.
                list= new LorlaRel.RTL.TObjectList<T_ShapeTypeCount>(true);
                item = new T_ShapeTypeCount();
                item.ShapeType = _type;
                item.Count = 1;
                list.Add(item);
                oStats.Add(_key, list);
            }
        }

        /// <returns>
        /// List of unique keys.
        /// </returns>
        public string[] GetKeys()
        {
            // The array is sized to the key count before CopyTo, so an empty dictionary gives an
            // empty array; the key order follows the dictionary's enumeration.
            var count = oStats.Keys.Count;
            string[] keys = default;
            System.Array.Resize<string>(ref keys, count);
            oStats.Keys.CopyTo(keys, 0);
            return keys;
        }

        public LorlaRel.RTL.TObjectList<T_ShapeTypeCount> Get( string _key )
        {
            TObjectList<T_ShapeTypeCount> list, res;
            // Returns the stored list itself, so changes made through it change the statistics; an
            // unknown key gives null.
            if (oStats.TryGetValue(_key, out list))
            {
                res = list;
            }
            else
            {
                res = null;
            }
            return res;

        }
    }
}
