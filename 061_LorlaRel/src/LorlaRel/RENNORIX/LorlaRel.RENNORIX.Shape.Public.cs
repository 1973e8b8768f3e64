namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using LorlaRel.RTL;

    #region T_Shape

    /// <summary>
    /// Instant LorlaRel_RENNORIX componenet to manipulate vector shapes. Represents a single shape
    /// that carriers a geometry (single or multipart) and additional shape parameters.
    /// Please note, that you should not create instances of this class manually.
    /// </summary>
    public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract
    {
        #region public

        #region Geometric operations

            /// <summary>
            /// Compare shapes and copy coordinates of the second shape to
            /// the first one in order to make geometries sharing
            /// the common border.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be matched and combined with first shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Combine(
                DRAROVEL_Shape _shape,
                DRAROVEL_TopologyCombineType _operation,
                bool _returnnewobj
            )
            {
                DRAROVEL_Topology o;
                DRAROVEL_Shape shpr;
                object obj;

                o = new DRAROVEL_Topology();
                shpr = default(DRAROVEL_Shape);
                try
                {
                    shpr = o.Combine(this, _shape, _operation);
                }
                finally
                {
                    // The topology helper is freed before the result is handled, on both the
                    // success and failure paths.
                    obj = o;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    // In-place mode copies the result's geometry into this shape and frees the
                    // result, so the caller gets this shape back and owns nothing new.
                    if (!_returnnewobj)
                    {
                        // With _returnnewobj true, the caller owns the returned shape, which may
                        // be null.
                        if (shpr != null)
                        {
                            CopyGeometry(shpr);
                            obj = shpr;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                        else
                        {
                            // A null result (nothing produced or failure) clears this shape rather
                            // than leaving the old geometry.
                            Reset();
                        }

                        shpr = (DRAROVEL_Shape)this;
                    }
                }

                return shpr;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// Shape merges allow topological polygons be merged. For example, create new parent shapes from topological child shapes. Two polygons
            /// are combined only if they also have the matching borders. For user shapes (which do not represent topological primitives), union and
            /// symmetrical difference operation produces the same results.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Union(
                DRAROVEL_Shape _shape
            )
            {
                DRAROVEL_Shape result;

                // The one-argument form always returns a new object and leaves this shape
                // unchanged.
                result = Union(_shape, true);

                return result;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// Shape merges allow topological polygons be merged. For example, create new parent shapes from topological child shapes. Two polygons
            /// are combined only if they also have the matching borders. For user shapes (which do not represent topological primitives), union and
            /// symmetrical difference operation produces the same results.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <param name="_returnnewobj">
            /// false if first shape is to be replaced by new shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Union(
                DRAROVEL_Shape _shape,
                bool _returnnewobj
            )
            {
                DRAROVEL_Topology o;
                DRAROVEL_Shape shpr;
                object obj;

                o = new DRAROVEL_Topology();
                shpr = default(DRAROVEL_Shape);
                try
                {
                    shpr = o.Combine(this, _shape, DRAROVEL_TopologyCombineType.Union);
                }
                finally
                {
                    obj = o;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    // In-place mode: this shape takes the union geometry, or becomes empty when
                    // there is none, and is returned.
                    if (!_returnnewobj)
                    {
                        if (shpr != null)
                        {
                            CopyGeometry(shpr);
                            obj = shpr;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                        else
                        {
                            Reset();
                        }

                        shpr = (DRAROVEL_Shape)this;
                    }
                }

                return shpr;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// Shape combine allow topological polygons be combined. Two polygons
            /// are combined only if they have at least one intersection part. For user
            /// shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Intersection(
                DRAROVEL_Shape _shape
            )
            {
                DRAROVEL_Shape result;

                // The one-argument form returns a new shape; this shape is unchanged.
                result = Intersection(_shape, true);

                return result;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// Shape combine allow topological polygons be combined. Two polygons
            /// are combined only if they have at least one intersection part. For user
            /// shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <param name="_returnnewobj">
            /// false if first shape is to be replaced by new shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Intersection(
                DRAROVEL_Shape _shape,
                bool _returnnewobj
            )
            {
                DRAROVEL_Topology o;
                DRAROVEL_Shape shpr;
                object obj;

                o = new DRAROVEL_Topology();
                shpr = default(DRAROVEL_Shape);
                try
                {
                    shpr = o.Combine(this, _shape, DRAROVEL_TopologyCombineType.Intersection);
                }
                finally
                {
                    obj = o;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    // In-place mode: this shape takes the intersection geometry, or is cleared
                    // when there is no result.
                    if (!_returnnewobj)
                    {
                        if (shpr != null)
                        {
                            CopyGeometry(shpr);
                            obj = shpr;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                        else
                        {
                            Reset();
                        }

                        shpr = (DRAROVEL_Shape)this;
                    }
                }

                return shpr;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// The difference operation between polygons produces a new polygon with the
            /// exterior boundary of the first geometry. Interior boundaries in the result
            /// are created both from the interior boundaries of the first geometry inside the
            /// exterior of the second geometry and from the parts of the exterior and
            /// interior of the second geometry in the interior of the first.
            /// For user shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Difference(
                DRAROVEL_Shape _shape
            )
            {
                DRAROVEL_Shape result;

                // The one-argument form returns a new shape; this shape is unchanged.
                result = Difference(_shape, true);

                return result;
            }

            /// <summary>
            /// Combines shape with the second shape.
            /// The difference operation between polygons produces a new polygon with the
            /// exterior boundary of the first geometry. Interior boundaries in the result
            /// are created both from the interior boundaries of the first geometry inside the
            /// exterior of the second geometry and from the parts of the exterior and
            /// interior of the second geometry in the interior of the first.
            /// For user shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <param name="_shape">
            /// second shape to be combined with first shape
            /// </param>
            /// <param name="_returnnewobj">
            /// false if first shape is to be replaced by new shape
            /// </param>
            /// <returns>
            /// self after combine operation
            /// </returns>
            public DRAROVEL_Shape Difference(
                DRAROVEL_Shape _shape,
                bool _returnnewobj
            )
            {
                DRAROVEL_Topology o;
                DRAROVEL_Shape shpr;
                object obj;

                o = new DRAROVEL_Topology();
                shpr = default(DRAROVEL_Shape);
                try
                {
                    shpr = o.Combine(this, _shape, DRAROVEL_TopologyCombineType.Difference);
                }
                finally
                {
                    obj = o;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    // In-place mode: this shape takes the difference geometry, or is cleared when
                    // there is no result.
                    if (!_returnnewobj)
                    {
                        if (shpr != null)
                        {
                            CopyGeometry(shpr);
                            obj = shpr;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                        else
                        {
                            Reset();
                        }

                        shpr = (DRAROVEL_Shape)this;
                    }
                }

                return shpr;
            }

            /// <summary>
            /// Returns self with symmetrical difference of
            /// combined input geometries.
            /// The symmetrical difference between polygons produces a new polygon with the
            /// exterior boundary of the first geometry. Interior boundaries in the result
            /// are created both from the exterior and interior of the first geometry in the
            /// exterior of the second geometry and from the parts of the exterior and
            /// interior of the second geometry contained in the interior of the first. For
            /// user shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <returns>
            /// self with symmetrical difference of combined input geometries
            /// </returns>
            public DRAROVEL_Shape SymmetricalDifference(
                DRAROVEL_Shape _shape
            )
            {
                DRAROVEL_Shape result;
                // The one-argument form returns a new shape; this shape is unchanged.
                result = SymmetricalDifference(_shape, true);
                return result;
            }

            /// <summary>
            /// Returns self with symmetrical difference of
            /// combined input geometries.
            /// The symmetrical difference between polygons produces a new polygon with the
            /// exterior boundary of the first geometry. Interior boundaries in the result
            /// are created both from the exterior and interior of the first geometry in the
            /// exterior of the second geometry and from the parts of the exterior and
            /// interior of the second geometry contained in the interior of the first. For
            /// user shapes (which do not represent topological primitives) behavior is
            /// the same as for union method.
            /// </summary>
            /// <param name="_returnnewobj">
            /// false if first shape is to be replaced by new shape
            /// </param>
            /// <returns>
            /// self with symmetrical difference of combined input geometries
            /// </returns>
            public DRAROVEL_Shape SymmetricalDifference(
                DRAROVEL_Shape _shape,
                bool _returnnewobj
            )
            {
                DRAROVEL_Topology o;
                DRAROVEL_Shape shpr;
                object obj;

                o = new DRAROVEL_Topology();
                shpr = default(DRAROVEL_Shape);
                try
                {
                    shpr = o.Combine(this, _shape, DRAROVEL_TopologyCombineType.SymmetricalDifference);
                }
                finally
                {
                    obj = o;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    // In-place mode: this shape takes the symmetrical-difference geometry, or is
                    // cleared when there is no result.
                    if (!_returnnewobj)
                    {
                        if (shpr != null)
                        {
                            CopyGeometry(shpr);
                            obj = shpr;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                        else
                        {
                            Reset();
                        }

                        shpr = (DRAROVEL_Shape)this;
                    }
                }

                return shpr;
            }

        #endregion

        #region Import shape from WKT etc.

            /// <summary>
            /// Create new shape from Extended well-Known Text.
            /// </summary>
            /// <param name="_ewkt">
            /// Extended well-known text
            /// </param>
            /// <returns>
            /// shape created from WKT
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromEWKT(
                string _ewkt
            )
            {
                DRAROVEL_Shape result;

                // The new shape is bound to this shape's layer; the other factory arguments are
                // left at their neutral values.
                result = DRAROVEL_GeometryFactory.GisCreateShapeFromEWKT(_ewkt, null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from extended well-known binary.
            /// </summary>
            /// <param name="_ewkb">
            /// extended well-known binary
            /// </param>
            /// <returns>
            /// shape created from EWKB
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromEWKB(
                object _ewkb
            )
            {
                DRAROVEL_Shape result;

                // The new shape is bound to this shape's layer.
                result = DRAROVEL_GeometryFactory.GisCreateShapeFromEWKB(_ewkb,
                    null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from Well-Known Text.
            /// </summary>
            /// <param name="_wkt">
            /// Well-known text
            /// </param>
            /// <returns>
            /// shape created from WKT
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromWKT(
                String _wkt
            ) 
            {
                DRAROVEL_Shape result;

                result = DRAROVEL_GeometryFactory.GisCreateShapeFromWKT(_wkt, null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from Well-known binary.
            /// </summary>
            /// <param name="_wkb">
            /// well-known binary
            /// </param>
            /// <returns>
            /// shape created from WKB
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromWKB(
                object _wkb
            )
            {
                DRAROVEL_Shape result;

                result = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(_wkb,
                    null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from GDO geometry.
            /// </summary>
            /// <param name="_gdo">
            /// geometry to be processed
            /// (GDO structure)
            /// </param>
            /// <returns>
            /// shape created from GDO
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromGDO(
                Object _gdo
            )
            {
                DRAROVEL_Shape result;

                result = DRAROVEL_GeometryFactory.GisCreateShapeFromGDO(_gdo,
                    null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from Json text.
            /// </summary>
            /// <param name="_json">
            /// Json text to be process
            /// </param>
            /// <returns>
            /// shape created from JSON text
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromJSON(
                String _json
            )
            {
                DRAROVEL_Shape result;

                result = DRAROVEL_GeometryFactory.GisCreateShapeFromJSON(_json,
                    null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Create new shape from GML text.
            /// </summary>
            /// <param name="_gml">
            /// GML text to be process
            /// </param>
            /// <returns>
            /// shape created from GML text
            /// </returns>
            public virtual DRAROVEL_Shape CreateFromGML(
                String _gml
            ) 
            {
                DRAROVEL_Shape result;

                result = DRAROVEL_GeometryFactory.GisCreateShapeFromGML(_gml,
                    null, null, false, -1, this.Layer);

                return result;
            }

            /// <summary>
            /// Import shape from Recommended Ext.WKT.
            /// </summary>
            /// <param name="_ewkt">
            /// Extended well-known text
            /// </param>
            public virtual void ImportFromEWKT(
                String _ewkt
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int k;
                int n;
                object obj;

                src = CreateFromEWKT(_ewkt);

                // The source is locked for projection so its points are read as parsed, without
                // reprojection.
                src.Lock(DRAROVEL_Lock.Projection);
                if (ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    // For polygons the last vertex of each ring is skipped (part size minus 2 as
                    // the last index), because WKT repeats the first point to close a ring. Other
                    // types copy every vertex.
                    k = 2;
                }
                else
                {
                    k = 1;
                }
                try
                {
                    // The current geometry is cleared before import, so if the parsed type does
                    // not match, the shape is left empty.
                    Reset();
                    // A complex shape is rebuilt wholesale from the source, keeping this shape's
                    // Uid, layer and dimension.
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        // Only a source of the same type is copied part by part. A mismatched type
                        // is ignored, leaving the shape empty after Reset.
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int l = src.GetPartSize(j) - k;
                                    i = 0;
                                    if (i <= l)
                                    {
                                        l++;
                                        do
                                        {
                                            // The 3D flag of this shape, not of the source,
                                            // decides whether Z is carried over.
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != l);
                                    }

                                    j++;
                                } while (j != n);
                            }
                        }
                    }
                }
                finally
                {
                    // The temporary source is unlocked and freed even if copying throws.
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

            /// <summary>
            /// Import shape from EWKB.
            /// </summary>
            /// <param name="_ewkb">
            /// Extended well-known binary
            /// </param>
            public virtual void ImportFromEWKB(
                ref Object _ewkb
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int n;
                object obj;

                src = CreateFromEWKB(_ewkb);

                src.Lock(DRAROVEL_Lock.Projection);
                // Unlike the WKT, JSON and GML imports, this one also locks this shape for
                // projection, and unlocks it last in finally. Every vertex is copied, with no
                // ring-closing point dropped.
                Lock(DRAROVEL_Lock.Projection);
                try
                {
                    Reset();
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int k = src.GetPartSize(j) - 1;
                                    i = 0;
                                    if (i <= k)
                                    {
                                        k++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != k);
                                    }

                                    j++;
                                } while (j != n);
                            }
                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    Unlock();
                }
            }

            /// <summary>
            /// Import shape from WKT.
            /// </summary>
            /// <param name="_wkt">
            /// Well-known text
            /// </param>
            public virtual void ImportFromWKT(
                String _wkt
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int k;
                int n;
                object obj;

                src = CreateFromWKT(_wkt);

                src.Lock(DRAROVEL_Lock.Projection);
                // Same rule as the EWKT import: polygon rings drop their repeated closing point.
                if (ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    k = 2;
                }
                else
                {
                    k = 1;
                }
                try
                {
                    Reset();

                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {

                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int l = src.GetPartSize(j) - k;
                                    i = 0;
                                    if (i <= l)
                                    {
                                        l++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != l);
                                    }

                                    j++;
                                } while (j != n);
                            }

                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

            /// <summary>
            /// Import shape from WKB.
            /// </summary>
            /// <param name="_wkb">
            /// well-Known Binary
            /// </param>
            public virtual void ImportFromWKB(
                ref Object _wkb
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int n;
                object obj;

                src = CreateFromWKB(_wkb);

                src.Lock(DRAROVEL_Lock.Projection);
                // This shape is locked for projection too, and released after the source is freed.
                Lock(DRAROVEL_Lock.Projection);
                try
                {
                    Reset();
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int k = src.GetPartSize(j) - 1;
                                    i = 0;
                                    if (i <= k)
                                    {
                                        k++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != k);
                                    }

                                    j++;
                                } while (j != n);
                            }

                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    Unlock();
                }
            }

            /// <summary>
            /// Import shape from GDO.
            /// </summary>
            /// <param name="_gdo">
            /// Genera data object
            /// </param>
            public virtual void ImportFromGDO(
                ref Object _gdo
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int n;
                object obj;

                src = CreateFromGDO(_gdo);

                src.Lock(DRAROVEL_Lock.Projection);
                // This shape is locked for projection as well as the source, and released last.
                Lock(DRAROVEL_Lock.Projection);
                try
                {
                    Reset();
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int k = src.GetPartSize(j) - 1;
                                    i = 0;
                                    if (i <= k)
                                    {
                                        k++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != k);
                                    }

                                    j++;
                                } while (j != n);
                            }

                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    Unlock();
                }
            }

            /// <summary>
            /// Import shape from VAR value.
            /// </summary>
            /// <param name="_var">
            /// binary value from DRAROVEL_DataSource.ExportExtraData()
            /// </param>
            public virtual void ImportFromVAR(
                ref Object _var
            )
            {
                int off;
                DRAROVEL_Bytes buffer;
                object obj;

                off = 0;

                // The bytes are read from offset 0. If _var is not a byte array, the cast yields
                // null.
                buffer = new DRAROVEL_Bytes(_var as byte[], off);
                try
                {
                    // Geometry comes only from the byte buffer (no source shape); Uid, layer and
                    // dimension are kept.
                    Recreate(null, buffer, false, this.Uid, this.Layer, this.Dimension);
                }
                finally
                {
                    obj = buffer;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

            /// <summary>
            /// Import shape from JSON.
            /// </summary>
            /// <param name="_json">
            /// JSON data
            /// </param>
            public virtual void ImportFromJSON(
                String _json
            )
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int n;
                object obj;

                src = CreateFromJSON(_json);

                src.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    // Every vertex of each part is copied, so a closing point stays in place,
                    // unlike the WKT polygon path.
                    Reset();
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int k = src.GetPartSize(j) - 1;
                                    i = 0;
                                    if (i <= k)
                                    {
                                        k++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != k);
                                    }

                                    j++;
                                } while (j != n);
                            }

                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

            /// <summary>
            /// Import shape from GML.
            /// </summary>
            /// <param name="_gml">
            /// GML data
            /// </param>
            public virtual void ImportFromGML(
                String _gml
            ) 
            {
                DRAROVEL_Shape src;
                int i;
                int j;
                int n;
                object obj;

                src = CreateFromGML(_gml);

                src.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    // As with JSON, all vertices are copied and only this source shape is locked.
                    Reset();
                    if (ShapeType == DRAROVEL_ShapeType.Complex)
                    {
                        Recreate(src, null, false, this.Uid, this.Layer, this.Dimension);
                    }
                    else
                    {
                        if (__Global.IsSameType(src, this))
                        {
                            n = src.GetNumParts() - 1;
                            j = 0;
                            if (j <= n)
                            {
                                n++;
                                do
                                {
                                    AddPart();
                                    int k = src.GetPartSize(j) - 1;
                                    i = 0;
                                    if (i <= k)
                                    {
                                        k++;
                                        do
                                        {
                                            if (FShape3D)
                                            {
                                                AddPoint3D(src.GetPoint3D(j, i));
                                            }
                                            else
                                            {
                                                AddPoint(src.GetPoint(j, i));
                                            }

                                            i++;
                                        } while (i != k);
                                    }

                                    j++;
                                } while (j != n);
                            }

                        }
                    }
                }
                finally
                {
                    src.Unlock();
                    obj = src;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }


        #endregion

        #region Shape Utilities

            /// <summary>
            /// Prepare contour.
            /// </summary>
            /// <param name="_size">
            /// size of the bitmap
            /// </param>
            /// <param name="_outline">
            /// true if outline style shoud be applied
            /// </param>
            /// <param name="_pixels">
            /// pixels to paint
            /// </param>
            /// <param name="_scale">
            /// scale of the map
            /// </param>
            /// <param name="_offset">
            /// offset of the map
            /// </param>
            public void PrepareContourInternal(
                int _size,
                bool _outline,
                ref int[] _pixels,
                ref double _scale,
                ref Point _offset
            )
            {
                DRAROVEL_Bitmap bmp;
                int[] ints;
                int i;
                object obj;

                ints = null;
                // A scale of 0 on return tells the caller nothing was drawn: either no native
                // bitmap factory exists or the shape produced no drawing.
                _scale = 0;

                if (__Global.NativeBitmapFactory == null)
                {
                    return;
                }

                bmp = new DRAROVEL_Bitmap(_size, _size);
                try
                {
                    bmp.DrawShape(this, _outline, ref _scale, ref _offset);
                    // The drawing step signals "nothing drawn" with a scale of 0. In that case
                    // _pixels is left as it was.
                    if (_scale == 0)
                    {
                        return;
                    }
                    // The pixels are read as ARGB with rows ordered downward and not written back,
                    // so unlocking leaves the bitmap unchanged.
                    bmp.LockPixels(ref ints, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Down);
                    try
                    {
                        i = _size * _size;
                        // The output is sized to the full square bitmap, _size × _size; for
                        // example, 64 gives 4096 entries. Only ints.Length values are copied into
                        // it.
                        Array.Resize(ref _pixels, i);
                        i = ints.Length;
                        Array.Copy(ints, 0, _pixels, 0, i);
                    }
                    finally
                    {
                        bmp.UnlockPixels();
                    }
                }
                finally
                {
                    obj = bmp;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

        #endregion

        #region Transformation

            /// <summary>
            /// Transform self by the given 3x3 matrix and translation vector.
            /// </summary>
            /// <param name="_origin">
            /// origin of the transformation
            /// </param>
            /// <param name="_m11">
            /// transformation coefficient; column1 x row1
            /// </param>
            /// <param name="_m12">
            /// transformation coefficient; colum2 x row1
            /// </param>
            /// <param name="_m13">
            /// transformation coefficient; column3 x row1
            /// </param>
            /// <param name="_m21">
            /// transformation coefficient; colum1 x row2
            /// </param>
            /// <param name="_m22">
            /// transformation coefficient; colum2 x row2
            /// </param>
            /// <param name="_m23">
            /// transformation coefficient; colum3 x row2
            /// </param>
            /// <param name="_m31">
            /// transformation coefficient; colum1 x row3
            /// </param>
            /// <param name="_m32">
            /// transformation coefficient; colum2 x row3
            /// </param>
            /// <param name="_m33">
            /// transformation of coefficient; colum3 x row3
            /// </param>
            /// <param name="_dx">
            /// translation of vector x (last column)
            /// </param>
            /// <param name="_dy">
            /// translation of vector y (last column)
            /// </param>
            /// <param name="_dz">
            /// translation of vector z (last column)
            /// </param>
            /// <returns>
            /// DRAROVEL_Shape transform
            /// </returns>
            public DRAROVEL_Shape Transform(
                DRAROVEL_Point3D _origin,
                double _m11,
                double _m12,
                double _m13,
                double _m21,
                double _m22,
                double _m23,
                double _m31,
                double _m32,
                double _m33,
                double _dx,
                double _dy,
                double _dz
            )
            {
                DRAROVEL_Shape result;

                // The short form always transforms a copy and leaves this shape unchanged.
                result = Transform(_origin,
                    _m11, _m12, _m13,
                    _m21, _m22, _m23,
                    _m31, _m32, _m33,
                    _dx, _dy, _dz,
                    true
                );

                return result;
            }

            /// <summary>
            /// Transform self by the given 3x3 matrix and translation vector.
            /// </summary>
            /// <param name="_origin">
            /// origin of the transformation
            /// </param>
            /// <param name="_m11">
            /// transformation coefficient; column1 x row1
            /// </param>
            /// <param name="_m12">
            /// transformation coefficient; colum2 x row1
            /// </param>
            /// <param name="_m13">
            /// transformation coefficient; column3 x row1
            /// </param>
            /// <param name="_m21">
            /// transformation coefficient; colum1 x row2
            /// </param>
            /// <param name="_m22">
            /// transformation coefficient; colum2 x row2
            /// </param>
            /// <param name="_m23">
            /// transformation coefficient; colum3 x row2
            /// </param>
            /// <param name="_m31">
            /// transformation coefficient; colum1 x row3
            /// </param>
            /// <param name="_m32">
            /// transformation coefficient; colum2 x row3
            /// </param>
            /// <param name="_m33">
            /// transformation of coefficient; colum3 x row3
            /// </param>
            /// <param name="_dx">
            /// translation of vector x (last column)
            /// </param>
            /// <param name="_dy">
            /// translation of vector y (last column)
            /// </param>
            /// <param name="_dz">
            /// translation of vector z (last column)
            /// </param>
            /// <param name="_returnnewobj">
            /// false if first shape is to be replaced by new shape
            /// </param>
            /// <returns>
            /// DRAROVEL_Shape transform
            /// </returns>
            public DRAROVEL_Shape Transform(
                DRAROVEL_Point3D _origin,
                double _m11,
                double _m12,
                double _m13,
                double _m21,
                double _m22,
                double _m23,
                double _m31,
                double _m32,
                double _m33,
                double _dx,
                double _dy,
                double _dz,
                bool _returnnewobj
            )
            {
                DRAROVEL_Shape.TransformMatrix3D t;
                DRAROVEL_Shape a;
                DRAROVEL_Shape shape;
                int j;
                int i;
                int k;
                int n;
                object obj;

                // The coefficients are copied into a single structure so each vertex transform
                // gets them by reference instead of as twelve arguments.
                t = default(DRAROVEL_Shape.TransformMatrix3D);
                t._origin = _origin;
                t._m11 = _m11;
                t._m21 = _m21;
                t._m31 = _m31;
                t._dx = _dx;
                t._m12 = _m12;
                t._m22 = _m22;
                t._m32 = _m32;
                t._dy = _dy;
                t._m13 = _m13;
                t._m23 = _m23;
                t._m33 = _m33;
                t._dz = _dz;

                if (_returnnewobj)
                {
                    shape = CreateCopy();
                }
                else
                {
                    shape = MakeEditable();
                }

                // The points are read from a copy because shape.Reset clears the very geometry
                // being transformed. With _returnnewobj false, shape is this shape's editable
                // form, so the transform happens in place.
                a = (shape.CreateCopy());
                try
                {
                    shape.Reset();
                    // The extent is locked while the points are re-added, then unlocked in
                    // finally.
                    shape.Lock(DRAROVEL_Lock.Extent);
                    try
                    {
                        j = a.GetNumParts() - 1;
                        i = 0;
                        if (i <= j)
                        {
                            j++;
                            do
                            {
                                shape.AddPart();
                                n = a.GetPartSize(i) - 1;
                                k = 0;
                                if (k <= n)
                                {
                                    n++;
                                    do
                                    {
                                        // Every vertex goes through the 3D form. Parts and vertex
                                        // order are kept; only the coordinates change.
                                        shape.AddPoint3D(TransformPoint3D(ref t, a.GetPoint3D(i, k)));
                                        k++;
                                    } while (k != n);
                                }
                                ++i;
                            } while (i != j);
                        }
                    }
                    finally
                    {
                        shape.Unlock();
                    }
                }
                finally
                {
                    obj = a;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }

                return shape;
            }

        #endregion

        #region Arc Tools

            /// <summary>
            /// Create arc centered at _center with radius of _radius starting at _start angle and ending at _stop angle. Rotate arc around its center by _rotation.
            /// </summary>
            /// <param name="_center">
            /// arc center
            /// </param>
            /// <param name="_radiusA">
            /// a semi-axis of the ellipse (X axis)
            /// </param>
            /// <param name="_radiusB">
            /// b semi-axis of the ellipse (Y axis)
            /// </param>
            /// <param name="_start">
            /// starting angle
            /// </param>
            /// <param name="_stop">
            /// ending angle
            /// </param>
            /// <param name="_rotation">
            /// rotation angle
            /// </param>
            public void StrokeArc(
                DRAROVEL_Point3D _center,
                double _radiusA,
                double _radiusB,
                double _start,
                double _stop,
                double _rotation
            )
            {
                // The default resolution is 360 segments per full turn.
                this.StrokeArc(_center, _radiusA, _radiusB, _start, _stop, _rotation, 360);
            }

            /// <summary>
            /// Create arc centered at _center with radius of _radius starting at _start angle and ending at _stop angle. Rotate arc around its center by _rotation.
            /// </summary>
            /// <param name="_center">
            /// arc center
            /// </param>
            /// <param name="_radiusA">
            /// a semi-axis of the ellipse (X axis)
            /// </param>
            /// <param name="_radiusB">
            /// b semi-axis of the ellipse (Y axis)
            /// </param>
            /// <param name="_start">
            /// starting angle
            /// </param>
            /// <param name="_stop">
            /// ending angle
            /// </param>
            /// <param name="_rotation">
            /// rotation angle
            /// </param>
            /// <param name="_segments">
            /// number of segments to stroke the arc
            /// </param>
            public void StrokeArc(
                DRAROVEL_Point3D _center,
                double _radiusA,
                double _radiusB,
                double _start,
                double _stop,
                double _rotation,
                int _segments
            )
            {
                int i;
                int step;
                double th;
                double d;
                double dt;
                double sin_fi;
                double cos_fi;
                bool lck;
                double sin_th;
                double cos_th;

                DRAROVEL_Point3D pt = default(DRAROVEL_Point3D);
                sin_th = 0;
                cos_th = 0;
                sin_fi = 0;
                cos_fi = 0;

                // The extent is locked only when the caller has no lock already, so the Unlock in
                // finally never releases a caller's lock.
                lck = (FLock == DRAROVEL_Lock.None);
                if (lck)
                {
                    Lock(DRAROVEL_Lock.Extent);
                }
                try
                {
                    // Points go into the last part; a part is created only when the shape has
                    // none.
                    if (GetNumParts() == 0)
                    {
                        AddPart();
                    }
                    
                    // The rotation is negated before use; the point formulas below depend on that
                    // sign.
                    LorlaRel.RTL.__Global.SinCos(-_rotation, ref sin_fi, ref cos_fi);
                    d = _stop - _start;
                    if (d > 0)
                    {
                        // Adding 4π before reducing modulo 2π keeps the argument positive, so the
                        // sweep comes out in the range the reduction gives for positive input.
                        // Example: start 0, stop π/2 gives π/2 + 4π, which reduces to π/2. A
                        // negative difference uses -4π so the sweep keeps its clockwise sign.
                        dt = ((_stop - _start) + (4 * Math.PI)) % (2 * Math.PI);
                    }
                    else
                    {
                        dt = ((_stop - _start) - (4 * Math.PI)) % (2 * Math.PI);
                    }
                    // When stop and start differ by a whole multiple of 2π, the reduction gives 0;
                    // that case is treated as a full circle rather than an empty arc.
                    if ((dt == 0) && (_stop != _start))
                    {
                        dt = 2 * Math.PI;
                    }

                    // The segment count is proportional to the share of a full turn the arc
                    // covers. Example: a quarter turn with 360 segments gives 90 steps. At least 4
                    // are always used so tiny arcs still get a shape.
                    i = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Abs(dt) / (2 * Math.PI) * _segments);
                    i = LorlaRel.RTL.__Global.Max(4, i);
                    dt = dt / i;
                    th = _start;
                    // The loop includes i, so i segments produce i + 1 points, with both the start
                    // and end angles present.
                    for (step = 0; step <= i; step++)
                    {
                        LorlaRel.RTL.__Global.SinCos(th, ref sin_th, ref cos_th);
                        // Rotates the ellipse point (a·cos θ, b·sin θ) by -_rotation around the
                        // centre. The sign of the Y term follows from passing -_rotation to
                        // SinCos. Z stays at the centre's Z, so the arc is flat.
                        pt.Y = -_radiusB * sin_th * cos_fi + _radiusA * cos_th * sin_fi + _center.Y;
                        pt.X = _radiusA * cos_th * cos_fi + _radiusB * sin_th * sin_fi + _center.X;
                        pt.Z = _center.Z;
                        AddPoint3D(pt);
                        th += dt;
                    }
                }
                finally
                {
                    if (lck)
                    {
                        Unlock();
                    }
                }
            }
            #endregion

        #region other functions

            /// <summary>
            /// Change Rings orientation from CW to CCW or opposite.
            /// </summary>
            /// <param name="_part">
            /// Ring to be changed.
            /// </param>
            public void ChangeWinding(
                int _part
            )
            {
                int numparts;
                DRAROVEL_Shape shpr;
                int i;
                int k;
                int j;
                int n;
                object obj;

                // An empty shape or an out-of-range part index leaves the shape untouched and
                // quietly returns.
                if (IsEmpty)
                {
                    return;
                }

                numparts = GetNumParts();
                if ((_part < 0) || (_part >= numparts))
                {
                    return;
                }
                // The copy holds the original geometry while Reset clears this shape; it is freed
                // in finally even if rebuilding fails.
                shpr = (CreateCopy());
                try
                {
                    Reset();
                    Lock(DRAROVEL_Lock.Extent);

                    n = numparts - 1;
                    j = 0;
                    if (j <= n)
                    {
                        n++;
                        do
                        {
                            AddPart();
                            if (j != _part)
                            {
                                k = shpr.GetPartSize(j) - 1;
                                i = 0;
                                if (i <= k)
                                {
                                    k++;
                                    do
                                    {
                                        AddPoint3D(shpr.GetPoint3D(j, i));
                                        i++;
                                    } while (i != k);
                                }
                            }
                            else
                            {
                                // The selected ring is copied from its last point to its first,
                                // which reverses its winding. Other parts are copied unchanged, so
                                // part order and count are kept.
                                k = 0;
                                i = shpr.GetPartSize(j) - 1;
                                if (i >= k)
                                {
                                    k--;
                                    do
                                    {
                                        AddPoint3D(shpr.GetPoint3D(j, i));
                                        i--;
                                    } while (i != k);
                                }
                            }

                            j++;
                        } while (j != n);
                    }
                }
                finally
                {
                    Unlock();
                    obj = shpr;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }
			
			#endregion

        #region ParamsAsDrawn

            /// <summary>
            /// Fills _params parameters with those that are currently
            /// set for the shape. Parameters already set in _params will be ignored. To
            /// detect which parameters are set use method e.g.
            /// DRAROVEL_ParamsSection.ParameterDefined()
            /// </summary>
            /// <param name="_params">
            /// Vector style.
            /// </param> 
            /// <example>
            /// <code>
            ///   // assume that we have a line shape
            ///   // which should be checked if it is over the scale threshold
            ///
            ///   paramsLine = new DRAROVEL_ParamsSectionLine;
            ///   shape.ParamsAsDrawn(paramsLine);
            ///
            ///   if ( (paramsLine.MinVisibleScale-paramsLine.MaxVisibleScale) &lt; 1000000 )
            ///     memo1.lines.add('Here is some marsh!');
            ///   else
            ///     memo1.lines.add('Here is some jungle!');
            /// </code>
            /// </example> 
            public void ParamsAsDrawn(
                DRAROVEL_ParamsSectionVector _params
            ) 
            {
                // Without a layer, _params is left untouched.
                if( this.Layer != null)
                    this.Layer.ParamsAsDrawn( this, _params ) ;
            }

        #endregion

        #region ToString
            /// <summary>
            /// See <see cref="System.Object">System.Object</see>
            /// </summary>
            /// <returns>
            /// shape geometry as well-known text
            /// </returns>  			
            public override String ToString()
            {
                String result;

                // The text form is the WKT export, so it can be costly for large geometries.
                result = ExportToWKT();

                return result;
            }

        #endregion

        #region properties

            #region Tags and owner

            /// <summary>
            /// Value for a user-defined purposes.
            /// </summary>
            public IntPtr Tag
            {
                get
                {
                    return (IntPtr)fget_Tag();
                }
                set
                {
                    fset_Tag(value);
                }
            }

            /// <summary>
            /// Object pointer for a user-defined purposes.
            /// </summary>
            public object TagPointer 
            {
                get 
                {
                    return fget_TagPointer() ; 
                }
                set 
                {
                    fset_TagPointer( value ) ; 
                }
            }

            /// <summary>
            /// Value for internal purposes.
            /// </summary>
            public IntPtr TagInternal
            {
                get
                {
                    return (IntPtr)fget_TagInternal();
                }
                set
                {
                    fset_TagInternal(value);
                }
            }

            /// <summary>
            /// Associated Viewer. 
            /// </summary>
            public DRAROVEL_ViewerRef Viewer 
            {
                get 
                {
                    return fget_Viewer();
                }
            }

            /// <summary>
            /// The layer to which the shape belongs
            /// </summary>
            public DRAROVEL_LayerVector Layer 
            {
                get 
                {
                    return FLayer;
                }
                set 
                {
                    fset_Layer( value );
                }
            }

            #endregion

            #region Extent

                /// <summary>
                /// Extent of the shape.
                /// </summary>
                public DRAROVEL_Extent Extent
                {
			        get
                    {
				        return fget_Extent() ;
			        }
		        }

                /// <summary>
                /// 3D extent of the shape.
                /// </summary>
		        public  DRAROVEL_Extent3D Extent3D
                {
			        get
                    {
				        return fget_Extent3D() ;
			        }
		        }

            #endregion

            #region public

            #region immediate purpose

                /// <summary>
                /// Get World extent possibly reduced by projection with
                /// respect to max longitude/latitude possibles.
                /// </summary>
                public DRAROVEL_Extent ProjectedExtent
                {
                    get
                    {
                        return fget_ProjectedExtent();
                    }
                }

                /// <summary>
                /// Indicates the LockLevel of the shape.
                /// </summary>
                public DRAROVEL_Lock LockLevel
                {
                    get
                    {
                        // DRAROVEL_Lock.None means no lock is held; StrokeArc checks this to decide
                        // whether it must lock.
                        return FLock;
                    }
                }
                #endregion

            #region Internal

                #region Size
                /// <summary>
                /// Geometry parts as bytes.
                /// </summary>
                public Byte[] Parts
                {
                    get
                    {
                        return fget_Parts();
                    }
                }

                /// <summary>
                /// Bytes size of Parts.
                /// </summary>
                public int PartsSize
                {
                    get
                    {
                        return fget_PartsSize();
                    }
                }

                /// <summary>
                /// Point array as bytes.
                /// </summary>
                public Byte[] Points
                {
                    get
                    {
                        return fget_Points();
                    }
                }

                /// <summary>
                /// Z coordinate array as bytes.
                /// </summary>
                public Byte[] PointsZ
                {
                    get
                    {
                        return fget_PointsZ();
                    }
                }

                /// <summary>
                /// Measure array as bytes.
                /// </summary>
                public Byte[] PointsM
                {
                    get
                    {
                        return fget_PointsM();
                    }
                }

                /// <summary>
                /// Bytes size of Points.
                /// </summary>
                public int PointsSize
                {
                    get
                    {
                        return fget_PointsSize();
                    }
                }

                /// <summary>
                /// Bytes size of PointsZ.
                /// </summary>
                public int PointsZSize
                {
                    get
                    {
                        return fget_PointsZSize();
                    }
                }

                /// <summary>
                /// Bytes size of PointsM.
                /// </summary>
                public int PointsMSize
                {
                    get
                    {
                        return fget_PointsMSize();
                    }
                }

                /// <summary>
                /// Minimum of the Z coordinates.
                /// </summary>
                public double PointsZMin
                {
                    get
                    {
                        return fget_PointsZMin();
                    }
                }

                /// <summary>
                /// Maximum of the Z coordinates.
                /// </summary>
                public double PointsZMax
                {
                    get
                    {
                        return fget_PointsZMax();
                    }
                }

                /// <summary>
                /// Minimum of the measures.
                /// </summary>
                public double PointsMMin
                {
                    get
                    {
                        return fget_PointsMMin();
                    }
                }

                /// <summary>
                /// Maximum of the measures.
                /// </summary>
                public double PointsMMax
                {
                    get
                    {
                        return fget_PointsMMax();
                    }
                }

                /// <summary>
                /// Part type array as bytes.
                /// </summary>
                public Byte[] PartTypes
                {
                    get
                    {
                        return fget_PartTypes();
                    }
                }

                /// <summary>
                /// Bytes size of PartTypes.
                /// </summary>
                public int PartTypesSize
                {
                    get
                    {
                        return fget_PartTypesSize();
                    }
                }

                /// <summary>
                /// Bytes size of the geometry.
                /// </summary>
                public int GeometrySize
                {
                    get
                    {
                        return fget_GeometrySize();
                    }
                }

                /// <summary>
                /// Shape’s smart size (in bytes).
                /// </summary>
                public int SmartSize
                {
                    get
                    {
                        return fget_SmartSize();
                    }
                }

                #endregion

            /// <summary>
            /// Unique identifier of the shape.
            /// </summary>
            public long Uid
            {
                get
                {
                    return FUid;
                }
            }

            /// <summary>
            /// Shape type.
            /// </summary>
            public DRAROVEL_ShapeType ShapeType
            {
                get
                {
                    return FShapeType;
                }
            }

            /// <summary>
            /// True if Shape is mapped
            /// </summary>
            public bool IsMapped
            {
                get
                {
                    return this.FIsMapped;
                }
            }

            /// <summary>
            /// True if Shape is reverted
            /// </summary>
            public bool IsReverted
            {
                get
                {
                    return FIsReverted;
                }
            }

            /// <summary>
            /// True if Shape is marked as deleted.
            /// Deleted shapes are hidden and cannot be normally
            /// reverted.
            /// </summary>
            public bool IsDeleted
            {
                get
                {
                    return FIsDeleted;
                }
                set
                {
                    FIsDeleted = value;
                }
            }

            /// <summary>
            /// True if Shape is marked as fixed.
            /// Fixed shapes can be normally edited but cannot be removed.
            /// </summary>
            public bool IsFixed
            {
                get
                {
                    return FIsFixed;
                }
                set
                {
                    FIsFixed = value;
                }
            }

            /// <summary>
            /// True if Shape is marked as hidden.
            /// Hidden shapes are not visible.
            /// </summary>
            public bool IsHidden
            {
                get
                {
                    return FIsHidden;
                }
                set
                {
                    FIsHidden = value;
                }
            }

            /// <summary>
            /// True if Shape is marked as selected.
            /// </summary>
            public bool IsSelected { 
                get 
                { 
                    return fget_IsSelected() ; } 
                set 
                {
                    fset_IsSelected(value);
                } 
            }

            /// <summary>
            /// True if Shape is editable.
            /// </summary>
            public bool IsEditable
            {
                get
                {
                    return fget_IsEditable();
                }
            }

            /// <summary>
            /// True if Shape is marked as new and not yet saved shape.
            /// </summary>
            public bool IsNewShape
            {
                get
                {
                    return this.FIsNewShape;
                }
            }

            /// <summary>
            /// True if Shape is updated.
            /// </summary>
            public bool IsModified
            {
                get
                {
                    return FIsModified;
                }
            }

            /// <summary>
            /// Indicates the dimension type of the shape.
            /// </summary>
            public DRAROVEL_DimensionType Dimension 
            {
                get 
                {
                    return FDimension; 
                }
            }

            /// <summary>
            /// Indicate whether shape is of zero length / area.
            /// </summary>
            public bool IsEmpty
            {
                get 
                {
                    return FIsEmpty ; 
                }
            }

            /// <summary>
            /// Get or set [client] parameters used to draw the shape.
            /// For internal purposes only.
            /// </summary>
            public DRAROVEL_ParamsSectionVector Params
            {
                get
                {
                    return fget_Params();
                }
                set
                {
                    fset_Params(value);
                }
            }

            /// <summary>
            /// Get or set if shape has its own rendering parameters or uses
            /// layer parameters.
            /// </summary>
            public bool LocalParams 
            {
                get 
                {
                    return fget_LocalParams();
                }
                set 
                {
                    fset_LocalParams( value );
                }
            }


            /// <summary>
            /// True if the shape manages the R-tree.
            /// </summary>
            public bool ManageRTree
            {
                get
                {
                    return fget_ManageRTree();
                }
            }

            /// <summary>
            /// Get or set parent shape.
            /// </summary>
            public DRAROVEL_Shape ParentShape
            {
                get
                {
                    return FParent;
                }
                set
                {
                    FParent = value;
                }
            }

            #region Changed

            /// <summary>
            /// Returns true if shape geometry has changed since last
            /// save operation. Indicates that all layer records have to be saved.
            /// </summary>
            public bool GeometryChanged
            {
                get
                {
                    return fget_GeometryChanged();
                }
            }

            /// <summary>
            /// Returns true if shape fields have changed.
            /// </summary>
            public bool FieldChanged
            {
                get
                {
                    return fget_FieldChanged();
                }
            }

            #endregion
        #endregion
        #endregion

        #endregion
        #endregion

        #region MetaClass

        /// <summary>
        /// Returns meta class of the class implementation
        /// </summary>
        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #endregion

        #region internal static

        #region DRAROVEL_Shape point shifting (internal)

        internal static void
            y5hx(
                ref PartPointIteratorC __this
            )
        {
            int p;
            DRAROVEL_Point pt;
            int prt_off;

            // The point count is refreshed before shifting, so the loop covers every point now in
            // the buffer.
            __this.numpoints = __this.shape.GetNumPoints();

            prt_off = 0;
            // Moves every point from the insertion index to the end up one 16-byte slot (X then
            // Y), walking backwards so no point is overwritten before it is copied. Example: with
            // 5 points and insertion at index 2, points 4, 3, 2 move to slots 5, 4, 3 in that
            // order.
            for (p = __this.numpoints; p >= __this.partoff + __this.ipos + 1; p--)
            {
                // Each XY point takes 16 bytes, so point p-1 starts at (p-1)*16 and its copy is
                // written 16 bytes further on.
                prt_off = (p - 1) * 16;
                pt.X = __this.shape.FPoints.ReadDouble(prt_off); prt_off += 8;
                pt.Y = __this.shape.FPoints.ReadDouble(prt_off); prt_off += 8;
                __this.shape.FPoints.WriteDouble(prt_off, pt.X); prt_off += 8;
                __this.shape.FPoints.WriteDouble(prt_off, pt.Y);
            }

            // Each part after the one being edited has its start index raised by one so it still
            // points at its first vertex after the shift. Part offsets are 4-byte entries that
            // begin 40 bytes into FParts.
            for (p = __this.maxpart; p >= __this._part + 1; p--)
            {
                // Part p's offset sits at byte 40 + p*4; for example, part 3 is at byte 52.
                __this.shape.FParts.Inc(40 + p * 4);
            }
        }

        #endregion


        #region DRAROVEL_Shape point shifting with Z and M (internal)

        internal static void
            r5hl(
                ref PartPointIteratorD __this
            )
        {
            int p;
            DRAROVEL_Point pt;
            int prt_off;
            double val;

            __this.numpoints = __this.shape.GetNumPoints();

            prt_off = 0;
            // Same backward shift as in y5hx, applied to the XY array. Z and M must be shifted
            // over the same index range to stay aligned with their XY points.
            for (p = __this.numpoints; p >= __this.partoff + __this.ipos + 1; p--)
            {
                prt_off = (p - 1) * 16; pt.X = __this.shape.FPoints.ReadDouble(prt_off); prt_off += 8;
                pt.Y = __this.shape.FPoints.ReadDouble(prt_off); prt_off += 8;
                __this.shape.FPoints.WriteDouble(prt_off, pt.X); prt_off += 8;
                __this.shape.FPoints.WriteDouble(prt_off, pt.Y);
            }

            // Z values exist only for XYZ and XYZM, so other dimensions have no Z buffer to shift.
            if ((__this.shape.FDimension == DRAROVEL_DimensionType.XYZ) || (__this.shape.FDimension == DRAROVEL_DimensionType.XYZM))
            {
                for (p = __this.numpoints; p >= __this.partoff + __this.ipos + 1; p--)
                {
                    // Z and M store one 8-byte double per point, so the stride here is 8, not 16.
                    prt_off = (p - 1) * 8;
                    val = __this.shape.FPointsZ.ReadDouble(prt_off); prt_off += 8;
                    __this.shape.FPointsZ.WriteDouble(prt_off, val);
                }
            }


            // M values exist only for XYM and XYZM.
            if ((__this.shape.FDimension == DRAROVEL_DimensionType.XYM) || (__this.shape.FDimension == DRAROVEL_DimensionType.XYZM))
            {
                for (p = __this.numpoints; p >= __this.partoff + __this.ipos + 1; p--)
                {
                    prt_off = (p - 1) * 8; val = __this.shape.FPointsM.ReadDouble(prt_off); prt_off += 8;
                    __this.shape.FPointsM.WriteDouble(prt_off, val);
                }
            }

            // Part offsets are raised last, once every coordinate array has been shifted.
            for (p = __this.maxpart; p >= __this._part + 1; p--)
            {
                __this.shape.FParts.Inc(40 + p * 4);
            }
        }
#endregion
        #endregion
    }   
	#endregion
}
