/*
 * Keeps the list of datum transformations. Init clears the list and refills it from the built-in
 * transformation sets. Add and Fix build a concrete transform object chosen by its method code.
 * Prepare finds an existing entry whose parameters match a request, or adds a new one, working
 * through ByEPSG, ByWKT, compareTransformation, getTransformation and addnewTransformation, which
 * in turn calls Add. Every public entry point wraps its work in LockThread and UnlockThread, with
 * the unlock in a finally block so an exception still releases the lock.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Control the list of transformations.
    /// </summary>
    public partial class DRAROVEL_CSTransformList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Fills obj with the built-in transformations. One TransformListInit value, whose _cs
        /// points at obj, is passed by ref through the thirteen set methods in a fixed order, so
        /// each call sees any changes the earlier calls made to it. Init calls this after Clear and
        /// before mine_TransformList3_2.
        /// </summary>
        internal void mine_TransformList3(DRAROVEL_CSTransformList obj)
        {
            // The value must be set up here and then handed on by ref, so that every
            // addTransformationSet call works on this same instance rather than on a copy.
            TransformListInit lInit = default(TransformListInit);
            lInit._cs = obj;
            addTransformationSet01(ref lInit);
            addTransformationSet02(ref lInit);
            addTransformationSet03(ref lInit);
            addTransformationSet04(ref lInit);
            addTransformationSet05(ref lInit);
            addTransformationSet06(ref lInit);
            addTransformationSet07(ref lInit);
            addTransformationSet08(ref lInit);
            addTransformationSet09(ref lInit);
            addTransformationSet10(ref lInit);
            addTransformationSet11(ref lInit);
            addTransformationSet12(ref lInit);
            addTransformationSet13(ref lInit);
        }

        /// <summary>
        /// Get transformation by index. 
        /// </summary>
        /// <param name="_idx">transformation index</param>
        /// <returns>
        /// related transformation object or null
        /// </returns>
        protected internal DRAROVEL_CSTransformAbstract fget_DatumTransform( int _idx )
        {
            // The lock is taken before the try, so UnlockThread runs only once the lock is
            // actually held.
            LockThread();
            try
            {
                // The as-cast yields null when the entry at _idx is not a
                // DRAROVEL_CSTransformAbstract, which is why the result is documented as possibly
                // null.
                return base[_idx] as DRAROVEL_CSTransformAbstract;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Adds item to the list / override the existing one if general parameters are the same.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">related WKT string</param>
        /// <param name="_method">transformation method, one of constants (GIS_EPSG_METHOD_*)</param>
        /// <param name="_ellipsoid">ellipsoid of the transformation, one of constants (GIS_EPSG_ELLIPSOID_*)</param>
        /// <param name="_number">number of the transformation</param>
        /// <param name="_area">area of the transformation, one of constants (GIS_EPSG_AREA_*)</param>
        /// <param name="_a">parameter</param>
        /// <param name="_b">parameter</param>
        /// <param name="_c">parameter</param>
        /// <param name="_d">parameter</param>
        /// <param name="_e">parameter</param>
        /// <param name="_f">parameter</param>
        /// <param name="_g">parameter</param>
        /// <param name="_h">parameter</param>
        /// <param name="_i">parameter</param>
        /// <param name="_j">parameter</param>
        /// <returns>
        /// added transformation object
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract Add(       Int32 _epsg,
                                                           String _wkt,
                                                           Int32 _method,
                                                           Int32 _ellipsoid,
                                                           Int32 _number,
                                                           Int32 _area,
                                                           Double _a,
                                                           Double _b,
                                                           Double _c,
                                                           Double _d,
                                                           Double _e,
                                                           Double _f,
                                                           Double _g,
                                                           Double _h,
                                                           Double _i,
                                                           Double _j
                                                           )
        {
            LockThread();
            try
            {
                // The object is built with the name from uniqueWkt for this EPSG code and WKT, not
                // with the raw _wkt, so the stored WKT may differ from the one passed in.
                String lWkt = uniqueWkt(_epsg, _wkt);
                DRAROVEL_CSTransformAbstract lT = null;

                // The method code picks the concrete class, and the same sixteen arguments go to
                // each of the six constructors. For example, 9606 builds a
                // DRAROVEL_CSTransformPositionVector7Params. Any other code leaves lT null.
                switch (_method)
                {
                    case 9603:
                        lT = new DRAROVEL_CSTransformGeocentricTranslations     (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9606:
                        lT = new DRAROVEL_CSTransformPositionVector7Params      (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9607:
                        lT = new DRAROVEL_CSTransformCoordinateFrameRotation    (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9618:
                        lT = new DRAROVEL_CSTransformGeographicalAndHighOffsets (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9619:
                        lT = new DRAROVEL_CSTransformGeographicalOffsets        (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9636:
                        lT = new DRAROVEL_CSTransformMolodenskiBadekas          (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                }
                // An unsupported method code adds nothing to the list and returns null, so callers
                // must check the result.
                if (lT != null)
                    base.Add(lT);

                 return lT;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Adds item to the list / override the existing one if general parameters are the same.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">related WKT string</param>
        /// <param name="_method">transformation method, one of constants (GIS_EPSG_METHOD_*)</param>
        /// <param name="_ellipsoid">ellipsoid of the transformation, one of constants (GIS_EPSG_ELLIPSOID_*)</param>
        /// <param name="_number">number of the transformation</param>
        /// <param name="_area">area of the transformation, one of constants (GIS_EPSG_AREA_*)</param>
        /// <param name="_grid_files">parameter</param>
        /// <returns>
        /// added transformation
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract Add(       Int32 _epsg,
                                                           String _wkt,
                                                           Int32 _method,
                                                           Int32 _ellipsoid,
                                                           Int32 _number,
                                                           Int32 _area,
                                                           String _grid_files
                                                           )
        {
            LockThread();
            try
            {
                // As in the parameter overload, the stored name comes from uniqueWkt, not from
                // _wkt directly.
                String lWkt = uniqueWkt(_epsg, _wkt);
                DRAROVEL_CSTransformAbstract lT = null;

                // Only codes 9613 (Nadcon) and 9615 (NTV2) are handled by this grid-file overload.
                // Any other code returns null and adds nothing.
                switch (_method)
                {
                    case 9613:
                        lT = new DRAROVEL_CSTransformNadcon(_epsg, lWkt, _ellipsoid, _number, _area, _grid_files);
                        break;
                    case 9615:
                        lT = new DRAROVEL_CSTransformNTV2(_epsg, lWkt, _ellipsoid, _number, _area, _grid_files);
                        break;
                }
                if (lT != null)
                    base.Add(lT);

                return lT;
            }
            finally
            {
                UnlockThread();
            }
        }


        /// <summary>
        /// Fix the specificed transform at runtime (should be done by advanced users only).
        /// Still might cause some troubles on the class which uses it.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">related WKT string</param>
        /// <param name="_method">transformation method, one of constants (GIS_EPSG_METHOD_*)</param>
        /// <param name="_ellipsoid">ellipsoid of the transformation, one of constants (GIS_EPSG_ELLIPSOID_*)</param>
        /// <param name="_number">number of the transformation</param>
        /// <param name="_area">area of the transformation, one of constants (GIS_EPSG_AREA_*)</param>
        /// <param name="_a">parameter</param>
        /// <param name="_b">parameter</param>
        /// <param name="_c">parameter</param>
        /// <param name="_d">parameter</param>
        /// <param name="_e">parameter</param>
        /// <param name="_f">parameter</param>
        /// <param name="_g">parameter</param>
        /// <param name="_h">parameter</param>
        /// <param name="_i">parameter</param>
        /// <param name="_j">parameter</param>
        /// <returns>
        /// fixed transformation
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract Fix(       Int32 _epsg,
                                                           String _wkt,
                                                           Int32 _method,
                                                           Int32 _ellipsoid,
                                                           Int32 _number,
                                                           Int32 _area,
                                                            Double _a,
                                                            Double _b,
                                                            Double _c,
                                                            Double _d,
                                                            Double _e,
                                                            Double _f,
                                                            Double _g,
                                                            Double _h,
                                                            Double _i,
                                                            Double _j
                                                            )
        {
            // lT is a temporary object used only to carry the new values into base.Fix. lTF holds
            // what base.Fix returns, and that is what the caller gets back.
            DRAROVEL_CSTransformAbstract lT = null;
            DRAROVEL_CSTransformAbstract lTF = null;
            String lWkt;
            LockThread();
            try
            {
                // The name is made unique in the same way as in Add, so Fix and Add build the same
                // object from the same input.
                lWkt = uniqueWkt(_epsg, _wkt);

                // The mapping from code to class is the same as in the parameter overload of Add.
                // An unsupported code leaves lT null, and Fix then returns null.
                switch (_method)
                {
                    case 9603:
                        lT = new DRAROVEL_CSTransformGeocentricTranslations     (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9606:
                        lT = new DRAROVEL_CSTransformPositionVector7Params      (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9607:
                        lT = new DRAROVEL_CSTransformCoordinateFrameRotation    (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9618:
                        lT = new DRAROVEL_CSTransformGeographicalAndHighOffsets (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9619:
                        lT = new DRAROVEL_CSTransformGeographicalOffsets        (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                    case 9636:
                        lT = new DRAROVEL_CSTransformMolodenskiBadekas          (_epsg, lWkt, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g ,_h, _i, _j);
                        break;
                }
                // The inner try and finally release the temporary even when base.Fix throws, and
                // the outer finally still unlocks the list afterwards.
                try
                {
                    if (lT != null)
                        lTF = base.Fix(lT) as DRAROVEL_CSTransformAbstract;
                }
                finally
                {
                    // FreeObject takes an object by ref, so lT is boxed into tmp and then assigned
                    // back from tmp after the call.
                    object tmp = lT; LorlaRel.RTL.__Global.FreeObject(ref tmp); lT = (DRAROVEL_CSTransformAbstract)tmp;
                }

                // The value returned is the reference given back by base.Fix, not the temporary
                // lT, which was released above.
                return lTF;
            }
            finally
            {
                UnlockThread();
            }
        }
        
        /// <summary>
        /// Find a similar transformation, or add a new one. 
        /// </summary>
        /// <param name="_epsg">EPSG code of transformation</param>
        /// <param name="_wkt">WKT string of transformation</param>
        /// <param name="_method">method of transformation</param>
        /// <param name="_ellipsoid">transformation ellipsoid</param>
        /// <param name="_number">number of transformation</param>
        /// <param name="_area">area of transformation</param>
        /// <param name="_a">parameter</param>
        /// <param name="_b">parameter</param>
        /// <param name="_c">parameter</param>
        /// <param name="_d">parameter</param>
        /// <param name="_e">parameter</param>
        /// <param name="_f">parameter</param>
        /// <param name="_g">parameter</param>
        /// <param name="_h">parameter</param>
        /// <param name="_i">parameter</param>
        /// <param name="_j">parameter</param>
        /// <returns>
        /// related transformation
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract Prepare(   Int32 _epsg,
                                                           String _wkt,
                                                           Int32 _method,
                                                           Int32 _ellipsoid,
                                                           Int32 _number,
                                                           Int32 _area,
                                                            Double _a,
                                                            Double _b,
                                                            Double _c,
                                                            Double _d,
                                                            Double _e,
                                                            Double _f,
                                                            Double _g,
                                                            Double _h,
                                                            Double _i,
                                                            Double _j
                                                            )
        {
            // The arguments are copied into t_ locals, and those copies are what the comparison,
            // scan and add helpers receive.
            Double t_a = _a;
            Double t_b = _b;
            Double t_c = _c;
            Double t_d = _d;
            Double t_e = _e;
            Double t_f = _f;
            Double t_g = _g;
            Double t_h = _h;
            Double t_i = _i;
            Double t_j = _j;
            Boolean best;

            Int32 t_method = _method;
            Int32 t_ellipsoid = _ellipsoid;
            DRAROVEL_CSTransformAbstract t_T;
            Int32 t_a_area = _area;
            String t_wkt;
            DRAROVEL_CSTransformList t_this = this;

            Int32 t_number = _number;

            LockThread();
            try
            {
                // best stays true unless the entry found by EPSG code or WKT already matches the
                // parameters. While best is true, the list is scanned for a match.
                best = true;

                // ByWKT is given the canonical form of the WKT, and the same canonical form
                // becomes the name of any new entry. The empty check below, however, tests the raw
                // _wkt.
                t_wkt = __Global.CanonicalWKT(_wkt);

                t_T = null;

                // The WKT lookup below runs only when this lookup found nothing, so a positive
                // EPSG code decides the match before the WKT is consulted.
                if (_epsg > 0) // EPSG takes priority
                    t_T = ByEPSG(_epsg);

                if (!String.IsNullOrEmpty(_wkt))
                    if (t_T == null)
                        t_T = ByWKT(t_wkt);

                if (t_T != null)
                {
                    // A hit by code or name is accepted only when its parameters match within the
                    // tolerances of compareTransformation. Otherwise the code falls back to
                    // scanning the list by parameters.
                    if (compareTransformation(t_a, t_b, t_c, t_d, t_e, t_f, t_g, t_h, t_i, t_j, t_method, t_ellipsoid, t_T, t_a_area))
                        best = false;
                    else
                        best = true;
                }

                // When best is true, the code first looks for any entry with equal parameters,
                // whatever its name. For example, a request for a custom name with deltas (-87,
                // -98, -121) can resolve to an existing entry that holds those same deltas.
                if (best)
                {
                    // The scan starts at index 1. getTransformation returns null for entries that
                    // carry a MasterEPSG, and those entries are skipped.
                    for(int t_k = 1; t_k < t_this.Count(); t_k++)
                    {
                        t_T = DRAROVEL_CSTransformList.getTransformation(t_a_area, t_a, t_b, t_c, t_d, t_e, t_f, t_g, t_h, t_i, t_j, t_method, t_ellipsoid, t_this, t_k);

                        if (t_T == null)
                            continue;

                        // The first entry that matches ends the scan with t_T set to it. A
                        // non-matching entry resets t_T to null, so a full scan with no match
                        // leaves t_T null.
                        if (compareTransformation(t_a, t_b, t_c, t_d, t_e, t_f, t_g, t_h, t_i, t_j, t_method, t_ellipsoid, t_T, t_a_area))
                            break;
                        else
                            t_T = null;
                    }

                    if (t_T == null)
                    {
                        // When no entry has matching parameters, an entry under the requested EPSG
                        // code is still preferred over adding a new one. Such an entry is returned
                        // even if its parameters differed when it was tested above.
                        t_T = ByEPSG(_epsg);

                        // A new entry is added only when neither a parameter match nor an EPSG
                        // entry exists. It carries EPSG -1 and a name derived from the canonical
                        // WKT.
                        if (t_T == null)
                            t_T = addnewTransformation(t_wkt, t_number, t_a_area, t_a, t_b, t_c, t_d, t_e, t_f, t_g, t_h, t_i, t_j, t_method, t_ellipsoid, t_this);
                    }
                }
                else
                {
                    // When the matched entry was found by code or name, the result comes from
                    // base.Fix on that entry, not from the lookup itself.
                    t_T = base.Fix(t_T) as DRAROVEL_CSTransformAbstract;
                }

                // A result that names a master is swapped for the entry under that master EPSG
                // code, so callers receive the master rather than its alias.
                if ((t_T != null) && (t_T.MasterEPSG != 0))
                    t_T = ByEPSG(t_T.MasterEPSG);

                return t_T;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Return a transformation object from the list by EPSG code.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <returns>
        /// related transformation or null
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract ByEPSG( Int32   _epsg
                                                       )
        {
            LockThread();
            try
            {
                // The as-cast turns an entry of another type, as well as a missing one, into null.
                return base.ByEPSG(_epsg) as DRAROVEL_CSTransformAbstract;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Return a transformation object from the list.
        /// </summary>
        /// <param name="_wkt">WKT value</param>
        /// <returns>
        /// related transformation or null
        /// </returns>
        public virtual DRAROVEL_CSTransformAbstract ByWKT( String _wkt )
        {
            LockThread();
            try
            {
                // Prepare passes the canonical WKT to this method, so names in that form are the
                // ones its lookups can find.
                return base.ByWKT(_wkt) as DRAROVEL_CSTransformAbstract;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <inheritdoc/>
        public override void Init()
        {
            LockThread();
            try
            {
                // The list is cleared first, so calling Init again rebuilds it instead of adding
                // duplicates. The order of the two fill methods below sets the order of the
                // entries.
                Clear();

                mine_TransformList3(this);
                mine_TransformList3_2(this);
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Return specified transformation.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Transform")]
        public  DRAROVEL_CSTransformAbstract this[ int _idx ]
        {
            // IndexerName sets the name the compiled indexer is exposed under to Transform. Reads
            // go through fget_DatumTransform, so they take the list lock and yield null for
            // entries that are not transforms.
            get { return fget_DatumTransform(_idx); }
        }

        /// <summary>
        /// Decides whether stored transform _T matches the requested method, ellipsoid, area and
        /// ten parameters. _a to _c are compared with deltaX to deltaZ within 0.0001. _d to _j are
        /// compared with rotX, rotY, rotZ, dS, dx, dy and dz within 1e-10. Methods 9603, 9606 and
        /// 9607 can match one another, and any other pair of different methods gives false.
        /// </summary>
        internal static Boolean compareTransformation(Double _a, Double _b, Double _c, Double _d, Double _e, Double _f, Double _g, Double _h, Double _i, Double _j, Int32 _method, Int32 _ellipsoid, DRAROVEL_CSTransformAbstract _T, Int32 _area)
        {
            Boolean res = false;

            // With no stored transform, the request matches only if all ten parameters are near
            // zero. Ellipsoid and area are not checked in this case.
            if (_T == null)
            {
                res = Math.Abs(0.0 - _a) < 0.0001 &&
                      Math.Abs(0.0 - _b) < 0.0001 &&
                      Math.Abs(0.0 - _c) < 0.0001 &&
                      Math.Abs(0.0 - _d) < 0.0000000001 &&
                      Math.Abs(0.0 - _e) < 0.0000000001 &&
                      Math.Abs(0.0 - _f) < 0.0000000001 &&
                      Math.Abs(0.0 - _g) < 0.0000000001 &&
                      Math.Abs(0.0 - _h) < 0.0000000001 &&
                      Math.Abs(0.0 - _i) < 0.0000000001 &&
                      Math.Abs(0.0 - _j) < 0.0000000001;
            }
            else if (_T.Method == _method)
            {
                // For the same method, ellipsoid and area must be equal and every parameter must
                // agree within its tolerance. For example, a stored deltaX of 100.00005 matches a
                // requested 100.0, since the difference of 0.00005 is below 0.0001.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(_T.rotX - _d) < 0.0000000001 &&
                      Math.Abs(_T.rotY - _e) < 0.0000000001 &&
                      Math.Abs(_T.rotZ - _f) < 0.0000000001 &&
                      Math.Abs(_T.dS - _g) < 0.0000000001 &&
                      Math.Abs(_T.dx - _h) < 0.0000000001 &&
                      Math.Abs(_T.dy - _i) < 0.0000000001 &&
                      Math.Abs(_T.dz - _j) < 0.0000000001;
            }
            else if ((_T.Method == 9603) && (_method == 9606))
            {
                // A stored 9603 transform has only three shifts, so it matches a 9606 request only
                // when the requested rotation, scale and other extra parameters are all near zero.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(0.0 - _d) < 0.0000000001 &&
                      Math.Abs(0.0 - _e) < 0.0000000001 &&
                      Math.Abs(0.0 - _f) < 0.0000000001 &&
                      Math.Abs(0.0 - _g) < 0.0000000001 &&
                      Math.Abs(0.0 - _h) < 0.0000000001 &&
                      Math.Abs(0.0 - _i) < 0.0000000001 &&
                      Math.Abs(0.0 - _j) < 0.0000000001;
            }
            else if ((_T.Method == 9606) && (_method == 9603))
            {
                // In the reverse case, a stored 9606 transform matches a 9603 request only when
                // its own rotations, scale and dx, dy, dz are near zero.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(_T.rotX - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.rotY - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.rotZ - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dS - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dx - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dy - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dz - 0.0) < 0.0000000001;
            }
            else if ((_T.Method == 9603) && (_method == 9607))
            {
                // The comparison of 9603 with 9607 uses the same rule as 9603 with 9606: the
                // request's extra parameters must be near zero.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(0.0 - _d) < 0.0000000001 &&
                      Math.Abs(0.0 - _e) < 0.0000000001 &&
                      Math.Abs(0.0 - _f) < 0.0000000001 &&
                      Math.Abs(0.0 - _g) < 0.0000000001 &&
                      Math.Abs(0.0 - _h) < 0.0000000001 &&
                      Math.Abs(0.0 - _i) < 0.0000000001 &&
                      Math.Abs(0.0 - _j) < 0.0000000001;
            }
            else if ((_T.Method == 9607) && (_method == 9603))
            {
                // A stored 9607 transform matches a 9603 request only if its rotation, scale and
                // offset fields are all near zero.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(_T.rotX - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.rotY - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.rotZ - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dS - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dx - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dy - 0.0) < 0.0000000001 &&
                      Math.Abs(_T.dz - 0.0) < 0.0000000001;
            }
            else if ((_T.Method == 9607) && (_method == 9606))
            {
                // A stored 9607 transform matches a 9606 request when its rotations equal the
                // requested ones with the sign flipped, while the other fields must be equal. For
                // example, stored rotX 0.5 and requested _d of -0.5 give |0.5 - 0.5| = 0, which is
                // a match.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs(_T.rotX - (-_d)) < 0.0000000001 &&
                      Math.Abs(_T.rotY - (-_e)) < 0.0000000001 &&
                      Math.Abs(_T.rotZ - (-_f)) < 0.0000000001 &&
                      Math.Abs(_T.dS - _g) < 0.0000000001 &&
                      Math.Abs(_T.dx - _h) < 0.0000000001 &&
                      Math.Abs(_T.dy - _i) < 0.0000000001 &&
                      Math.Abs(_T.dz - _j) < 0.0000000001;
            }
            else if ((_T.Method == 9606) && (_method == 9607))
            {
                // This is the mirror of the case above: the stored 9606 rotations, negated, must
                // equal the requested 9607 rotations.
                res = _T.Ellipsoid == _ellipsoid && _T.Area == _area &&
                      Math.Abs(_T.deltaX - _a) < 0.0001 &&
                      Math.Abs(_T.deltaY - _b) < 0.0001 &&
                      Math.Abs(_T.deltaZ - _c) < 0.0001 &&
                      Math.Abs((-_T.rotX) - _d) < 0.0000000001 &&
                      Math.Abs((-_T.rotY) - _e) < 0.0000000001 &&
                      Math.Abs((-_T.rotZ) - _f) < 0.0000000001 &&
                      Math.Abs(_T.dS - _g) < 0.0000000001 &&
                      Math.Abs(_T.dx - _h) < 0.0000000001 &&
                      Math.Abs(_T.dy - _i) < 0.0000000001 &&
                      Math.Abs(_T.dz - _j) < 0.0000000001;
            }

            // Method pairs not handled above leave res false, so a differing method outside 9603,
            // 9606 and 9607 never matches.
            return res;
        }

        /// <summary>
        /// Gives Prepare's scan the entry at index k, or null when that entry has a positive
        /// MasterEPSG, so that aliases are never picked as parameter matches. Only _this and k
        /// affect the result.
        /// </summary>
        internal static DRAROVEL_CSTransformAbstract getTransformation(int area, double _a, double _b, double _c, double _d, double _e, double _f, double _g, double _h, double _i, double _j, int _method, int _ellipsoid, DRAROVEL_CSTransformList _this, int k)
        {
            DRAROVEL_CSTransformAbstract T;

            // The entry is read through the DRAROVEL_CSAbstractList indexer, which reaches
            // MasterEPSG on any entry before the cast to a transform type.
            if (((DRAROVEL_CSAbstractList)_this)[k].MasterEPSG > 0)
                T = null;
            else
                T = ((DRAROVEL_CSAbstractList)_this)[k] as DRAROVEL_CSTransformAbstract;

            return T;

        }

        /// <summary>
        /// Adds an entry that matched nothing, named after the given WKT. The name always ends up
        /// containing "_to_WGS_84": for example, "MyDatum" becomes "MyDatum_to_WGS_84", while
        /// "mydatum_TO_wgs_84" is kept as it is because both strings are compared in upper case.
        /// </summary>
        internal static DRAROVEL_CSTransformAbstract addnewTransformation(String _wkt, Int32 _number, int area, double _a, double _b, double _c, double _d, double _e, double _f, double _g, double _h, double _i, double _j, int _method, int _ellipsoid, DRAROVEL_CSTransformList _this)
        {
            DRAROVEL_CSTransformAbstract t_new;

            // A null or empty name falls back to a fixed default before the suffix is appended.
            if (String.IsNullOrEmpty(_wkt))
                _wkt = "Custom_Transformation";

            if (LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("_to_WGS_84"), LorlaRel.RTL.__Global.UpperCase(_wkt)) < 0)
                _wkt = _wkt + "_to_WGS_84";

            // The entry goes in through the parameter overload of Add with EPSG -1, so uniqueWkt
            // may change the name and the stored WKT can differ from _wkt.
            t_new = _this.Add(-1, _wkt, _method, _ellipsoid, _number, area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j);

            // The suffix is checked again on the stored WKT, because the name produced by
            // uniqueWkt may no longer contain it. If it is missing, FWKT is set to the stored WKT
            // with the suffix appended.
            if (LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("_to_WGS_84"), LorlaRel.RTL.__Global.UpperCase(t_new.WKT)) < 0)
                t_new.FWKT = t_new.WKT + "_to_WGS_84";

            return t_new;

        }
    }//DRAROVEL_CSTransformList
}//namespace
