/*
 * Holds one feature's attributes and geometry while it is built, and then outputs it. Attributes
 * are VpfColumnValue objects kept in a sorted string list keyed by each value's Name. Geometry is
 * either a single point list or an array of line parts, together with a shape type. Callers fill
 * it through Add_attr, the Assign methods and SetFeatType, and may pull in missing attributes from
 * another feature with Merge. They then render it as text with Dump or write it to a
 * DRAROVEL_FileVPF with Flush, and Clear and doDestroy free the attribute objects and coordinate
 * lists it holds.
 */
namespace Internal
{
    /// <summary>
    ///   VPF feature.
    /// </summary>
    internal class VPFFeature : LorlaRel.RTL.DRAROVEL_Object
    {
        /// <summary>
        /// Holds the attribute objects themselves, and Clear and doDestroy pass every stored object
        /// to FreeObject, so a value handed to Add_attr becomes the feature's to release.
        /// </summary>
        private LorlaRel.RTL.TStringList attrs;

        /// <summary>
        /// Null until AssignPointCoords runs; Dump and Flush skip it while it is null.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point3DList pointCoords;

        /// <summary>
        /// Each element is one line part. Dump and Flush skip null parts, and a null array counts
        /// as zero parts wherever it is read.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point3DList[] lineCoords;

        /// <summary>
        /// Starts as Unknown; Dump picks its text label from this value and Flush passes it to
        /// WVOR.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_ShapeType featType;

        /// <summary>
        ///   Destroy temporary objects.
        /// </summary>
        protected internal override void doDestroy()
        {
            int i;
            int count;
            VpfColumnValue attr;
            object obj;

            // Each attribute object is freed while the list that refers to it still exists; the
            // list itself is freed only afterwards.
            for (i = 0; i <= attrs.Count - 1; i++)
            {
                attr = attrs.get_Objects( i) as VpfColumnValue;
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                attr = (VpfColumnValue)obj;
            }

            obj = attrs;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            attrs = (LorlaRel.RTL.TStringList)obj;
            obj = pointCoords;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pointCoords = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)obj;

            // A null line array gives a count of zero, so the loop is skipped; otherwise every
            // part, including any null one, goes through FreeObject.
            count = (lineCoords != null) ? lineCoords.Length : 0;
            for (i = 0; i <= count - 1; i++)
            {
                obj = lineCoords[i];
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lineCoords[i] = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)obj;
            }

