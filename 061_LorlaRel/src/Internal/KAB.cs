/*
 * Reads LandXML files into a vector layer with typed sublayers and writes vector layers back out
 * as LandXML. Import starts at jNNo, which loads the document, prepares the target layer and walks
 * the top-level sections in a fixed order; each section method creates a sublayer, points
 * mainLayer or secondLayer at it, and its list readers fill currentShape from CoordGeom, point
 * lists, faces and named point references. Named CgPoints are kept in pntRefs so later sections
 * can resolve pntRef attributes, which is why points must be read before monuments, parcels,
 * alignments and plan features. Export starts at zNNR, which streams a temporary file through
 * saxWriter: WriteHeader opens the root, WriteLayer runs one pass per shape type between
 * StartSection and EndSection, WriteShape emits each shape, and the root is closed before the
 * temporary file replaces the target.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.XML;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;

namespace Internal
{
    /// <summary>
    /// Implements LandXML exporter and importer.
    /// </summary>
    internal class KAB : LorlaRel.RTL.DRAROVEL_Object
    {
        /// <summary>
        /// Xml document.
        /// </summary>
        private LorlaRel.XML.IXMLDocument xmlDoc;

        /// <summary>
        /// Result shape.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Shape currentShape;

        /// <summary>
        /// Landxml layer.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerVector landxmlLayer;

        /// <summary>
        /// Main sublayer of the section being read.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerVector mainLayer;

        /// <summary>
        /// Contours or structures layer.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerVector secondLayer;

        /// <summary>
        /// Breaklines layer.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerVector breaklinesLayer;

        /// <summary>
        /// Watersheds layer.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerVector watershedsLayer;

        /// <summary>
        /// Pnt reference dictionary.
        /// </summary>
        private LorlaRel.RTL.TDictionary<string, EAL> pntRefs;

        /// <summary>
        /// Counter.
        /// </summary>
        private int counter;

        /// <summary>
        /// True if layer has name field.
        /// </summary>
        private bool hasNameField;

        /// <summary>
        /// True if layer has LANDXML_NAME field.
        /// </summary>
        private bool hasLandXmlNameField;

        /// <summary>
        /// True if layer has custom fields to export.
        /// </summary>
        private bool hasCustomFields;

        /// <summary>
        /// True if layer params were modified (re-imported).
        /// </summary>
        private bool isReimported;

        /// <summary>
        /// Content to export.
        /// </summary>
        private string contentType;

        /// <summary>
        /// Sax writer (exporter).
        /// </summary>
        private LorlaRel.XML.DRAROVEL_SAXWriter saxWriter;

        /// <summary>
        /// Extract XYZ from string.
        /// </summary>
        /// <param name="_value">
        /// XYZ string
        /// </param>
        /// <returns>
        /// XYZ point
        /// </returns>
        internal LorlaRel.RENNORIX.DRAROVEL_Point3D ParsePoint3D(string _value)
        {
            // The tokenizer splits on both spaces and commas, so '10 20 5' and '10,20,5' parse the
            // same way; it is released in the finally block whatever happens inside.
            var tkn = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            var result = new LorlaRel.RENNORIX.DRAROVEL_Point3D();
            try
            {
                tkn.Execute(_value, new char[] { ' ', ',' });

                // Tokens are read in groups: first Y, then X, then Z when the whole list has more
                // than two tokens. With fewer than two tokens the loop never runs and the freshly
                // created point is returned as it is. For '100 200 5' one pass reads Y=100, X=200,
                // Z=5 and stops at i=3; for '100 200' Z is set to 0. When more tokens follow, a
                // further pass writes into the same point, so the last group read wins.
                var i = 0;
                while (i < tkn.Result.Count - 1)
                {
                    try
                    {
                        // Each coordinate is converted on its own, and a token that does not
                        // convert becomes 0 instead of abandoning the whole point.
                        result.Y = DotStrToFloat(tkn.Result[i]);
                    }
                    catch (Exception) { result.Y = 0; }
                    ++i;
                    try
                    {
                        result.X = DotStrToFloat(tkn.Result[i]);
                    }
                    catch (Exception) { result.X = 0; }
                    ++i;
                    // The test is on the total token count, not on how many tokens remain after X.
                    if (tkn.Result.Count > 2)
                    {
                        try
                        {
                            result.Z = DotStrToFloat(tkn.Result[i]);
                        }
                        catch (Exception) { result.Z = 0; }
                        ++i;
                    }
                    else
                        result.Z = 0;

                    // M is always cleared; no measure value is taken from the text.
                    result.M = 0;
                }
            }
            finally
            {
                object obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            return result;
        }

        /// <summary>
        /// Add line string to the shape.
        /// </summary>
        /// <param name="_value">
        /// Line string
        /// </param>
        /// <param name="_parts">
        /// 2d or 3d
        /// </param>
        /// <param name="_elev">
        /// Elevation if not 3d
        /// </param>
        internal void AddPointList(string _value, int _parts, double _elev)
        {
            // Unlike ParsePoint3D, only spaces separate tokens here and conversion errors are not
            // caught, so they reach the caller after the tokenizer is freed.
            var tkn = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            try
            {
                tkn.Execute(_value, new char[] { ' ' });
                var i = 0;
                // Each pass consumes two tokens for a 2D list or three for a 3D list and appends
                // one point. For _parts=3 and '10 20 5 11 21 6' the shape gets (X=20,Y=10,Z=5)
                // then (X=21,Y=11,Z=6); for _parts=2 and '10 20 11 21' with _elev=7 both points
                // get Z=7. The condition i < Count-1 ends the loop when at most one token is left,
                // so a lone trailing token is ignored.
                while (i < tkn.Result.Count - 1)
                {
                    var point = new LorlaRel.RENNORIX.DRAROVEL_Point3D();
                    point.Y = DotStrToFloat(tkn.Result[i++]);
                    point.X = DotStrToFloat(tkn.Result[i++]);
                    // _elev lets a contour give its elevation to every vertex of a 2D list; the
                    // other callers pass 0.
                    if (_parts > 2)
                        point.Z = DotStrToFloat(tkn.Result[i++]);
                    else
                        point.Z = _elev;
                    point.M = 0;

                    // Every caller in this class opens a part on currentShape before this runs, so
                    // the points land in that part in text order.
                    this.currentShape.AddPoint3D(point);
                }
            }
            finally
            {
                object obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Get PntRef value from the map.
        /// </summary>
        /// <param name="_value">
        /// Value to extract
        /// </param>
        /// <param name="_point">
        /// XYZ if exists
        /// </param>
        /// <returns>
        /// True if found
        /// </returns>
        internal bool FindPntRef(string _value, ref LorlaRel.RENNORIX.DRAROVEL_Point3D _point)
        {
            EAL pnt;
            bool result;

            // Looks up a point name stored by ReadCgPointList. On a miss _point is left exactly as
            // the caller passed it, so callers that start from a new point keep that initial point
            // for an unknown name.
            result = this.pntRefs.TryGetValue(_value, out pnt);
            if (result)
                _point = pnt.pNW1;

            return result;
        }

        /// <summary>
        /// Extract three point indexes of a face.
        /// </summary>
        /// <param name="_value">
        /// Face string
        /// </param>
        /// <param name="_p1">
        /// First index
        /// </param>
        /// <param name="_p2">
        /// Second index
        /// </param>
        /// <param name="_p3">
        /// Third index
        /// </param>
        internal void ParseFace(string _value, ref int _p1, ref int _p2, ref int _p3)
        {
            // Reads the first three space-separated integers as the point ids of one triangle, as
            // written in an F element; '4 7 9' gives 4, 7 and 9, which ReadFaces then looks up in
            // its id map.
            var tkn = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            try
            {
                var i = 0;
                tkn.Execute(_value, new char[] { ' ' });
                _p1 = StrToInt(tkn.Result[i++]);
                _p2 = StrToInt(tkn.Result[i++]);
                _p3 = StrToInt(tkn.Result[i]);
            }
            finally
            {
                object obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Extract CoordGeom elements to the shape.
        /// </summary>
        /// <param name="_node">
        /// CoordGeom node
        /// </param>
        internal void ReadCoordGeom(IXMLNode _node)
        {
            var self = this;

            // A missing CoordGeom, as when an alignment or plan feature has none, returns here and
            // leaves the current part empty.
            if (_node == null)
                return;

            var nl = _node.ChildNodes;
            var cnt = nl.Count;

            // Geometry elements are handled in document order and each appends its points to the
            // same current part, so consecutive Line, Curve, Spiral, IrregularLine and Chain
            // elements join into one polyline; other element names are skipped.
            for (var i = 0; i < cnt; ++i)
            {
                var node = nl[i];

                switch (node.NodeName)
                {
                    case "Curve":
                        self.ReadCurve(node);
                        break;

                    case "Spiral":
                        self.ReadSpiral(node);
                        break;

                    case "Line":
                        self.ReadLine(node);
                        break;

                    case "IrregularLine":
                        self.ReadIrregularLine(node);
                        break;

                    case "Chain":
                        self.ReadChain(node);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Apply Feature property values to shape fields.
        /// </summary>
        /// <param name="_node">
        /// Feature node
        /// </param>
        internal void ReadFeature(IXMLNode _node)
        {
            // ReadElementFeature passes null when an element has no Feature child, so this early
            // return is the usual path for elements without properties.
            if (_node == null)
                return;

            var nl = _node.ChildNodes;
            var cnt = nl.Count;

            // Every child is read as a label/value pair whatever its element name, which matches
            // the Property elements WriteFeature emits with label and value attributes.
            for (var i = 0; i < cnt; ++i)
            {
                var node = nl[i];

                string key, value;

                key = VarToString(GetAttribute(node, "label"));
                value = VarToString(GetAttribute(node, "value"));

                // A label not yet known becomes a new string field on the parent layer, so feature
                // properties extend the schema for all shapes; the field is added even when this
                // element's value is empty.
                int fld = landxmlLayer.FindField(key);
                if (fld == -1)
                    landxmlLayer.AddFieldInternal(key, DRAROVEL_FieldType.String, 1, 0);

                // currentShape is null until the first shape is created, and empty values are not
                // stored, so the field stays unset for that shape.
                if ((currentShape != null) && !IsStringEmpty(value))
                    currentShape.SetField(key, value);
            }
        }

        /// <summary>
        /// Apply Feature values of the element to LANDXML fields.
        /// </summary>
        /// <param name="_parent">
        /// Element node
        /// </param>
        internal void ReadElementFeature(IXMLNode _parent)
        {
            var self = this;

            // Feature is searched among direct children only; ReadFeature handles a null result
            // itself.
            IXMLNode node = _parent.ChildNodes.FindNode("Feature");
            self.ReadFeature(node);
        }

        /// <summary>
        /// Extract Line string to the shape
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        internal void ReadLine(IXMLNode _node)
        {
            var self = this;

            IXMLNode start;
            IXMLNode end;
            IXMLNode refSt;
            IXMLNode refEnd;
            DRAROVEL_Point3D pntStart;
            DRAROVEL_Point3D pntEnd;

            // Both endpoints start as new points, so a pntRef name that pntRefs does not hold
            // leaves them at that initial value.
            pntStart = new DRAROVEL_Point3D();
            pntEnd = new DRAROVEL_Point3D();

            // The attribute lists of Start and End are read without a null check, so both child
            // elements are required. Each endpoint comes from the named reference when a pntRef
            // attribute is present and otherwise from the element text in Y X Z order.
            start = _node.ChildNodes.FindNode("Start");
            end = _node.ChildNodes.FindNode("End");

            refSt = start.AttributeNodes.FindNode("pntRef");
            refEnd = end.AttributeNodes.FindNode("pntRef");

            if (refSt != null)
                self.FindPntRef(VarToString(refSt.NodeValue), ref pntStart);
            else
                pntStart = self.ParsePoint3D(start.Text);

            if (refEnd != null)
                self.FindPntRef(VarToString(refEnd.NodeValue), ref pntEnd);
            else
                pntEnd = self.ParsePoint3D(end.Text);

            // A Line always adds exactly two points; when lines share endpoints the shared point
            // is added again, so a run of n lines yields 2n points in the part.
            this.currentShape.AddPoint3D(pntStart);
            this.currentShape.AddPoint3D(pntEnd);
        }

        /// <summary>
        /// Extract Irregular line to the shape.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        internal void ReadIrregularLine(IXMLNode _node)
        {
            var self = this;

            IXMLNode start, end, refSt, refEnd;
            IXMLNode list;
            int parts;
            DRAROVEL_Point3D pntStart, pntEnd;

            pntStart = new DRAROVEL_Point3D();
            pntEnd = new DRAROVEL_Point3D();

            start = _node.ChildNodes.FindNode("Start");
            end = _node.ChildNodes.FindNode("End");

            // PntList2D is preferred; only when it is absent is PntList3D used, and parts tells
            // AddPointList how many tokens make one point.
            list = _node.ChildNodes.FindNode("PntList2D");
            parts = 2;

            if (list == null)
            {
                list = _node.ChildNodes.FindNode("PntList3D");
                parts = 3;
            }

            refSt = start.AttributeNodes.FindNode("pntRef");
            refEnd = end.AttributeNodes.FindNode("pntRef");

            if (refSt != null)
                self.FindPntRef(VarToString(refSt.NodeValue), ref pntStart);
            else
                pntStart = self.ParsePoint3D(start.Text);

            if (refEnd != null)
                self.FindPntRef(VarToString(refEnd.NodeValue), ref pntEnd);
            else
                pntEnd = self.ParsePoint3D(end.Text);

            // The start point comes first, then the intermediate list with Z = 0 for 2D points,
            // then the end point, preserving the vertex order of the element.
            this.currentShape.AddPoint3D(pntStart);

            if (list != null)
                self.AddPointList(list.Text, parts, 0);

            this.currentShape.AddPoint3D(pntEnd);
        }

        /// <summary>
        /// Extract chain to the shape.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        internal void ReadChain(IXMLNode _node)
        {
            var self = this;
            DRAROVEL_Tokenizer tkn;
            int i;
            DRAROVEL_Point3D point;

            // One point instance is reused for every lookup; each found reference overwrites it
            // before it is appended.
            point = new DRAROVEL_Point3D();

            tkn = new DRAROVEL_Tokenizer();
            try
            {
                // Chain text is a space-separated list of point names; names not in pntRefs are
                // skipped, so 'A B X C' with X unknown appends three points.
                tkn.Execute(_node.Text, new char[] { ' ' });

                for (i = 0; i < tkn.Result.Count; ++i)
                {
                    if (self.FindPntRef(tkn.Result[i], ref point))
                        this.currentShape.AddPoint3D(point);
                }
            }
            finally
            {
                object obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Extract curve to the shape.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        internal void ReadCurve(IXMLNode _node)
        {
            var self = this;

            IXMLNode start, center, end;
            IXMLNode refSt, refCn, refEnd;
            DRAROVEL_Point3D pntStart, pntCenter, pntEnd;
            bool is_cw;
            double r, alphaStart, alphaEnd;

            // A Curve is approximated: its start point, then the arc stroked by StrokeArc around
            // the center, then its end point, all appended to the current part.
            pntStart = new DRAROVEL_Point3D();
            pntCenter = new DRAROVEL_Point3D();
            pntEnd = new DRAROVEL_Point3D();

            // try to emulate arc
            start = _node.ChildNodes.FindNode("Start");
            center = _node.ChildNodes.FindNode("Center");
            end = _node.ChildNodes.FindNode("End");

            // Start, Center and End are each resolved like the endpoints of ReadLine: through
            // pntRefs when a pntRef attribute exists, otherwise from inline coordinates.
            refSt = start.AttributeNodes.FindNode("pntRef");
            refCn = center.AttributeNodes.FindNode("pntRef");
            refEnd = end.AttributeNodes.FindNode("pntRef");

            if (refSt != null)
                self.FindPntRef(VarToString(refSt.NodeValue), ref pntStart);
            else
                pntStart = self.ParsePoint3D(start.Text);

            if (refCn != null)
                self.FindPntRef(VarToString(refCn.NodeValue), ref pntCenter);
            else
                pntCenter = self.ParsePoint3D(center.Text);

            if (refEnd != null)
                self.FindPntRef(VarToString(refEnd.NodeValue), ref pntEnd);
            else
                pntEnd = self.ParsePoint3D(end.Text);

            // Direction comes from the rot attribute lower-cased and compared with 'cw'; any other
            // value, or no attribute, takes the counterclockwise branch.
            is_cw = LowerCase(VarToString(_node["rot"])) == "cw";

            // The radius is the planar distance from center to start; the end point is not used
            // for it. With center (0,0) and start (3,4) the radius is 5.
            r = Sqrt((pntCenter.X - pntStart.X) * (pntCenter.X - pntStart.X) +
                       (pntCenter.Y - pntStart.Y) * (pntCenter.Y - pntStart.Y));

            // The explicit start point is added before the stroked arc and the explicit end point
            // after it.
            this.currentShape.AddPoint3D(pntStart);

            if (!is_cw)
            {
                // Angles are converted from radians to degrees and negated. Example: center (0,0),
                // start (10,0), end (0,10) gives alphaStart = 0 and alphaEnd = -90; in this branch
                // only alphaStart is shifted into 0..360, so StrokeArc receives 0 and -pi/2 with r
                // = 10.
                alphaStart = -1 * (Math.Atan2(pntStart.Y - pntCenter.Y, pntStart.X - pntCenter.X) * 180) / 3.141592653589793;
                alphaEnd = -1 * (Math.Atan2(pntEnd.Y - pntCenter.Y, pntEnd.X - pntCenter.X) * 180) / 3.141592653589793;

                if (alphaStart < 0)
                    alphaStart += 360;

                // Degrees are converted back to radians with DegToRad; both radii are r so the
                // stroked arc is circular.
                this.currentShape.StrokeArc(pntCenter, r, r, DegToRad(alphaStart), DegToRad(alphaEnd), 0);
            }
            else
            {
                // The clockwise branch computes the same angles but only alphaEnd is shifted by
                // 360 when negative: start (10,0), end (0,10) around (0,0) gives 0 and 270
                // degrees, passed as 0 and 3pi/2.
                alphaStart = -1 * (Math.Atan2(pntStart.Y - pntCenter.Y, pntStart.X - pntCenter.X) * 180) / 3.141592653589793;
                alphaEnd = -1 * (Math.Atan2(pntEnd.Y - pntCenter.Y, pntEnd.X - pntCenter.X) * 180) / 3.141592653589793;

                if (alphaEnd < 0)
                    alphaEnd += 360;

                this.currentShape.StrokeArc(pntCenter, r, r, DegToRad(alphaStart), DegToRad(alphaEnd), 0);
            }

            this.currentShape.AddPoint3D(pntEnd);
        }

        /// <summary>
        /// Extract spiral to the shape.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        internal void ReadSpiral(IXMLNode _node)
        {
            var self = this;

            IXMLNode start, pi, end;
            IXMLNode refSt, refPI, refEnd;
            DRAROVEL_Point3D pntStart, pntPI, pntEnd;
            DRAROVEL_Point3D[] cp3d;
            double x;

            // A Spiral is approximated by a quadratic Bezier curve through Start, PI and End,
            // sampled at fixed steps and appended to the current part.
            pntStart = new DRAROVEL_Point3D();
            pntPI = new DRAROVEL_Point3D();
            pntEnd = new DRAROVEL_Point3D();
            cp3d = null;

            // try to emulate arc
            start = _node.ChildNodes.FindNode("Start");
            pi = _node.ChildNodes.FindNode("PI");
            end = _node.ChildNodes.FindNode("End");

            // Start, PI and End are resolved like the curve points; PI supplies the middle control
            // point.
            refSt = start.AttributeNodes.FindNode("pntRef");
            refPI = pi.AttributeNodes.FindNode("pntRef");
            refEnd = end.AttributeNodes.FindNode("pntRef");

            if (refSt != null)
                self.FindPntRef(VarToString(refSt.NodeValue), ref pntStart);
            else
                pntStart = self.ParsePoint3D(start.Text);

            if (refPI != null)
                self.FindPntRef(VarToString(refPI.NodeValue), ref pntPI);
            else
                pntPI = self.ParsePoint3D(pi.Text);

            if (refEnd != null)
                self.FindPntRef(VarToString(refEnd.NodeValue), ref pntEnd);
            else
                pntEnd = self.ParsePoint3D(end.Text);

            // The three resolved points become the control points passed to BezierPoint, in start,
            // PI, end order.
            System.Array.Resize<DRAROVEL_Point3D>(ref cp3d, 3);
            cp3d[0] = pntStart;
            cp3d[1] = pntPI;
            cp3d[2] = pntEnd;

            // A point with X or Y equal to 0 is not added; a failed pntRef lookup leaves the new
            // point at its initial value, which this test then skips.
            if ((pntStart.X != 0) && (pntStart.Y != 0))
                this.currentShape.AddPoint3D(pntStart);

            // parabolic curve: from 0 to 1;
            x = 0.1;
            // Samples start at t = 0.1 and step by 0.1; the floating sum reaches
            // 0.9999999999999999 on the tenth step, which still passes x <= 1, so ten points are
            // added and t = 0 is never sampled because the start point is handled above. No
            // samples are taken when PI has a zero X or Y.
            if ((cp3d[1].X != 0) && (cp3d[1].Y != 0))
            {
                while (x <= 1)
                {
                    this.currentShape.AddPoint3D(self.BezierPoint(x, cp3d));
                    x += 0.1;
                }
            }

            // The end point follows the samples under the same nonzero test as the start point.
            if ((pntEnd.X != 0) && (pntEnd.Y != 0))
                this.currentShape.AddPoint3D(pntEnd);
        }

        /// <summary>
        /// Prepare generator - initialize all connections.
        /// </summary>
        /// <param name="_layer">
        /// LANDXML layer
        /// </param>
        internal void PrepareLayer(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer)
        {
            // Must run before any section reader, because every reader uses landxmlLayer and adds
            // its sublayers to SubLayers.
            this.landxmlLayer = _layer;

            // LANDXML_NAME and LANDXML_TYPE receive each imported element's name and element name;
            // the shape readers set both on the shapes they create.
            this.landxmlLayer.AddFieldInternal("LANDXML_NAME", DRAROVEL_FieldType.String, 1, 0);
            this.landxmlLayer.AddFieldInternal("LANDXML_TYPE", DRAROVEL_FieldType.String, 1, 0);

            // A sublayer list is created only when the layer has none, so an existing list is kept
            // and new sublayers are appended to it.
            if (this.landxmlLayer.SubLayers == null)
                this.landxmlLayer.SubLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract>(false);
            // When the layer's params already count as modified, the section readers keep them and
            // skip their default colors, patterns and label fields.
            this.isReimported = this.landxmlLayer.Params.IsModified(); // true if it was re-imported
        }

        /// <summary>
        /// Find and extract element value represented by attribute.
        /// </summary>
        /// <param name="_parent">
        /// XML node parent
        /// </param>
        /// <param name="_field">
        /// Attribute name
        /// </param>
        /// <returns>
        /// Read value
        /// </returns>
        internal object GetAttribute(IXMLNode _parent, string _field)
        {
            IXMLNode attr;
            // The result starts as Unassigned, so a null parent or an absent attribute returns
            // Unassigned; callers convert it with VarToString or pass it straight to SetField.
            object result = Unassigned();

            if (_parent == null)
                return result;

            attr = _parent.AttributeNodes.FindNode(_field);
            if (attr != null)
                result = attr.Text;

            return result;
        }

        /// <summary>
        /// Get the CoordinateSystem of the file.
        /// </summary>
        protected internal void ReadCoordinateSystem(IXMLNode _node)
        {
            IXMLNode node;

            // Only a direct child of the root named CoordinateSystem is read; its ogcWktCode
            // attribute, the one WriteHeader writes, sets the layer's coordinate system. Without
            // the element the layer's system stays as it was.
            node = _node.ChildNodes.FindNode("CoordinateSystem");
            if (node == null)
                return;

            landxmlLayer.SetCSByWKT(VarToString(node["ogcWktCode"]));
        }

        /// <summary>
        /// Extract information about the Location and the volumes of the Surface object.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadSurfaces(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int i;

            // Four sublayers are created here whether or not the file has a Surfaces element:
            // Surfaces and Watersheds for areas, Contours and Breaklines for lines. Each copies
            // the parent params and IgnoreShapeParams, points back to the parent and is appended
            // to SubLayers before any shape is read.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "Surfaces";
            lr.Caption = "Surfaces";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Polygon;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            // mainLayer now refers to the Surfaces sublayer, where ReadSurface places TIN shapes;
            // later sections replace it with their own sublayer.
            this.mainLayer = lr;
            // Default styling is applied only on a first import, as recorded by PrepareLayer in
            // isReimported.
            if (!isReimported)
            {
                mainLayer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                mainLayer.Params.Area.OutlineColor = DRAROVEL_Color.Green;
                mainLayer.Params.Labels.Field = "LANDXML_NAME";
            }

            // Contours
            lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            lr.Name = "Contours";
            lr.Caption = "Contours";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Arc;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            // secondLayer refers to the Contours sublayer while surfaces are read;
            // ReadPipeNetworks later points the same field at Structures.
            this.secondLayer = lr;
            if (!isReimported)
            {
                secondLayer.Params.Line.Color = DRAROVEL_Color.FromBGR(0x33405C);
                // Contour labels show LANDXML_NAME, which ReadContour fills with the elevation,
                // drawn along the line at its middle.
                secondLayer.Params.Labels.Field = "LANDXML_NAME";
                secondLayer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                LorlaRel.RENNORIX.DRAROVEL_LabelPosition position;
                position = DRAROVEL_LabelPosition.MiddleCenter;
                secondLayer.Params.Labels.Position = position;
            }

            lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            lr.Name = "Breaklines";
            lr.Caption = "Breaklines";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Arc;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            // breaklinesLayer and watershedsLayer are used only by ReadBreakline and
            // ReadWatershed.
            this.breaklinesLayer = lr;
            if (!isReimported)
                breaklinesLayer.Params.Labels.Field = "LANDXML_NAME";

            // watersheds
            lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            lr.Name = "Watersheds";
            lr.Caption = "Watersheds";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Polygon;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            this.watershedsLayer = lr;
            if (!isReimported)
            {
                watershedsLayer.Params.Labels.Field = "LANDXML_NAME";
                watershedsLayer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                watershedsLayer.Params.Area.OutlineColor = DRAROVEL_Color.Blue;
            }

            // Only direct children of the root named Surfaces are walked; each may hold several
            // Surface elements.
            nl = _node.ChildNodes;
            var cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "Surfaces")
                    self.ReadSurfaceList(node);
            }
        }

        /// <summary>
        /// Extract information about the Location and the volumes of the Surfaces object.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadSurfaceList(IXMLNode _node)
        {
            var self = this;
            IXMLNodeList nl;
            IXMLNode node;
            int i;

            // Children other than Surface are ignored.
            nl = _node.ChildNodes;
            var cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "Surface")
                    self.ReadSurface(node);
            }
        }

        /// <summary>
        /// Build TIN surface.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadSurface(IXMLNode _node)
        {
            var self = this;

            IXMLNode def, pnts;
            IXMLNode node;
            // A Surface yields up to four kinds of shapes: one MultiPatch from its Definition, one
            // line per Contour and Breakline in SourceData and one polygon per Watershed; each
            // reader replaces currentShape with its own new shape.
            IXMLNode definition = _node.ChildNodes.FindNode("Definition");
            IXMLNode sd;
            int i, j;

            if (definition != null)
            {
                // The TIN shape is created through the parent layer, filled inside try, and in
                // finally assigned to the Surfaces sublayer and unlocked, so those two steps
                // happen even when reading faces fails.
                currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
                currentShape.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    // Pnts is looked up once and handed to every Faces child, so all face lists of
                    // one definition index into the same point set.
                    pnts = definition.ChildNodes.FindNode("Pnts");
                    j = definition.ChildNodes.Count - 1;
                    for (i = 0; i <= j; ++i)
                    {
                        node = definition.ChildNodes[i];
                        if (node.NodeName == "Faces")
                        {
                            // list of triangles
                            self.ReadFaces(node, pnts);
                        }
                    }

                    // Feature properties come from the Surface element itself, not from
                    // Definition, and are applied after the geometry is complete.
                    self.ReadElementFeature(_node);

                    currentShape.SetField("LANDXML_NAME", self.GetAttribute(_node, "name"));
                    currentShape.SetField("LANDXML_TYPE", _node.NodeName);
                }
                finally
                {
                    currentShape.Layer = mainLayer;
                    currentShape.Unlock();
                }
            }

            // source data

            sd = _node.ChildNodes.FindNode("SourceData");
            // Contours and Breaklines under SourceData become separate shapes on their own
            // sublayers; they add nothing to the TIN.
            if (sd != null)
            {
                def = sd.ChildNodes.FindNode("Contours");
                if (def != null)
                {
                    j = def.ChildNodes.Count - 1;
                    for (i = 0; i <= j; ++i)
                    {
                        node = def.ChildNodes[i];
                        if (node.NodeName == "Contour")
                        {
                            self.ReadContour(node);
                        }
                    }
                }

                def = sd.ChildNodes.FindNode("Breaklines");
                if (def != null)
                {
                    j = def.ChildNodes.Count - 1;
                    for (i = 0; i <= j; ++i)
                    {
                        node = def.ChildNodes[i];
                        if (node.NodeName == "Breakline")
                        {
                            self.ReadBreakline(node);
                        }
                    }
                }
            }

            // Watersheds is read directly under Surface, not under SourceData.
            def = _node.ChildNodes.FindNode("Watersheds");
            if (def != null)
            {
                j = def.ChildNodes.Count - 1;
                for (i = 0; i <= j; ++i)
                {
                    node = def.ChildNodes[i];
                    if (node.NodeName == "Watershed")
                    {
                        self.ReadWatershed(node);
                    }
                }
            }
        }

        /// <summary>
        /// Extract points from Faces.
        /// </summary>
        /// <param name="_f">
        /// Faces node
        /// </param>
        /// <param name="_p">
        /// Point3D list node
        /// </param>
        protected internal void ReadFaces(IXMLNode _f, IXMLNode _p)
        {
            var self = this;
            IXMLNodeList nlF;
            IXMLNode node;
            int cntP, cntF;
            int i;
            int p1 = 0, p2 = 0, p3 = 0;

            // Without a Faces node nothing is added to the shape.
            if (_f == null)
                return;

            nlF = _f.ChildNodes;
            cntF = nlF.Count;

            // A local map from point id to point is built from all Pnts children before any face
            // is read, so faces may reference ids in any order; the map owns its records and frees
            // them in finally.
            var pnts = new LorlaRel.RTL.TDictionary<int, EAL>();
            try
            {
                EAL rec;

                cntP = _p.ChildNodes.Count;
                for (i = 0; i < cntP; ++i)
                {
                    rec = new EAL();
                    rec.pNW1 = self.ParsePoint3D(_p.ChildNodes[i].Text);
                    pnts.Add(VarToInt32(_p.ChildNodes[i]["id"]), rec);
                }

                for (i = 0; i < cntF; ++i)
                {
                    node = nlF[i];

                    // Only F children are faces, since new string('F', 1) is just F. A face that
                    // carries an i attribute is skipped whatever the attribute's value.
                    if (node.NodeName == new string('F', 1))
                    {
                        if (node.HasAttribute(new string('i', 1)))
                            continue;

                        // Each face becomes its own part of the MultiPatch with up to three
                        // vertices; an id not in the map drops that vertex, so a face with one
                        // unknown id gives a two-point part.
                        this.currentShape.AddPart();

                        self.ParseFace(node.Text, ref p1, ref p2, ref p3);

                        if (pnts.TryGetValue(p1, out rec))
                            this.currentShape.AddPoint3D(rec.pNW1);
                        if (pnts.TryGetValue(p2, out rec))
                            this.currentShape.AddPoint3D(rec.pNW1);
                        if (pnts.TryGetValue(p3, out rec))
                            this.currentShape.AddPoint3D(rec.pNW1);
                    }
                }
            }
            finally
            {
                if (pnts != null)
                    foreach (var item in pnts)
                        LorlaRel.RTL.__Global.FreeObjectNotNil(item.Value);
                pnts.Clear();
                object obj = pnts;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Build contour from Contour.
        /// </summary>
        /// <param name="_node">
        /// Contour node
        /// </param>
        protected internal void ReadContour(IXMLNode _node)
        {
            var self = this;

            IXMLNode n2d;
            IXMLNode n = _node;

            // Each Contour becomes an Arc shape with one part, placed on the Contours sublayer
            // held in secondLayer.
            currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
            currentShape.Lock(DRAROVEL_Lock.Projection);
            try
            {
                this.currentShape.AddPart();
                n2d = n.ChildNodes.FindNode("PntList2D");

                // The elev attribute is converted once and used both as Z for every 2D vertex and
                // as the LANDXML_NAME value; elev='125.5' gives every vertex Z = 125.5 and that
                // number as the label.
                var elevVal = DotStrToFloat(VarToString(self.GetAttribute(n, "elev")));
                if (n2d != null)
                    self.AddPointList(n2d.Text, 2, elevVal);

                self.ReadElementFeature(_node);

                currentShape.SetField("LANDXML_NAME", elevVal);
                currentShape.SetField("LANDXML_TYPE", n.NodeName);
            }
            finally
            {
                currentShape.Layer = this.secondLayer;
                currentShape.Unlock();
            }
        }

        /// <summary>
        /// Build breakline from Breakline.
        /// </summary>
        /// <param name="_node">
        /// Breakline node
        /// </param>
        protected internal void ReadBreakline(IXMLNode _node)
        {
            var self = this;

            IXMLNode n3d;
            IXMLNode n = _node;

            // Breaklines are read only from PntList3D, so each vertex keeps the Z from the file; a
            // breakline with only a 2D list gets an empty part.
            currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
            currentShape.Lock(DRAROVEL_Lock.Projection);
            try
            {
                this.currentShape.AddPart();
                n3d = n.ChildNodes.FindNode("PntList3D");

                if (n3d != null)
                    self.AddPointList(n3d.Text, 3, 0);

                self.ReadElementFeature(_node);

                currentShape.SetField("LANDXML_NAME", self.GetAttribute(n, "name"));
                currentShape.SetField("LANDXML_TYPE", n.NodeName);
            }
            finally
            {
                currentShape.Layer = this.breaklinesLayer;
                currentShape.Unlock();
            }
        }

        /// <summary>
        /// Build watershed from Watershed.
        /// </summary>
        /// <param name="_node">
        /// Watershed node
        /// </param>
        protected internal void ReadWatershed(IXMLNode _node)
        {
            var self = this;

            IXMLNode n2d;
            IXMLNode n = _node;

            // Watersheds are polygons whose 2D vertices all get Z = 0; each goes to the Watersheds
            // sublayer.
            currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
            currentShape.Lock(DRAROVEL_Lock.Projection);
            try
            {
                this.currentShape.AddPart();
                n2d = n.ChildNodes.FindNode("PntList2D");

                if (n2d != null)
                    self.AddPointList(n2d.Text, 2, 0);

                self.ReadElementFeature(_node);

                currentShape.SetField("LANDXML_NAME", self.GetAttribute(n, "name"));
                currentShape.SetField("LANDXML_TYPE", n.NodeName);
            }
            finally
            {
                currentShape.Layer = this.watershedsLayer;
                currentShape.Unlock();
            }
        }

        /// <summary>
        /// Extract information about the survey’s observed points.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadCgPoints(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int i;

            // The CgPoints sublayer holds point shapes with marker size 40; it becomes mainLayer
            // so ReadCgPointList places its points there.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "CgPoints";
            lr.Caption = "CgPoints";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Point;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            lr.Params.Marker.Size = 40;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
                mainLayer.Params.Labels.Field = "LANDXML_NAME";

            // Only root children named CgPoints are read here; nested groups are handled by
            // ReadCgPointList calling itself.
            nl = _node.ChildNodes;
            var cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "CgPoints")
                    self.ReadCgPointList(node);
            }
        }

        /// <summary>
        /// Extract information about the survey's monuments.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadMonuments(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int i;

            // Monuments get their own point sublayer, styled like CgPoints, which becomes
            // mainLayer for ReadMonumentList.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "Monuments";
            lr.Caption = "Monuments";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Point;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            lr.Params.Marker.Size = 40;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
                mainLayer.Params.Labels.Field = "LANDXML_NAME";

            nl = _node.ChildNodes;
            var cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "Monuments")
                    self.ReadMonumentList(node);
            }
        }

        /// <summary>
        /// Build survey's observed points.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadCgPointList(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            DRAROVEL_Point3D pnt;
            object name;
            string key;
            EAL rec;
            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                // A CgPoint with a pntRef attribute only names another point, so it is skipped and
                // creates neither a shape nor a map entry.
                if (node.NodeName == "CgPoint")
                {
                    // add only free points
                    if (node.HasAttribute("pntRef"))
                        continue;

                    // Each free CgPoint becomes its own Point shape; ReadCgPoint both parses the
                    // text and appends it, returning the point for the name map below.
                    this.currentShape =
                        this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ)
                            as LorlaRel.RENNORIX.DRAROVEL_Shape;
                    this.currentShape.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        this.currentShape.AddPart();
                        pnt = self.ReadCgPoint(node);
                        name = self.GetAttribute(node, "name");

                        currentShape.SetField("LANDXML_NAME", name);
                        currentShape.SetField("LANDXML_TYPE", node.NodeName);
                    }
                    finally
                    {
                        this.currentShape.Layer = this.mainLayer;
                        this.currentShape.Unlock();
                    }

                    // After the shape is finished its point is stored under the point's name, so
                    // Line, Curve, Spiral, Chain and Monument elements read later can resolve
                    // pntRef by name. A point with an empty name can never be referenced, so its
                    // record is freed at once. For name='P12' with text '500 300 10', the entry
                    // holds X=300, Y=500, Z=10.
                    rec = new EAL();
                    rec.pNW1 = pnt;
                    key = VarToString(name);
                    if (!IsStringEmpty(key))
                        this.pntRefs.Add(key, rec);
                    else
                    {
                        object obj = rec;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                }
                else if (node.NodeName == "CgPoints")
                    self.ReadCgPointList(node);
            }

            // The Feature of this CgPoints element goes to currentShape, the last point created;
            // this matches WriteShape, which wraps each point with its own Feature in a separate
            // CgPoints element when custom fields exist.
            self.ReadElementFeature(_node);
        }

        /// <summary>
        /// Build monuments.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadMonumentList(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            int cnt, i;
            IXMLNode node, refNode;
            DRAROVEL_Point3D pnt;

            // One point variable serves all monuments; a found pntRef overwrites it before it is
            // added.
            pnt = new DRAROVEL_Point3D();
            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];

                if (node.NodeName == "Monument")
                {
                    this.currentShape =
                        this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ)
                            as LorlaRel.RENNORIX.DRAROVEL_Shape;
                    this.currentShape.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        this.currentShape.AddPart();
                        // Monument coordinates come only from pntRef, so they depend on pntRefs
                        // having been filled by ReadCgPoints earlier in jNNo.
                        refNode = node.AttributeNodes.FindNode("pntRef");
                        if (refNode != null)
                            self.FindPntRef(VarToString(refNode.NodeValue), ref pnt);

                        this.currentShape.AddPoint3D(pnt);
                        // Here the name is converted to a string before it is stored, where the
                        // other readers pass the raw attribute value.
                        currentShape.SetField("LANDXML_NAME", VarToString(self.GetAttribute(node, "name")));
                        currentShape.SetField("LANDXML_TYPE", node.NodeName);
                    }
                    finally
                    {
                        this.currentShape.Layer = this.mainLayer;
                        this.currentShape.Unlock();
                    }
                }
            }
        }

        /// <summary>
        /// Extract xyz from node text and add it to the shape.
        /// </summary>
        /// <param name="_n">
        /// XML node
        /// </param>
        /// <returns>
        /// XYZ
        /// </returns>
        protected internal DRAROVEL_Point3D ReadCgPoint(IXMLNode _n)
        {
            var self = this;
            // Parsing goes through ParsePoint3D, so spaces or commas may separate the values and
            // the text order is Y X Z; the point is also appended to currentShape, which the
            // caller has just created.
            var result = self.ParsePoint3D(_n.Text);
            this.currentShape.AddPoint3D(result);
            return result;
        }

        /// <summary>
        /// Extract Parcel elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadParcels(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            // The Parcels sublayer receives both polygon and volumetric parcels; default styling
            // is a clear fill with a green outline.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "Parcels";
            lr.Caption = "Parcels";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Polygon;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
            {
                mainLayer.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                mainLayer.Params.Area.OutlineColor = DRAROVEL_Color.Green;
                mainLayer.Params.Labels.Field = "LANDXML_NAME";
            }

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "Parcels")
                    self.ReadParcelList(node);
            }
        }

        /// <summary>
        /// Extract Parcel elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadParcelList(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;
            string format;

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                // Every child is treated as a parcel regardless of its element name.
                format = VarToString(self.GetAttribute(node, "parcelFormat"));

                // The parcelFormat value is compared with the exact string WriteShape writes for
                // MultiPatch parcels, so exported volume parcels return as MultiPatch shapes; any
                // other value, or none, gives a polygon.
                if (format == "Volumertric")
                    currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
                else
                    currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
                currentShape.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    // ReadParcel opens the parts itself, so this loop does not call AddPart.
                    self.ReadParcel(node);

                    currentShape.SetField("LANDXML_NAME", self.GetAttribute(node, "name"));
                    currentShape.SetField("LANDXML_TYPE", node.NodeName);
                }
                finally
                {
                    currentShape.Layer = this.mainLayer;
                    currentShape.Unlock();
                }
            }
        }

        /// <summary>
        /// Extract Parcel XYZ elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadParcel(IXMLNode _node)
        {
            var self = this;

            IXMLNode node;

            // A parcel with a direct CoordGeom is read as one part; otherwise each CoordGeom
            // inside each VolumeGeom becomes a separate part, the layout WriteShape uses for
            // volumetric parcels with one CoordGeom per patch part.
            node = _node.ChildNodes.FindNode("CoordGeom");

            if (node != null)
            {
                currentShape.AddPart();
                self.ReadCoordGeom(node);
                self.ReadElementFeature(_node);
            }
            else
            {
                IXMLNode vol;
                int i, j;

                //get coordinates from VolumeGeom
                int cnt1 = _node.ChildNodes.Count - 1;
                for (i = 0; i <= cnt1; ++i)
                {
                    vol = _node.ChildNodes[i];
                    if (vol.NodeName == "VolumeGeom")
                    {
                        int cnt2 = vol.ChildNodes.Count - 1;
                        for (j = 0; j <= cnt2; ++j)
                        {
                            node = vol.ChildNodes[j];
                            if (node.NodeName == "CoordGeom")
                            {
                                currentShape.AddPart();
                                self.ReadCoordGeom(node);
                            }
                        }
                    }
                }

                // Feature properties are applied once for the whole parcel, after all its parts
                // are read.
                self.ReadElementFeature(_node);
            }
        }

        /// <summary>
        /// Extract information about the roadway alignments in the data set.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadAlignments(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            // Alignments and plan features both use Arc sublayers; on export they are told apart
            // only by contentType.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "Alignments";
            lr.Caption = "Alignments";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Arc;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
            {
                mainLayer.Params.Line.Color = DRAROVEL_Color.Red;
                mainLayer.Params.Labels.Field = "LANDXML_NAME";
            }

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "Alignments")
                    self.ReadAlignmentList(node);
            }
        }

        /// <summary>
        /// Extract Alignment elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadAlignmentList(IXMLNode _node)
        {
            var self = this;
            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                // Every child becomes one Arc shape with a single part, so all geometry of an
                // alignment joins into one polyline.
                currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
                currentShape.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    currentShape.AddPart();
                    self.ReadAlignment(node);

                    currentShape.SetField("LANDXML_NAME", self.GetAttribute(node, "name"));
                    currentShape.SetField("LANDXML_TYPE", node.NodeName);
                }
                finally
                {
                    currentShape.Layer = this.mainLayer;
                    currentShape.Unlock();
                }
            }
        }

        /// <summary>
        /// Extract Alignment XYZ elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadAlignment(IXMLNode _node)
        {
            var self = this;

            IXMLNode node;

            // Only the first CoordGeom child is read; if there is none the part stays empty
            // because ReadCoordGeom returns on null.
            node = _node.ChildNodes.FindNode("CoordGeom");
            self.ReadCoordGeom(node);
            self.ReadElementFeature(_node);
        }

        /// <summary>
        /// Extract information about the plan features in the data set.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadPlanFeatures(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            // Plan features get their own Arc sublayer with blue lines by default, and it becomes
            // mainLayer for ReadPlanFeatureList.
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "PlanFeatures";
            lr.Caption = "PlanFeatures";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Arc;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
            {
                mainLayer.Params.Line.Color = DRAROVEL_Color.Blue;
                mainLayer.Params.Labels.Field = "LANDXML_NAME";
            }

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "PlanFeatures")
                    self.ReadPlanFeatureList(node);
            }
        }

        /// <summary>
        /// Extract PlanFeature elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadPlanFeatureList(IXMLNode _node)
        {
            var self = this;
            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                // As with alignments, each child becomes one Arc shape with one part and its
                // LANDXML fields set from its name and element name.
                currentShape = this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ) as LorlaRel.RENNORIX.DRAROVEL_Shape;
                currentShape.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    currentShape.AddPart();
                    self.ReadPlanFeature(node);

                    currentShape.SetField("LANDXML_NAME", self.GetAttribute(node, "name"));
                    currentShape.SetField("LANDXML_TYPE", node.NodeName);
                }
                finally
                {
                    currentShape.Layer = this.mainLayer;
                    currentShape.Unlock();
                }
            }
        }

        /// <summary>
        /// Extract PlanFeature XYZ elements from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadPlanFeature(IXMLNode _node)
        {
            var self = this;

            IXMLNode node;

            // Only the first CoordGeom child is read, and Feature properties follow the geometry.
            node = _node.ChildNodes.FindNode("CoordGeom");
            self.ReadCoordGeom(node);
            self.ReadElementFeature(_node);
        }

        /// <summary>
        /// Extract information about the pipe networks in the data set.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadPipeNetworks(IXMLNode _node)
        {
            var self = this;

            IXMLNodeList nl;
            IXMLNode node;
            int cnt;
            int i;

            // sewer_network
            var lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            LorlaRel.RENNORIX.DRAROVEL_ShapeType supC;
            LorlaRel.RENNORIX.DRAROVEL_DimensionType supD;
            lr.Name = "PipeNetworks";
            lr.Caption = "PipeNetworks";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Arc;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            this.landxmlLayer.SubLayers.Add(lr);
            this.mainLayer = lr;
            if (!isReimported)
            {
                mainLayer.Params.Line.Color = DRAROVEL_Color.Blue;
                mainLayer.Params.Labels.Field = "LANDXML_NAME";
            }

            // struct
            lr = new LorlaRel.RENNORIX.DRAROVEL_LayerSublayerVector() as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
            lr.Name = "Structures";
            lr.Caption = "Structures";
            lr.Viewer = this.landxmlLayer.Viewer;
            supC = DRAROVEL_ShapeType.Point;
            lr.SupportedShapes = supC;
            supD = DRAROVEL_DimensionType.XYZ;
            lr.SupportedDimensions = supD;
            lr.ParentLayer = this.landxmlLayer;
            lr.Params.Assign(this.landxmlLayer.Params);
            lr.IgnoreShapeParams = this.landxmlLayer.IgnoreShapeParams;
            lr.Params.Marker.Size = 40;
            lr.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            this.landxmlLayer.SubLayers.Add(lr);
            this.secondLayer = lr;
            if (!isReimported)
                secondLayer.Params.Labels.Field = "LANDXML_NAME";

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                if (node.NodeName == "PipeNetworks")
                    self.ReadPipeNetworkList(node);
            }
        }

        /// <summary>
        /// Extract PipeNetwork elements (structures and pipes) from XML node.
        /// </summary>
        /// <param name="_node">
        /// XML node
        /// </param>
        protected internal void ReadPipeNetworkList(IXMLNode _node)
        {
            var self = this;
            IXMLNodeList nl;
            IXMLNode node, n1, n2, n3, n4;
            int cnt;
            int i;
            double elev;

            EAL rec;
            LorlaRel.RTL.TDictionary<string, EAL> pipes;

            nl = _node.ChildNodes;
            cnt = nl.Count;
            for (i = 0; i < cnt; ++i)
            {
                node = nl[i];
                // A network without Structs is skipped entirely, Pipes included, because pipe ends
                // are resolved only among this network's structures.
                n1 = node.ChildNodes.FindNode("Structs");

                if (n1 == null) continue;

                // The name map is local to one network, created per network and freed in finally,
                // so pipe references never resolve against another network; the continue
                // statements below still run that finally block.
                pipes = new LorlaRel.RTL.TDictionary<string, EAL>();
                try
                {
                    int cnt2 = n1.ChildNodes.Count - 1;
                    for (var j = 0; j <= cnt2; ++j)
                    {
                        n2 = n1.ChildNodes[j];
                        if (n2.NodeName == "Struct")
                        {
                            n3 = n2.ChildNodes.FindNode("Center");

                            // A structure's Z comes from elevRim and replaces any Z in its Center
                            // text; Center '100 200 3' with elevRim='5' gives X=200, Y=100, Z=5.
                            elev = DotStrToFloat(VarToString(self.GetAttribute(n2, "elevRim")));
                            rec = new EAL();
                            rec.pNW1 = self.ParsePoint3D(n3.Text);
                            rec.pNW1.Z = elev;

                            // Structures are keyed by name so the refStart and refEnd attributes
                            // of Pipe elements can find them.
                            pipes.Add(VarToString(n2["name"]), rec);

                            this.currentShape =
                                this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ)
                                    as LorlaRel.RENNORIX.DRAROVEL_Shape;
                            this.currentShape.Lock(DRAROVEL_Lock.Projection);
                            try
                            {
                                this.currentShape.AddPart();
                                this.currentShape.AddPoint3D(rec.pNW1);
                                self.ReadElementFeature(n2);

                                currentShape.SetField("LANDXML_NAME", self.GetAttribute(n2, "name"));
                                currentShape.SetField("LANDXML_TYPE", n2.NodeName);
                            }
                            finally
                            {
                                this.currentShape.Layer = this.secondLayer;
                                this.currentShape.Unlock();
                            }
                        }
                    }

                    n4 = node.ChildNodes.FindNode("Pipes");

                    // Without Pipes only the structures are kept and the finally block frees the
                    // map.
                    if (n4 == null) continue;

                    int cnt3 = n4.ChildNodes.Count - 1;
                    for (var j = 0; j <= cnt3; ++j)
                    {
                        n3 = n4.ChildNodes[j];
                        if (n3.NodeName == "Pipe")
                        {
                            this.currentShape =
                                this.landxmlLayer.CreateShape(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ)
                                    as LorlaRel.RENNORIX.DRAROVEL_Shape;
                            this.currentShape.Lock(DRAROVEL_Lock.Projection);
                            try
                            {
                                this.currentShape.AddPart();

                                // A pipe gets up to two points, the centers of its start and end
                                // structures; a reference not found in this network adds nothing,
                                // so such a pipe has fewer than two vertices.
                                if (pipes.TryGetValue(VarToString(self.GetAttribute(n3, "refStart")), out rec))
                                    this.currentShape.AddPoint3D(rec.pNW1);
                                if (pipes.TryGetValue(VarToString(self.GetAttribute(n3, "refEnd")), out rec))
                                    this.currentShape.AddPoint3D(rec.pNW1);
                                self.ReadElementFeature(n3);

                                currentShape.SetField("LANDXML_NAME", self.GetAttribute(n3, "name"));
                                currentShape.SetField("LANDXML_TYPE", n3.NodeName);
                            }
                            finally
                            {
                                this.currentShape.Layer = this.mainLayer;
                                this.currentShape.Unlock();
                            }
                        }
                    }
                }
                finally
                {
                    if (pipes != null)
                        foreach (var item in pipes)
                            LorlaRel.RTL.__Global.FreeObjectNotNil(item.Value);
                    pipes.Clear();
                    object obj = pipes;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }
        }

        /// <summary>
        /// Start element with the sax writer.
        /// </summary>
        /// <param name="_name">
        /// Name of tag to start
        /// </param>
        /// <param name="_attr">
        /// Attributes
        /// </param>
        internal void StartElement(string _name, LorlaRel.XML.IMXAttributes _attr)
        {
            // Both namespace arguments are empty, so elements are named by _name alone.
            saxWriter.StartElement("", "", _name, _attr);
        }

        /// <summary>
        /// End element with the sax writer.
        /// </summary>
        /// <param name="_name">
        /// Name of tag to end
        /// </param>
        internal void EndElement(string _name)
        {
            // Callers pair each EndElement with an earlier StartElement of the same name, in
            // reverse order of opening.
            saxWriter.EndElement("", "", _name);
        }

        /// <summary>
        /// Add attribute to the list.
        /// </summary>
        internal void AddAttribute(LorlaRel.XML.IMXAttributes _attr, string _name, string _value)
        {
            // Appends an attribute with empty namespace and type; attributes accumulate in the
            // list, so callers that reuse a list either Clear it between elements or overwrite
            // values by index.
            _attr.AddAttribute("", "", _name, "", _value);
        }

        /// <summary>
        /// Set value of attribute at index.
        /// </summary>
        internal void SetAttribute(LorlaRel.XML.IMXAttributes _attr, int _index, string _value)
        {
            // Overwrites by position, so it depends on the order in which attributes were added;
            // index 0 is the first one added.
            _attr.SetValue(_index, _value);
        }

        /// <summary>
        /// Write shape geometry as LANDXML elements.
        /// </summary>
        /// <param name="_layer">
        /// LANDXML layer
        /// </param>
        /// <param name="_shape">
        /// Shape to write
        /// </param>
        internal void WriteShape(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer, LorlaRel.RENNORIX.DRAROVEL_Shape _shape)
        {
            var self = this;

            ShapeWriteContext ctx;
            LorlaRel.XML.IMXAttributes attr;
            int parts, size, part, point;
            LorlaRel.RENNORIX.DRAROVEL_MultiPatchBuilder builder;
            LorlaRel.RENNORIX.DRAROVEL_SingleVector vertex;
            int v1, v2, v3, idx;
            DRAROVEL_Point3D firstPoint;

            // The context carries the dimension flag and a link back to this object, which the
            // static writers need to reach saxWriter.
            ctx = new ShapeWriteContext();
            ctx.Owner = this;
            vertex = default(LorlaRel.RENNORIX.DRAROVEL_SingleVector);
            v1 = 0;
            v2 = 0;
            v3 = 0;
            // One attribute list is reused for every element this shape writes and freed in
            // finally.
            attr = new LorlaRel.XML.CoSAXAttributes();
            try
            {
                // A shape with no parts writes nothing; the early return still runs the finally
                // block.
                parts = _shape.GetNumParts();
                if (parts <= 0)
                    return;

                // Coordinates are written with Z only for XYZ and XYZM shapes; all other
                // dimensions write Y X pairs.
                ctx.is3D = (_shape.Dimension == DRAROVEL_DimensionType.XYZ) ||
                           (_shape.Dimension == DRAROVEL_DimensionType.XYZM);

                switch (_shape.ShapeType)
                {
                    // counter advances for every named element, so shapes without a name field get
                    // consecutive numbers. With custom fields each point gets its own CgPoints
                    // wrapper followed by its Feature, because StartSection then opens no shared
                    // wrapper.
                    case DRAROVEL_ShapeType.Point:
                        self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                        counter++;
                        if (hasCustomFields)
                            self.StartElement("CgPoints", null);
                        self.StartElement("CgPoint", attr);
                        // Only part 0 is written for a Point shape.
                        WritePointList(ref ctx, _shape, 0, _shape.GetPartSize(0));
                        self.EndElement("CgPoint");
                        if (hasCustomFields)
                        {
                            self.WriteFeature(_layer, _shape);
                            self.EndElement("CgPoints");
                        }
                        break;

                    case DRAROVEL_ShapeType.MultiPoint:
                        // The name added here is overwritten at index 0 before every vertex, so
                        // each vertex of a MultiPoint is named by the running counter; two parts
                        // of three points with counter at 5 write CgPoint elements named 5 through
                        // 10.
                        self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                        for (part = 0; part < parts; ++part)
                        {
                            size = _shape.GetPartSize(part);
                            for (point = 0; point < size; ++point)
                            {
                                self.SetAttribute(attr, 0, IntToStr(counter));
                                counter++;
                                if (hasCustomFields)
                                    self.StartElement("CgPoints", null);
                                self.StartElement("CgPoint", attr);
                                WritePoint(ref ctx, _shape, part, point);
                                self.EndElement("CgPoint");
                                if (hasCustomFields)
                                {
                                    self.WriteFeature(_layer, _shape);
                                    self.EndElement("CgPoints");
                                }
                            }
                        }
                        break;

                    case DRAROVEL_ShapeType.Arc:
                        for (part = 0; part < parts; ++part)
                        {
                            // Arc shapes become contours, plan features or alignments depending on
                            // contentType, and StartSection has opened the matching wrapper.
                            if (contentType == "Contours")
                            {
                                // The elevation comes from the shape's first point, not the
                                // part's, so every part of a multi-part contour gets the same
                                // elev. The list is then written in 2D because is3D is forced
                                // false, which fits ReadContour reading PntList2D and restoring Z
                                // from elev.
                                firstPoint = _shape.GetFirstPoint3D();
                                self.AddAttribute(attr, "elev", DotFloatToStr(firstPoint.Z));
                                self.StartElement("Contour", attr);
                                // Clear runs right after the element is started so the next part
                                // begins with an empty list instead of collecting attributes from
                                // earlier parts.
                                attr.Clear();
                                ctx.is3D = false;
                                self.StartElement("PntList2D", null);
                                size = _shape.GetPartSize(part);
                                WritePointList(ref ctx, _shape, part, size);
                                self.EndElement("PntList2D");
                                self.EndElement("Contour");
                            }
                            else if (contentType == "PlanFeatures")
                            {
                                self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                                counter++;
                                self.StartElement("PlanFeature", attr);
                                attr.Clear();
                                self.StartElement("CoordGeom", null);
                                size = _shape.GetPartSize(part);
                                // Each consecutive pair of vertices becomes one Line element; a
                                // part of 4 points writes 3 lines and a part of 1 point writes
                                // none.
                                for (point = 0; point <= size - 2; ++point)
                                {
                                    self.StartElement("Line", null);
                                    self.StartElement("Start", null);
                                    WritePoint(ref ctx, _shape, part, point);
                                    self.EndElement("Start");
                                    self.StartElement("End", null);
                                    WritePoint(ref ctx, _shape, part, point + 1);
                                    self.EndElement("End");
                                    self.EndElement("Line");
                                }
                                self.EndElement("CoordGeom");
                                self.WriteFeature(_layer, _shape);
                                self.EndElement("PlanFeature");
                            }
                            else
                            {
                                // An alignment records the part length and a start station of 0,
                                // then an IrregularLine whose Start and End are the first and last
                                // vertices and whose point list holds every vertex, those two
                                // included.
                                self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                                self.AddAttribute(attr, "length", DotFloatToStr(_shape.PartLength(part)));
                                self.AddAttribute(attr, "staStart", DotFloatToStr(0d));
                                counter++;
                                self.StartElement("Alignment", attr);
                                attr.Clear();
                                self.StartElement("CoordGeom", null);
                                self.StartElement("IrregularLine", null);
                                self.StartElement("Start", null);
                                WritePoint(ref ctx, _shape, part, 0);
                                self.EndElement("Start");
                                self.StartElement("End", null);
                                WritePoint(ref ctx, _shape, part, _shape.GetPartSize(part) - 1);
                                self.EndElement("End");
                                if (ctx.is3D)
                                    self.StartElement("PntList3D", null);
                                else
                                    self.StartElement("PntList2D", null);
                                size = _shape.GetPartSize(part);
                                WritePointList(ref ctx, _shape, part, size);
                                if (ctx.is3D)
                                    self.EndElement("PntList3D");
                                else
                                    self.EndElement("PntList2D");
                                self.EndElement("IrregularLine");
                                self.EndElement("CoordGeom");
                                self.WriteFeature(_layer, _shape);
                                self.EndElement("Alignment");
                            }
                        }
                        break;

                    case DRAROVEL_ShapeType.Polygon:
                        // Each polygon part is written as a separate Parcel; the area attribute is
                        // the whole shape's area, so every part of a multi-part polygon carries
                        // the same value.
                        for (part = 0; part < parts; ++part)
                        {
                            self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                            counter++;
                            self.AddAttribute(attr, "area", DotFloatToStr(_shape.Area()));
                            self.StartElement("Parcel", attr);
                            attr.Clear();
                            self.StartElement("CoordGeom", null);
                            self.StartElement("IrregularLine", null);
                            self.StartElement("Start", null);
                            // Start and End are the first and last vertices of the part;
                            // ReadIrregularLine places the point list between them on import.
                            WritePoint(ref ctx, _shape, part, 0);
                            self.EndElement("Start");
                            self.StartElement("End", null);
                            WritePoint(ref ctx, _shape, part, _shape.GetPartSize(part) - 1);
                            self.EndElement("End");
                            if (ctx.is3D)
                                self.StartElement("PntList3D", null);
                            else
                                self.StartElement("PntList2D", null);
                            size = _shape.GetPartSize(part);
                            WritePointList(ref ctx, _shape, part, size);
                            if (ctx.is3D)
                                self.EndElement("PntList3D");
                            else
                                self.EndElement("PntList2D");
                            self.EndElement("IrregularLine");
                            self.EndElement("CoordGeom");
                            self.WriteFeature(_layer, _shape);
                            self.EndElement("Parcel");
                        }
                        break;

                    case DRAROVEL_ShapeType.MultiPatch:
                        // MultiPatch shapes are written as volumetric parcels when contentType is
                        // Parcels and as TIN surfaces otherwise.
                        if (contentType == "Parcels")
                        {
                            self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                            counter++;
                            self.AddAttribute(attr, "area", DotFloatToStr(_shape.Area()));
                            // This exact parcelFormat string is the one ReadParcelList tests to
                            // rebuild a MultiPatch on import.
                            self.AddAttribute(attr, "parcelFormat", "Volumertric");
                            self.StartElement("Parcel", attr);
                            attr.Clear();
                            // After Clear the list holds only name, so SetAttribute at index 0
                            // below renames it for each CoordGeom as p0, p1 and so on.
                            self.AddAttribute(attr, "name", "3D");
                            self.StartElement("VolumeGeom", attr);
                            for (part = 0; part < parts; ++part)
                            {
                                self.SetAttribute(attr, 0, "p" + IntToStr(part));
                                self.StartElement("CoordGeom", attr);
                                size = _shape.GetPartSize(part);
                                // Each part becomes a closed ring of Line elements: consecutive
                                // pairs plus a closing line from the last vertex back to the
                                // first. A part of 4 points writes 4 lines; a part of 1 point
                                // writes a single line from that point to itself.
                                for (point = 0; point <= size - 2; ++point)
                                {
                                    self.StartElement("Line", null);
                                    self.StartElement("Start", null);
                                    WritePoint(ref ctx, _shape, part, point);
                                    self.EndElement("Start");
                                    self.StartElement("End", null);
                                    WritePoint(ref ctx, _shape, part, point + 1);
                                    self.EndElement("End");
                                    self.EndElement("Line");
                                }
                                // The size test keeps an empty part from writing a closing line;
                                // such a part still gets an empty CoordGeom.
                                if (size > 0)
                                {
                                    // closing line
                                    self.StartElement("Line", null);
                                    self.StartElement("Start", null);
                                    WritePoint(ref ctx, _shape, part, size - 1);
                                    self.EndElement("Start");
                                    self.StartElement("End", null);
                                    WritePoint(ref ctx, _shape, part, 0);
                                    self.EndElement("End");
                                    self.EndElement("Line");
                                }
                                self.EndElement("CoordGeom");
                            }
                            self.EndElement("VolumeGeom");
                            self.WriteFeature(_layer, _shape);
                            self.EndElement("Parcel");
                        }
                        else
                        {
                            self.AddAttribute(attr, "name", self.GetShapeName(_shape));
                            counter++;
                            self.StartElement("Surface", attr);
                            attr.Clear();
                            self.AddAttribute(attr, "surfType", "TIN");
                            self.StartElement("Definition", attr);
                            attr.Clear();
                            // The builder turns the shape into a vertex list and a triangle list,
                            // read back by index below; it is freed in finally.
                            builder = new LorlaRel.RENNORIX.DRAROVEL_MultiPatchBuilder();
                            try
                            {
                                builder.BuildMesh(_shape);
                                idx = 0;
                                self.StartElement("Pnts", null);
                                attr.Clear();
                                // The id attribute is added once and then overwritten for each
                                // vertex with idx + 1, so point ids run from 1 up to
                                // VertexesCount.
                                self.AddAttribute(attr, "id", IntToStr(idx));
                                for (idx = 0; idx < builder.VertexesCount; ++idx)
                                {
                                    builder.GetVertex(idx, ref vertex);
                                    self.SetAttribute(attr, 0, IntToStr(idx + 1));
                                    self.StartElement("P", attr);
                                    WriteVertex(ref ctx, vertex);
                                    self.EndElement("P");
                                }
                                self.EndElement("Pnts");

                                self.StartElement("Faces", null);
                                // Face indices are written as the builder returns them, three per
                                // F element, which ParseFace reads back.
                                for (idx = 0; idx < builder.FacesCount; ++idx)
                                {
                                    builder.GetFace(idx, ref v1, ref v2, ref v3);
                                    self.StartElement("F", null);
                                    WriteFace(ref ctx, v1, v2, v3);
                                    self.EndElement("F");
                                }
                                self.EndElement("Faces");
                            }
                            finally
                            {
                                object obj = builder;
                                LorlaRel.RTL.__Global.FreeObject(ref obj);
                            }
                            self.EndElement("Definition");
                            self.WriteFeature(_layer, _shape);
                            self.EndElement("Surface");
                        }
                        break;
                }
            }
            finally
            {
                object obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Write LANDXML fields.
        /// </summary>
        /// <param name="_layer">
        /// LANDXML layer
        /// </param>
        /// <param name="_shape">
        /// Shape to write
        /// </param>
        internal void WriteFeature(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer, LorlaRel.RENNORIX.DRAROVEL_Shape _shape)
        {
            var self = this;

            // Nothing is written unless WriteLayer found a custom exportable field for this layer.
            if (!hasCustomFields)
                return;

            LorlaRel.XML.IMXAttributes attr = new LorlaRel.XML.CoSAXAttributes();
            int i;
            string value;
            LorlaRel.RENNORIX.DRAROVEL_FieldInfo fi;

            try
            {
                this.StartElement("Feature", null);

                // Two placeholder attributes are added once so that each field can overwrite label
                // at index 0 and value at index 1.
                self.AddAttribute(attr, "label", "");
                self.AddAttribute(attr, "value", "");
                // Once any custom field exists, every field that is not deleted, not temporary and
                // not null on this shape is written, LANDXML_NAME and LANDXML_TYPE included; each
                // becomes an empty Property element labelled with the field's export name.
                int cnt1 = _layer.Fields.Count - 1;
                for (i = 0; i <= cnt1; ++i)
                {
                    fi = _layer.FieldInfo(i);
                    // don't export deleted and temp fields
                    if (fi.Deleted)
                        continue;
                    if (fi.Temporary)
                        continue;
                    if (VarIsNull(_shape.GetFieldEx(fi.NewName)))
                        continue;

                    // Date fields are written as XML date-time text through DateTimeToXMLString;
                    // all other types go through VarToString.
                    if (fi.FieldType == DRAROVEL_FieldType.Date)
                        value =
                            LorlaRel.RENNORIX.__Global.DateTimeToXMLString(VarToDateTime(_shape.GetField(fi.NewName)), 2,
                                true);
                    else
                        value = VarToString(_shape.GetField(fi.NewName));
                    self.SetAttribute(attr, 0, fi.ExportName);
                    self.SetAttribute(attr, 1, value);

                    this.StartElement("Property", attr);
                    self.EndElement("Property");
                }

                this.EndElement("Feature");
            }
            finally
            {
                object obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Write LANDXML header.
        /// </summary>
        /// <param name="_layer">
        /// LANDXML layer
        /// </param>
        /// <param name="_src">
        /// Source layer
        /// </param>
        internal void WriteHeader(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer, LorlaRel.RENNORIX.DRAROVEL_LayerVector _src)
        {
            var self = this;

            // The root element opened here stays open; zNNR closes it in its finally block after
            // all sections are written. Its attributes declare the LandXML 1.2 namespace and
            // schema location and record the current date and time.
            LorlaRel.XML.IMXAttributes attr = new LorlaRel.XML.CoSAXAttributes();
            int type;
            bool metric, imperial;
            object obj;

            try
            {
                // head
                self.AddAttribute(attr, "xmlns", "http://www.landxml.org/schema/LandXML-1.2");
                self.AddAttribute(attr, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                self.AddAttribute(attr, "xsi:schemaLocation",
                            "http://www.landxml.org/schema/LandXML-1.2 http://www.landxml.org/schema/LandXML-1.2/LandXML-1.2.xsd");
                self.AddAttribute(attr, "date", FormatDateTime("yyyy-mm-dd", Now()));
                self.AddAttribute(attr, "time", FormatDateTime("hh:nn:ss", Now()));
                self.AddAttribute(attr, "version", "1.2");
                this.StartElement("LandXML", attr);
            }
            finally
            {
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            // units

            metric = false;
            // Units follow the EPSG code of the projected system's unit: codes in the first set
            // select metric units and codes in the second set select imperial ones.
            imperial = false;
            if ((_layer.CS is LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem))
            {
                type = (_layer.CS as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem).Units.EPSG;

                if ((type == 904001) || (type == 904002) || (type == 9001) || (type == 1025) || (type == 1033) ||
                    (type == 904101) || (type == 9036))
                    metric = true;
                else if ((type == 904003) || (type == 9002) || (type == 9003) || (type == 9093) || (type == 9096) ||
                            (type == 904103) || (type == 9035))
                    imperial = true;
            }
            else
            {
                // Systems that are not projected fall through to the default metric block below.
                metric = false;
                imperial = false;
            }

            this.StartElement("Units", null);

            attr = new LorlaRel.XML.CoSAXAttributes();
            try
            {
                if (metric)
                {
                    self.AddAttribute(attr, "areaUnit", "squareMeter");
                    self.AddAttribute(attr, "linearUnit", "meter");
                    self.AddAttribute(attr, "elevationUnit", "meter");
                    self.AddAttribute(attr, "volumeUnit", "cubicMeter");
                    self.AddAttribute(attr, "temperatureUnit", "celsius");
                    self.AddAttribute(attr, "pressureUnit", "HPA");
                    self.AddAttribute(attr, "diameterUnit", "meter");
                    self.AddAttribute(attr, "heightUnit", "meter");
                    self.AddAttribute(attr, "angularUnit", "radians");
                    self.AddAttribute(attr, "directionUnit", "radians");
                    this.StartElement("Metric", attr);
                    this.EndElement("Metric");
                }
                else if (imperial)
                {
                    self.AddAttribute(attr, "areaUnit", "squareFoot");
                    self.AddAttribute(attr, "linearUnit", "foot");
                    self.AddAttribute(attr, "elevationUnit", "meter");
                    self.AddAttribute(attr, "volumeUnit", "cubicYard");
                    self.AddAttribute(attr, "temperatureUnit", "fahrenheit");
                    self.AddAttribute(attr, "pressureUnit", "inchHG");
                    self.AddAttribute(attr, "diameterUnit", "inch");
                    self.AddAttribute(attr, "heightUnit", "foot");
                    self.AddAttribute(attr, "angularUnit", "decimal degrees");
                    self.AddAttribute(attr, "directionUnit", "decimal degrees");
                    this.StartElement("Imperial", attr);
                    this.EndElement("Imperial");
                }
                else
                {
                    // Default block for unrecognized unit codes and non-projected systems; it
                    // differs from the metric block in its pressure and angular units.
                    self.AddAttribute(attr, "areaUnit", "squareMeter");
                    self.AddAttribute(attr, "linearUnit", "meter");
                    self.AddAttribute(attr, "elevationUnit", "meter");
                    self.AddAttribute(attr, "volumeUnit", "cubicMeter");
                    self.AddAttribute(attr, "temperatureUnit", "celsius");
                    self.AddAttribute(attr, "pressureUnit", "milliBars");
                    self.AddAttribute(attr, "diameterUnit", "meter");
                    self.AddAttribute(attr, "heightUnit", "meter");
                    self.AddAttribute(attr, "angularUnit", "decimal degrees");
                    self.AddAttribute(attr, "directionUnit", "decimal degrees");
                    this.StartElement("Metric", attr);
                    this.EndElement("Metric");
                }
            }
            finally
            {
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            this.EndElement("Units");

            attr = new LorlaRel.XML.CoSAXAttributes();
            try
            {
                // The Project element takes its name from the source layer's path and its
                // description from the source file info.
                self.AddAttribute(attr, "name", _src.Path);
                self.AddAttribute(attr, "desc", _src.FileInfo);
                this.StartElement("Project", attr);
                this.EndElement("Project");
            }
            finally
            {
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            attr = new LorlaRel.XML.CoSAXAttributes();
            try
            {
                // The Application element is written with the same constant values on every
                // export.
                self.AddAttribute(attr, "name", "LorlaRel Developer Kernel");
                self.AddAttribute(attr, "desc", "LandXML Export");
                self.AddAttribute(attr, "manufacturer", "LorlaRel");
                self.AddAttribute(attr, "version", "11");
                self.AddAttribute(attr, "manufacturerURL", "www.lorlarel.com");
                this.StartElement("Application", attr);
                this.EndElement("Application");
            }
            finally
            {
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            attr = new LorlaRel.XML.CoSAXAttributes();
            try
            {
                // The system name is its WKT with underscores turned into spaces; ogcWktCode
                // carries the full WKT, which ReadCoordinateSystem reads back on import.
                self.AddAttribute(attr, "name", StringReplaceAll(_layer.CS.WKT, new string('_', 1), new string(' ', 1)));
                self.AddAttribute(attr, "epsgCode", IntToStr(_layer.CS.EPSG));
                self.AddAttribute(attr, "ogcWktCode", _layer.CS.FullWKT);
                this.StartElement("CoordinateSystem", attr);
                this.EndElement("CoordinateSystem");
            }
            finally
            {
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Save shapes of a given type of the vector layer as LANDXML.
        /// </summary>
        /// <param name="_tmp">
        /// Target layer
        /// </param>
        /// <param name="_src">
        /// Source layer
        /// </param>
        /// <returns>
        /// True if aborted
        /// </returns>
        internal bool WriteLayer(LorlaRel.RENNORIX.DRAROVEL_LayerVector _tmp, LorlaRel.RENNORIX.DRAROVEL_LayerVector _src, LorlaRel.RENNORIX.DRAROVEL_Extent _extent, LorlaRel.RENNORIX.DRAROVEL_ShapeType _type, string _query, LorlaRel.RENNORIX.DRAROVEL_Shape _shape, string _lr_shape, bool _prepare_export)
        {
            var self = this;

            LorlaRel.RENNORIX.DRAROVEL_Shape shp;
            int i;
            long last_uid;
            bool abort, exported;

            // The section context records the shape type and the layer for this pass, so
            // StartSection and EndSection open and close the matching wrapper.
            var section = new SectionContext();
            section._type = _type;
            section.Owner = this;
            section.Layer = _tmp;

            i = 0;
            // last_uid gives the busy callback an upper bound for reporting progress.
            last_uid = _src.GetLastUid();
            abort = false;

            // hasCustomFields is recomputed for every pass: it turns true when any field other
            // than LANDXML_NAME and LANDXML_TYPE has the lowest Flags bit set. It decides both
            // whether WriteFeature writes anything and whether points share one CgPoints wrapper.
            hasCustomFields = false;
            int cnt3 = section.Layer.Fields.Count - 1;
            for (int i1 = 0; i1 <= cnt3; ++i1)
            {
                if (((int)section.Layer.FieldInfo(i1).Flags & 1) != 0)
                {
                    if (section.Layer.FieldInfo(i1).ExportName == "LANDXML_NAME")
                        continue;
                    if (section.Layer.FieldInfo(i1).ExportName == "LANDXML_TYPE")
                        continue;

                    hasCustomFields = true;
                    break;
                }
            }

            exported = false;
            try
            {
                // Loop yields source shapes filtered by extent, query and the given shape
                // relation; PrepareExportShape receives the target layer's coordinate system and
                // may return either a separate object or the loop shape itself.
                foreach (LorlaRel.RENNORIX.DRAROVEL_Shape shape in _src.Loop(_extent, _query, _shape, _lr_shape))
                {
                    shp = shape.PrepareExportShape(section.Layer.CS, _extent, _prepare_export, true);
                    try
                    {
                        // Deleted shapes and shapes of other types are skipped unless the pass
                        // type is Unknown, which accepts every type.
                        if (shp != null && !shp.IsDeleted &&
                            (section._type == shp.ShapeType || section._type == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Unknown))
                        {
                            // The wrapper is opened at the first matching shape, so a pass with no
                            // matching shapes writes nothing at all.
                            if (!exported)
                                StartSection(ref section);
                            exported = true;

                            shp.Lock(DRAROVEL_Lock.Projection);
                            self.WriteShape(section.Layer, shp);
                            shp.Unlock();
                        }
                    }
                    finally
                    {
                        // Only a separate prepared object is freed; when PrepareExportShape
                        // returned the loop shape itself it is left alone.
                        if (shape != shp)
                        {
                            object obj = shp;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                    }

                    // The busy callback runs at i = 1, 101, 201 and so on; a true result stops the
                    // loop and is returned so zNNR can discard the output.
                    if (i % 100 == 1)
                    {
                        abort = _src.RaiseBusyShake(_src, shape.Uid, last_uid);
                        if (abort)
                            break;
                    }

                    ++i;
                }
            }
            finally
            {
                // The wrapper is closed in finally only when it was opened, keeping start and end
                // elements balanced even when writing fails.
                if (exported)
                    EndSection(ref section);
            }

            return abort;
        }

        /// <summary>
        /// Prepare shape name.
        /// </summary>
        /// <param name="_shape">
        /// Source shape
        /// </param>
        /// <returns>
        /// Name field value or counter
        /// </returns>
        internal string GetShapeName(LorlaRel.RENNORIX.DRAROVEL_Shape _shape)
        {
            string result;

            // Priority is a name field, then LANDXML_NAME, then the running counter. The two flags
            // are set in zNNR from the target layer while the value is read from the shape; with
            // neither field and counter at 7 the name is '7'.
            if (hasNameField)
                result = VarToString(_shape.GetField("name"));
            else if (hasLandXmlNameField)
                result = VarToString(_shape.GetField("LANDXML_NAME"));
            else
                result = IntToStr(counter);

            return result;
        }

        /// <summary>
        /// Destroys the object
        /// </summary>
        protected internal override void doDestroy()
        {
            // Point records in pntRefs are owned by the map and freed before the map itself.
            if (this.pntRefs != null)
                foreach (var item in this.pntRefs)
                    LorlaRel.RTL.__Global.FreeObjectNotNil(item.Value);
            this.pntRefs.Clear();
            object obj = this.pntRefs;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            // FreeObject takes the reference by ref, and its result is stored back so the field
            // holds whatever FreeObject left in it.
            this.pntRefs = (LorlaRel.RTL.TDictionary<string, EAL>)obj;

            obj = this.xmlDoc;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            this.xmlDoc = (LorlaRel.XML.IXMLDocument)obj;
            base.doDestroy();
        }

        public KAB() : base()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            // pntRefs and the XML document live for the whole object lifetime and are released in
            // doDestroy.
            pntRefs = new LorlaRel.RTL.TDictionary<string, EAL>();

            xmlDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
            // If no document object exists, a file read error is raised before anything is loaded.
            if (xmlDoc == null)
                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD), "MSXML parser", 0);
            // The document is activated with XML version 1.0 and UTF-8 encoding before any file is
            // loaded into it.
            xmlDoc.Active = true;
            xmlDoc.Version = "1.0";
            xmlDoc.Encoding = "utf-8";

            // An empty contentType makes export write Arc shapes as alignments and MultiPatch
            // shapes as surfaces.
            contentType = "";
        }

        /// <summary>
        /// Read from landxml file and fill a landxml layer.
        /// </summary>
        /// <param name="_path">
        /// LANDXML path
        /// </param>
        /// <param name="_layer">
        /// LANDXML layer
        /// </param>
        public void jNNo(string _path, LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer)
        {
            var self = this;
            // The whole file is loaded into the document first; every reader below then walks
            // xmlDoc.DocumentElement.
            xmlDoc.LoadFromFile(_path);

            // PrepareLayer must come first: it sets landxmlLayer, adds the LANDXML fields and
            // records isReimported before any sublayer is created.
            self.PrepareLayer(_layer);
            self.ReadCoordinateSystem(xmlDoc.DocumentElement);

            // Progress is reported between sections as 20, 30 and so on up to 80 out of 100.
            var ok = _layer.RaiseBusyShake(_layer, 20, 100);

            self.ReadSurfaces(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 30, 100);

            // CgPoints must be read before Monuments, Parcels, Alignments and PlanFeatures,
            // because those resolve pntRef names through the map it fills; surfaces and pipe
            // networks do not use that map.
            self.ReadCgPoints(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 40, 100);

            self.ReadMonuments(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 50, 100);

            self.ReadParcels(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 60, 100);

            self.ReadAlignments(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 70, 100);

            self.ReadPlanFeatures(xmlDoc.DocumentElement);

            ok = _layer.RaiseBusyShake(_layer, 80, 100);

            self.ReadPipeNetworks(xmlDoc.DocumentElement);

            // The extent is recomputed once after all shapes have been added.
            landxmlLayer.RecalcExtent();
        }

        /// <summary>
        /// Save complete vector layer as LANDXML.
        /// </summary>
        /// <param name="_path">
        /// Destination path
        /// </param>
        /// <param name="_layer">
        /// Target layer
        /// </param>
        /// <param name="_src">
        /// Source layer
        /// </param>
        public void zNNR(
           string _path,
           LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer,
           LorlaRel.RENNORIX.DRAROVEL_LayerVector _src,
           LorlaRel.RENNORIX.DRAROVEL_Extent _extent,
           LorlaRel.RENNORIX.DRAROVEL_ShapeType _type,
           string _query,
           LorlaRel.RENNORIX.DRAROVEL_Shape _shape,
           string _lr_shape,
           bool _prepare_export)
        {
            const uint FILE_MODE_CREATE = 0xFF00;

            var self = this;

            bool busy;
            bool abort = false;
            var org_scope = "";

            // Busy state is prepared here and released in the outer finally, whatever happens in
            // between.
            _src.RaiseBusyPrepare(_src, Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_SAVE), new object[] { _src.Name }));
            try
            {
                // The target layer takes the source's field structure, prepares its export field
                // names and exports that structure before any shape is written.
                _layer.ImportStructure(_src);

                _layer.PrepareExportFieldNames(32);

                _layer.ExportStructureToFLD();

                // busy is true when source and target resolve to the same absolute path; in that
                // case the source scope is cleared while writing and restored afterwards.
                busy = CompareText(LorlaRel.RENNORIX.__Global.GetPathAbsolute("", _layer.Path), LorlaRel.RENNORIX.__Global.GetPathAbsolute("", _src.Path)) == 0;

                LorlaRel.RENNORIX.DRAROVEL_FileStream fs;
                try
                {
                    // Output goes to a temporary name derived from the target path, so the
                    // existing target is untouched until writing ends; failing to create it is
                    // reported as a file write error naming the temporary file.
                    fs = new LorlaRel.RENNORIX.DRAROVEL_FileStream(LorlaRel.RENNORIX.__Global.GetTemporaryName(_layer.Path),
                                                          FILE_MODE_CREATE);
                }
                catch (Exception)
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEWRITE),
                                                            LorlaRel.RENNORIX.__Global.GetTemporaryName(_layer.Path),
                                                            GetLastError());
                }
                // The writer is set to non-compact output and the document starts with an XML 1.0,
                // UTF-8 declaration before the header is written.
                saxWriter = new LorlaRel.XML.DRAROVEL_SAXWriter(fs);
                saxWriter.SaveCompact = false;
                saxWriter.StartDocument();
                saxWriter._XMLDecl("1.0", "UTF-8", "");

                self.WriteHeader(_layer, _src);
                // GisCommonExtent combines the source extent with the requested one, and the
                // result limits every pass.
                var newExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent(_src.Extent, _extent);
                try
                {
                    // The original scope is saved here and restored in finally even when writing
                    // fails.
                    org_scope = _src.Scope;
                    if (busy)
                        _src.Scope = "";

                    // The name flags are read from the target layer after ImportStructure, so they
                    // reflect the fields copied from the source.
                    hasNameField = _layer.FindField("name") > -1;
                    hasLandXmlNameField = _layer.FindField("LANDXML_NAME") > -1;
                    counter = 1; // reset for default counter

                    // With type Unknown, five passes run in fixed order: points, multipoints,
                    // arcs, polygons, multipatches. counter restarts at 1 before each pass, so
                    // default names can repeat between sections, and once a pass aborts the ||
                    // short-circuit skips the remaining passes.
                    if (_type == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Unknown)
                    {
                        abort = self.WriteLayer(_layer, _src, newExtent, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point, _query, _shape,
                                            _lr_shape, _prepare_export);
                        counter = 1; // reset for default counter
                        abort = abort || self.WriteLayer(_layer, _src, newExtent, LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPoint, _query, _shape,
                                            _lr_shape, _prepare_export);
                        counter = 1; // reset for default counter
                        abort = abort || self.WriteLayer(_layer, _src, newExtent, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc, _query, _shape,
                                            _lr_shape, _prepare_export);
                        counter = 1; // reset for default counter
                        abort = abort || self.WriteLayer(_layer, _src, newExtent, LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon, _query, _shape,
                                            _lr_shape, _prepare_export);
                        counter = 1; // reset for default counter
                        abort = abort || self.WriteLayer(_layer, _src, newExtent, LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPatch, _query, _shape,
                                            _lr_shape, _prepare_export);
                    }
                    else
                        abort = self.WriteLayer(_layer, _src, newExtent, _type, _query, _shape, _lr_shape, _prepare_export);
                }
                catch (Exception)
                {
                    // Any exception marks the export as aborted so the finally block deletes the
                    // temporary file, and is then rethrown.
                    abort = true;
                    throw;
                }
                finally
                {
                    _src.Scope = org_scope;

                    // The root opened by WriteHeader is closed here in every case, before the
                    // document is ended and the writer and stream are freed.
                    this.EndElement("LandXML");

                    saxWriter.EndDocument();
                    object obj = saxWriter;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    saxWriter = (LorlaRel.XML.DRAROVEL_SAXWriter)obj;
                    obj = fs;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    fs = (LorlaRel.RENNORIX.DRAROVEL_FileStream)obj;

                    // On abort only the temporary file is removed and the target is untouched.
                    // Otherwise the old backup is deleted, the current target becomes the backup,
                    // and the temporary file is renamed to the target; if that rename fails the
                    // backup is renamed back and the error rethrown.
                    if (abort)
                        DeleteFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(_layer.Path));
                    else
                    {
                        DeleteFile(LorlaRel.RENNORIX.__Global.GetBackupName(_layer.Path));
                        RenameFile(_layer.Path, LorlaRel.RENNORIX.__Global.GetBackupName(_layer.Path));
                        try
                        {
                            if (!RenameFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(_layer.Path), _layer.Path))
                                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEWRITE), _layer.Path,
                                                                      GetLastError());
                        }
                        catch (Exception)
                        {
                            RenameFile(LorlaRel.RENNORIX.__Global.GetBackupName(_layer.Path), _layer.Path);
                            throw;
                        }
                    }
                }
            }
            finally
            {
                _src.RaiseBusyRelease(_src);
            }
        }

        /// <summary>
        /// Get content to export.
        /// </summary>
        public string TNNI()
        {
            // Returns the value set by CNNY, empty by default.
            return contentType;
        }

        /// <summary>
        /// Set content to export.
        /// </summary>
        public void CNNY(string value)
        {
            // Values tested on export are Contours and PlanFeatures for Arc shapes and Parcels for
            // MultiPatch shapes; any other value selects alignments and surfaces.
            contentType = value;
        }

        /// <summary>
        /// Factorial of a number.
        /// </summary>
        internal static double Factorial(int _n)
        {
            int i;
            double result;

            // 0! is defined as 1.
            if (_n == 0)
                return 1;

            // The product is kept in a double so results beyond int range, such as 13! =
            // 6227020800, stay representable; 4 gives 4*3*2*1 = 24. For a negative input the loop
            // does not run and the input itself is returned.
            result = _n;
            for (i = _n - 1; i > 0; i--)
                result *= i;

            return result;
        }

        /// <summary>
        /// Compute point on a Bezier curve.
        /// </summary>
        /// <param name="_t">
        /// Curve parameter from 0 to 1
        /// </param>
        /// <param name="_points">
        /// Control points
        /// </param>
        /// <returns>
        /// Point on curve
        /// </returns>
        internal DRAROVEL_Point3D BezierPoint(double _t, DRAROVEL_Point3D[] _points)
        {
            double x = 0;
            double y = 0;
            double z = 0;
            int n;
            double nf, coef, basis;
            int k;

            // n is the curve degree, one less than the number of control points; a null array
            // gives n = -1, so the loop is skipped and the origin is returned.
            if (_points != null)
                n = _points.Length - 1;
            else
                n = -1;

            nf = Factorial(n);
            for (k = 0; k <= n; ++k)
            {
                // Bernstein form: each control point is weighted by n!/(k!(n-k)!) times
                // (1-t)^(n-k) times t^k. For three points at t = 0.5 the weights are 0.25, 0.5 and
                // 0.25, so the result lies halfway between the middle control point and the
                // midpoint of start and end.
                coef = nf / (Factorial(k) * Factorial(n - k));
                basis = Power(1d - _t, (double)(n - k)) * Power(_t, (double)k);
                x += coef * basis * _points[k].X;
                y += coef * basis * _points[k].Y;
                z += coef * basis * _points[k].Z;
            }

            // All three coordinates are blended the same way, so a spiral interpolates Z as well
            // as X and Y.
            return LorlaRel.RENNORIX.__Global.GisPoint3D(x, y, z);
        }

        /// <summary>
        /// Format 2D point as "Y X".
        /// </summary>
        internal static string FormatPoint(ref ShapeWriteContext _ctx, DRAROVEL_Point _ptg)
        {
            // Y comes before X, the same order ParsePoint3D and AddPointList expect when reading.
            return Format("%s %s", new object[] { DotFloatToStr(_ptg.Y), DotFloatToStr(_ptg.X) });
        }

        /// <summary>
        /// Format 3D point as "Y X Z".
        /// </summary>
        internal static string FormatPoint3D(ref ShapeWriteContext _ctx, DRAROVEL_Point3D _ptg)
        {
            // Y X Z order, so a written 3D point reads back with ParsePoint3D into the same
            // coordinates.
            return Format("%s %s %s", new object[] { DotFloatToStr(_ptg.Y), DotFloatToStr(_ptg.X), DotFloatToStr(_ptg.Z) });
        }

        /// <summary>
        /// Write points of a shape part as text.
        /// </summary>
        internal static void WritePointList(ref ShapeWriteContext _ctx, DRAROVEL_Shape _shape, int _part, int _count)
        {
            int i;
            string text;

            // Each vertex is formatted according to the dimension flag and sent as its own
            // Characters call, with a space after every vertex except the last; two 2D vertices
            // produce Y1 X1 followed by a space, then Y2 X2.
            for (i = 0; i < _count; ++i)
            {
                if (_ctx.is3D)
                    text = FormatPoint3D(ref _ctx, _shape.GetPoint3D(_part, i));
                else
                    text = FormatPoint(ref _ctx, _shape.GetPoint(_part, i));

                if (i < _count - 1)
                    text += " ";

                _ctx.Owner.saxWriter.Characters(text);
            }
        }

        /// <summary>
        /// Write a single point of a shape part as text.
        /// </summary>
        internal static void WritePoint(ref ShapeWriteContext _ctx, DRAROVEL_Shape _shape, int _part, int _point)
        {
            string text;

            // A single vertex with no separator, used for Start, End and Line endpoints.
            if (_ctx.is3D)
                text = FormatPoint3D(ref _ctx, _shape.GetPoint3D(_part, _point));
            else
                text = FormatPoint(ref _ctx, _shape.GetPoint(_part, _point));

            _ctx.Owner.saxWriter.Characters(text);
        }

        /// <summary>
        /// Write a mesh vertex as text.
        /// </summary>
        internal static void WriteVertex(ref ShapeWriteContext _ctx, DRAROVEL_SingleVector _vertex)
        {
            string text;

            // Mesh vertices use the same Y X and optional Z order as shape points.
            if (_ctx.is3D)
                text = Format("%s %s %s", new object[] { DotFloatToStr(_vertex.Y), DotFloatToStr(_vertex.X), DotFloatToStr(_vertex.Z) });
            else
                text = Format("%s %s", new object[] { DotFloatToStr(_vertex.Y), DotFloatToStr(_vertex.X) });

            _ctx.Owner.saxWriter.Characters(text);
        }

        /// <summary>
        /// Write a mesh face as text.
        /// </summary>
        internal static void WriteFace(ref ShapeWriteContext _ctx, int _v1, int _v2, int _v3)
        {
            // Three indices in one text node, which ParseFace reads back on import.
            string text = Format("%d %d %d", new object[] { _v1, _v2, _v3 });
            _ctx.Owner.saxWriter.Characters(text);
        }

        /// <summary>
        /// Open elements enclosing shapes of a given type.
        /// </summary>
        internal static void StartSection(ref SectionContext _section)
        {
            // Opens the wrapper for one pass; EndSection must close exactly the same elements in
            // reverse order, so the two methods change together. For type Unknown neither opens
            // nor closes anything.
            var owner = _section.Owner;

            if ((_section._type == DRAROVEL_ShapeType.Point) || (_section._type == DRAROVEL_ShapeType.MultiPoint))
            {
                // With custom fields each point carries its own CgPoints wrapper in WriteShape, so
                // no shared wrapper is opened here.
                if (!owner.hasCustomFields)
                    owner.StartElement("CgPoints", null);
            }
            else if (_section._type == DRAROVEL_ShapeType.Arc)
            {
                // Contours are nested as Surfaces, a Surface named after the layer, SourceData and
                // Contours, the nesting ReadSurface walks on import; counter also advances for
                // this Surface element.
                if (owner.contentType == "Contours")
                {
                    owner.StartElement("Surfaces", null);
                    LorlaRel.XML.IMXAttributes attr = new LorlaRel.XML.CoSAXAttributes();
                    try
                    {
                        owner.AddAttribute(attr, "name", _section.Layer.Name);
                        owner.counter = owner.counter + 1;
                        owner.StartElement("Surface", attr);
                    }
                    finally
                    {
                        object obj = attr;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                    owner.StartElement("SourceData", null);
                    owner.StartElement("Contours", null);
                }
                else if (owner.contentType == "PlanFeatures")
                    owner.StartElement("PlanFeatures", null);
                else
                    owner.StartElement("Alignments", null);
            }
            else if (_section._type == DRAROVEL_ShapeType.Polygon)
            {
                owner.StartElement("Parcels", null);
            }
            else if (_section._type == DRAROVEL_ShapeType.MultiPatch)
            {
                // Volumetric parcels share the Parcels wrapper; other MultiPatch shapes go inside
                // Surfaces.
                if (owner.contentType == "Parcels")
                    owner.StartElement("Parcels", null);
                else
                    owner.StartElement("Surfaces", null);
            }
        }

        /// <summary>
        /// Close elements enclosing shapes of a given type.
        /// </summary>
        internal static void EndSection(ref SectionContext _section)
        {
            var owner = _section.Owner;

            // Closes what StartSection opened for the same type and contentType; contentType and
            // hasCustomFields must not change between the two calls.
            if ((_section._type == DRAROVEL_ShapeType.Point) || (_section._type == DRAROVEL_ShapeType.MultiPoint))
            {
                if (!owner.hasCustomFields)
                    owner.EndElement("CgPoints");
            }
            else if (_section._type == DRAROVEL_ShapeType.Arc)
            {
                if (owner.contentType == "Contours")
                {
                    // Closing order is the reverse of the four elements opened for contours.
                    owner.EndElement("Contours");
                    owner.EndElement("SourceData");
                    owner.EndElement("Surface");
                    owner.EndElement("Surfaces");
                }
                else if (owner.contentType == "PlanFeatures")
                    owner.EndElement("PlanFeatures");
                else
                    owner.EndElement("Alignments");
            }
            else if (_section._type == DRAROVEL_ShapeType.Polygon)
            {
                owner.EndElement("Parcels");
            }
            else if (_section._type == DRAROVEL_ShapeType.MultiPatch)
            {
                if (owner.contentType == "Parcels")
                    owner.EndElement("Parcels");
                else
                    owner.EndElement("Surfaces");
            }
        }

        /// <summary>
        /// State of writing a single shape.
        /// </summary>
        internal struct ShapeWriteContext
        {
            /// <summary>
            /// Set in WriteShape from the shape's dimension; the contour branch turns it off so
            /// only 2D pairs are written.
            /// </summary>
            public bool is3D;
            /// <summary>
            /// Gives the static writers access to saxWriter.
            /// </summary>
            public KAB Owner;
        }

        /// <summary>
        /// State of writing shapes of a given type.
        /// </summary>
        internal struct SectionContext
        {
            /// <summary>
            /// Shape type of the pass; Unknown lets WriteLayer accept every type.
            /// </summary>
            public LorlaRel.RENNORIX.DRAROVEL_ShapeType _type;
            /// <summary>
            /// The exporter whose contentType, counter and hasCustomFields decide which wrapper is
            /// written.
            /// </summary>
            public KAB Owner;
            /// <summary>
            /// Target layer, used for field info, the coordinate system and the name of the contour
            /// Surface element.
            /// </summary>
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector Layer;
        }
    }
}