            base.doDestroy();
        }
        /// <summary>
        ///   Constructor.
        /// </summary>
        public VPFFeature()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            // The list is made sorted before anything is added, and Find in GetAttr, IsAttr and
            // Merge looks names up in it.
            attrs = new LorlaRel.RTL.TStringList();
            attrs.Sorted = true;
            pointCoords = null;
            lineCoords = null;
            featType = LorlaRel.RENNORIX.DRAROVEL_ShapeType.Unknown;
        }

        /// <summary>
        ///   Add an attribute.
        /// </summary>
        /// <param name="_value">
        ///   attribute value
        /// </param>
        public void Add_attr(VpfColumnValue _value)
        {
            // The value's Name becomes the key, and the list stores the object passed in, which
            // Clear and doDestroy later free.
            attrs.AddObject(_value.Name, _value);
        }

        /// <summary>
        ///   Find attribute value by name.
        /// </summary>
        /// <param name="_name">
        ///   attribute name
        /// </param>
        /// <returns>
        ///   attribute value
        /// </returns>
        public VpfColumnValue GetAttr(string _name)
        {
            int idx = 0;

            // idx is read only when Find returns true; an absent name gives null instead of an
            // exception.
            if (attrs.Find(_name, ref idx))
                return (VpfColumnValue)attrs.get_Objects( idx);
            else
                return null;
        }

        /// <summary>
        ///   Check if attribute exist.
        /// </summary>
        /// <param name="_name">
        ///   attribute name
        /// </param>
        /// <returns>
        ///   true if exist
        /// </returns>
        public bool IsAttr(string _name)
        {
            int idx = 0;

            // Same lookup as GetAttr, but it reports only whether the name is present and never
            // touches the stored object.
            return attrs.Find(_name, ref idx);
        }

        /// <summary>
        ///   Assign coordinates.
        /// </summary>
        /// <param name="_coords">
        ///   coordinates
        /// </param>
        public void AssignPointCoords(LorlaRel.RENNORIX.DRAROVEL_Point3DList _coords)
        {
            int i;

            // Builds a fresh list and adds each element of _coords to it, so the caller's list
            // object stays with the caller.
            pointCoords = new LorlaRel.RENNORIX.DRAROVEL_Point3DList();
            for (i = 0; i <= _coords.Count - 1; i++)
                pointCoords.Add(_coords[i]);
        }

        /// <summary>
        ///   Assign coordinates.
        /// </summary>
        /// <param name="_coords">Coordinates</param>
        public void AssignLineCoords(LorlaRel.RENNORIX.DRAROVEL_Point3DList[] _coords)
        {
            // Stores the caller's array itself rather than a copy, and from then on Clear and
            // doDestroy free the lists inside it.
            lineCoords = _coords;
        }

        /// <summary>
        ///   Set feature type.
        /// </summary>
        /// <param name="_type">Type </param>
        public void SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType _type)
        {
            featType = _type;
        }

        /// <summary>
        ///   Merge features.
        /// </summary>
        /// <param name="_feature">
        ///   source feature
        /// </param>
        public void Merge(VPFFeature _feature)
        {
            int a;
            int idx = 0;

            // A null source leaves this feature unchanged.
            if (_feature == null)
                return;
            // An attribute already present in this feature wins. The source only adds names that
            // are missing here, and each added object comes from CreateCopy on the source object, not
            // the object itself.
            for (a = 0; a <= _feature.attrs.Count - 1; a++)
                if (!attrs.Find(_feature.attrs[a], ref idx))
                    attrs.AddObject(_feature.attrs[a], (_feature.attrs.get_Objects(a) as VpfColumnValue).CreateCopy());
        }

        /// <summary>
        ///   Clear all data.
        /// </summary>
        public void Clear()
        {
            int i;
            int count;
            VpfColumnValue attr;
            object obj;

            // Frees the same objects as doDestroy, but it empties the attribute list instead of
            // freeing it, so the feature can be filled again.
            for (i = 0; i <= attrs.Count - 1; i++)
            {
                attr = attrs.get_Objects( i) as VpfColumnValue;
                obj = attr;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                attr = (VpfColumnValue)obj;
            }

            attrs.Clear();
            obj = pointCoords;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pointCoords = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)obj;

            count = (lineCoords != null) ? lineCoords.Length : 0;
            for (i = 0; i <= count - 1; i++)
            {
                obj = lineCoords[i];
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                lineCoords[i] = (LorlaRel.RENNORIX.DRAROVEL_Point3DList)obj;
            }
        }

        /// <summary>
        ///   Serialize feature.
        /// </summary>
        /// <returns>string</returns>
        public string Dump()
        {
            int i;
            int count;
            string str = "";

            // Output layout: each attribute's GetEquation text followed by "| " on one line, then
            // a label for featType, then ", coords:" and one line per point. Two attributes and a
            // Point feature with one coordinate give the two equations, the line "Point feature,
            // coords:" and a single "X Y" line.
            for (i = 0; i <= attrs.Count - 1; i++)
                str += ((VpfColumnValue)attrs.get_Objects(i)).GetEquation() + "| ";
            str += "\r\n";
            if (featType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point)
                str += "Point feature";
            else if (featType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPoint)
                str += "MultiPoint feature";
            else if (featType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc)
                str += "Line feature";
            else if (featType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon)
                str += "Polygon feature";
            else if (featType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Complex)
                str += "Complex feature";
            else
                str += "Unknown feature";
            str += ", coords:\r\n";
            // Point coordinates come before the line parts, and null parts are left out.
            if (pointCoords != null)
                Dump(pointCoords, ref str);

            count = (lineCoords != null) ? lineCoords.Length : 0;
            for (i = 0; i <= count - 1; i++)
            {
                if (lineCoords[i] != null)
                    Dump(lineCoords[i], ref str);
            }

            return str;
        }

        /// <summary>
        ///   Flushing feature buffers.
        /// </summary>
        /// <param name="_feature">
        ///   destination layer
        /// </param>
        public void Flush(LorlaRel.RENNORIX.DRAROVEL_FileVPF _feature)
        {
            VpfColumnValue attr;
            int part, i;

            // The shape type and an XY dimension go first. The point list and each non-null line
            // part are each opened with gVOt and then fed point by point through XVOo, in the same
            // order that Dump prints them.
            _feature.WVOR(featType, LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY);
            if (pointCoords != null)
            {
                _feature.gVOt();
                for (i = 0; i <= pointCoords.Count - 1; i++)
                    _feature.XVOo(pointCoords[i]);
            }
            // When lineCoords is null the bound evaluates to -1, so the body never indexes a null
            // array.
            for (part = 0; part <= ((lineCoords != null) ? lineCoords.Length : 0) - 1; part++)
            {
                if (lineCoords[part] != null)
                {
                    _feature.gVOt();
                    for (i = 0; i <= lineCoords[part].Count - 1; i++)
                        _feature.XVOo(lineCoords[part][i]);
                }
            }

            // Attributes are written after the geometry, once BVOP has been called. Each one
            // passes its name, the result of GetFieldType and its value.
            _feature.BVOP();
            for (part = 0; part <= attrs.Count - 1; part++)
            {
                attr = (VpfColumnValue)attrs.get_Objects( part);
                _feature.rVOr(attr.Name, attr.GetFieldType(), attr.Value);
            }
        }

        /// <summary>
        /// Appends one line per point, with X and Y formatted by DotFloatToStr, joined by a space
        /// and ended by CRLF; Z is not written.
        /// </summary>
        internal static void Dump(LorlaRel.RENNORIX.DRAROVEL_Point3DList _coords, ref string _str)
        {
            int i;

            for (i = 0; i <= _coords.Count - 1; i++)
                _str = _str + LorlaRel.RTL.__Global.DotFloatToStr(_coords[i].X) + " " +
                    LorlaRel.RTL.__Global.DotFloatToStr(_coords[i].Y) + "\r\n";
        }
    }
}
