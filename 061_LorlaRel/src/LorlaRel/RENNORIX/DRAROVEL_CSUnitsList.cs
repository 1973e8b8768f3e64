/*
 * Keeps a lock-guarded list of measurement units (linear, angular and areal). Each unit has an
 * EPSG code, a WKT name, a symbol, a type and a conversion factor, and the list resolves requests
 * for a unit by code, name or type and factor. Every public member calls LockThread before
 * touching the base list and calls UnlockThread in a finally block; several of them call one
 * another while the lock is held, so the same thread takes the lock again. Init clears the list
 * and seeds it in a fixed order: the EPSG table first, then common units that refer back to EPSG
 * codes by number. Prepare resolves a request by trying the code, then the canonical WKT, then a
 * scan by type and factor, and finally adds a custom unit; when the chosen entry has a nonzero
 * MasterEPSG, it returns the entry under that code instead.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using System.Windows ;

    using LorlaRel.RENNORIX ;
    using System.Runtime.CompilerServices;

    /// <summary>
    ///   Spatial Reference System Collection class.
    /// </summary>
    ///
	/// <threadsafety static="true" instance="true"/>
	/// <remarks>
	/// All static methods and properties are thread safe, instance members are not guaranteed to be.
	/// </remarks>

    public class DRAROVEL_CSUnitsList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        ///   Get unit by index.
        /// </summary>
        /// <param name="_idx">
        ///   index of the unit
        /// </param>
        /// <returns>
        ///   Unit definition.
        /// </returns>
        protected internal DRAROVEL_CSUnits fget_Units( int _idx )
        {
            LockThread() ; // force other threads to wait for a lock
            // The cast to DRAROVEL_CSAbstractList inside selects the base indexer. Calling
            // this[_idx] here would reach this class's own Units indexer, which calls fget_Units
            // again and would recurse without end.
            try
            {
                // The "as" cast yields null when the entry at this index is not a DRAROVEL_CSUnits.
                return ((DRAROVEL_CSAbstractList)this)[_idx] as DRAROVEL_CSUnits ;
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        ///   Add EPSG coordinate system.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG value
        /// </param>
        /// <param name="_wkt">
        ///   WKT value
        /// </param>
        /// <param name="_symbol">
        ///   symbol
        /// </param>
        /// <param name="_type">
        ///   units type
        /// </param>
        /// <param name="_factor">
        ///   to meter factor
        /// </param>
        /// <returns>
        ///   Unit definition.
        /// </returns>
        public virtual DRAROVEL_CSUnits Add(
            int _epsg,
            string _wkt,
            string _symbol,
            DRAROVEL_CSUnitsType _type,
            double _factor
        )
        {
            // implementation
            LockThread() ; // force other threads to wait for a lock
            // Declared outside the try so the new unit can be returned after the finally releases
            // the lock. If the constructor or base.Add throws, the lock is still released and the
            // exception propagates with nothing returned.
            DRAROVEL_CSUnits cs_unit ;
            try
            {
                // The unit stores the value uniqueWkt returns for this code and WKT, not _wkt
                // itself.
                cs_unit = new DRAROVEL_CSUnits(
                                            _epsg,
                                            uniqueWkt(_epsg, _wkt),
                                            _symbol, _type, _factor
                                          ) ;
                base.Add(cs_unit) ;
            }
            finally
            {
                UnlockThread() ;
            }

            // Returning the new unit lets the seeding code chain MarkDeprecated(true) directly on
            // Add.
            return cs_unit ;
        }

        /// <summary>
        ///   Add or replace unit by the same EPSG code.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG value
        /// </param>
        /// <param name="_wkt">
        ///   WKT value
        /// </param>
        /// <param name="_symbol">
        ///   symbol
        /// </param>
        /// <param name="_type">
        ///   units type
        /// </param>
        /// <param name="_factor">
        ///   to meter factor
        /// </param>
        /// <returns>
        ///   Unit definition.
        /// </returns>
        public virtual DRAROVEL_CSUnits Fix(
            int _epsg,
            string _wkt,
            string _symbol,
            DRAROVEL_CSUnitsType _type,
            double _factor
        )
        {
            // implementation
            LockThread() ; // force other threads to wait for a lock
            try
            {
                // A temporary unit is built the same way as in Add, with the WKT passed through
                // uniqueWkt, and handed to base.Fix.
                var cs_unit = new DRAROVEL_CSUnits(
                                                _epsg,
                                                uniqueWkt(_epsg, _wkt),
                                                _symbol, _type, _factor
                                              );
                try
                {
                    // The result is whatever base.Fix returns, cast with as, so it is null when
                    // that value is not a DRAROVEL_CSUnits.
                    return base.Fix(cs_unit) as DRAROVEL_CSUnits;
                }
                finally
                {
                    // The temporary unit is released through FreeObject in this inner finally
                    // whether base.Fix returns or throws. FreeObject takes a ref object, so the
                    // typed local must first be copied into an object variable.
                    object cs_obj = cs_unit ;
                    LorlaRel.RTL.__Global.FreeObject(ref cs_obj);
                }
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        ///   Analyze definition and returns object based on its content.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number; zero if not known
        /// </param>
        /// <param name="_wkt">
        ///   WKT string
        /// </param>
        /// <param name="_symbol">
        ///   symbol
        /// </param>
        /// <param name="_type">
        ///   units type
        /// </param>
        /// <param name="_factor">
        ///   to meter factor
        /// </param>
        /// <returns>
        /// DRAROVEL_CSUnits object
        /// </returns>
        public virtual DRAROVEL_CSUnits Prepare(
            int _epsg,
            String _wkt,
            string _symbol,
            DRAROVEL_CSUnitsType _type,
            double _factor
        )
        {
            // init_unit ends up true when neither the code nor the WKT lookup found a candidate,
            // or when the candidate failed unitMatches; true triggers the scan below.
            var    init_unit  = true ;
            int    cs_cnt     = 0 ;

            DRAROVEL_CSUnits unit = null ;

            // Everything the private helpers need travels in one state struct passed by ref, so a
            // change addCustomUnit makes to wkt is visible here too.
            var state = new DRAROVEL_UnitsPrepare_State() ;
            state._type   = _type ;
            state._factor = _factor ;
            state._obj    = this ;
            state._symbol = _symbol ;

            // The lock covers the whole resolve-or-add sequence, so the lookups, the scan and a
            // possible Add all see one consistent list. ByEPSG, ByWKT and Add take the lock again
            // inside it.
            LockThread() ;
            try
            {
                init_unit = true;
                // The trimmed WKT is put into canonical form once; that form is what ByWKT
                // searches for and what addCustomUnit stores. The emptiness test further down
                // checks the raw _wkt, not this value.
                state.wkt = __Global.CanonicalWKT(LorlaRel.RTL.__Global.Trim(_wkt));
                unit  = null;
                // A code of zero or less skips the code lookup.
                if (_epsg > 0)
                    unit = ByEPSG(_epsg);

                // The WKT lookup runs only when the code lookup found nothing, so a unit found by
                // code is never replaced by a name match at this stage.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(_wkt) && (unit == null))
                    unit = ByWKT(state.wkt);

                if (unit != null)
                {
                    // A candidate is kept only if its type and factor also match. For example,
                    // EPSG 9002 requested as Linear with factor 0.3048 keeps the foot entry, but
                    // the same code requested with 0.3048006096 fails and falls through to the
                    // scan.
                    if (unitMatches(ref state, unit))
                        init_unit = false;
                    else
                        init_unit = true;
                }

                if (init_unit)
                {
                    // simple search
                    cs_cnt = Count() - 1;
                    // The scan walks the list in index order and stops at the first match. With
                    // code 0 and an empty WKT, a Linear request for 0.3048 passes millimetre,
                    // centimetre and metre and stops at 9002; 9003 is never reached, and at about
                    // 6.1e-7 off it would miss anyway.
                    for (int i = 0; i <= cs_cnt; i++)
                    {
                        // unitAt yields null for entries whose MasterEPSG is above zero and for
                        // entries that are not DRAROVEL_CSUnits; those are skipped.
                        unit = unitAt(ref state, i);
                        if (unit == null) continue ;

                        // On a mismatch, unit is reset to null so that a loop ending without a
                        // match leaves no result for the check below.
                        if (unitMatches(ref state, unit))
                            break;
                        else
                            unit = null;
                    }

                    if (unit == null)
                    {
                        // When the scan finds nothing, the unit under the requested code is taken
                        // after all, even if unitMatches rejected it above. Only when this lookup
                        // also yields null is a new unit added.
                        unit = ByEPSG(_epsg);
                        if (unit == null)
                        {
                            // The custom unit gets code -1 and the canonical WKT, or Custom_Unit
                            // when that WKT is empty.
                            unit = addCustomUnit(ref state);
                        }
                    }
                }

                // An entry with a nonzero MasterEPSG is replaced by the entry under that code. The
                // scan never yields entries with a positive MasterEPSG, but the code and WKT
                // lookups can.
                if ((unit != null) &&  (unit.MasterEPSG != 0))
                    unit = ByEPSG(unit.MasterEPSG);
            }
            finally
            {
                UnlockThread() ;
            }

            return unit;
        }

        /// <summary>
        ///   Try to parse and add a coordinate system Unit mentioning
        ///   its subunits.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG value
        /// </param>
        /// <param name="_wkt">
        ///   WKT value
        /// </param>
        /// <param name="_subunits">
        ///   Subunits
        /// </param>
        /// <returns>
        ///   Unit definition.
        /// </returns>
        public virtual DRAROVEL_CSUnits AddAuto(
            int _epsg,
            string _wkt,
            int[] _subunits
        )
        {
            // implementation
            LockThread() ; // force other threads to wait for a lock
            DRAROVEL_CSUnits cs_unit ;
            try
            {
                // Builds a unit from a code, a WKT run through uniqueWkt, and an array of unit
                // codes. Init calls this only after every code in each array has been added.
                cs_unit = new DRAROVEL_CSUnits(
                                            _epsg, uniqueWkt(_epsg, _wkt), _subunits);

                base.Add(cs_unit) ;
            }
            finally
            {
                UnlockThread() ;
            }

            return cs_unit ;
        }

        /// <summary>
        /// <para>
        ///    Search a Unit by EPSG code.
        /// </para>
        /// <para>
        ///    More savvy users can iterate over all items using the index property
        ///    zero to Count to retrieve subsequent values.
        /// </para>
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <returns>
        ///    object found or null if cannot be found.
        /// </returns>
        public virtual DRAROVEL_CSUnits ByEPSG( int _epsg )
        {
            LockThread() ; // force other threads to wait for a lock
            try
            {
                // The base result is cast with as, so a match that is not a DRAROVEL_CSUnits comes
                // back as null, the same as no match.
                return base.ByEPSG( _epsg ) as DRAROVEL_CSUnits ;
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        ///    Search a Unit by WKT code.
        /// </summary>
        /// <param name="_wkt">WKT code</param>
        /// <returns>
        ///    object found or null if cannot be found.
        /// </returns>
        public virtual DRAROVEL_CSUnits ByWKT( string _wkt )
        {
            LockThread() ; // force other threads to wait for a lock
            try
            {
                // As in ByEPSG, a base match of another type is returned as null.
                return base.ByWKT( _wkt ) as DRAROVEL_CSUnits ;
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        ///   Clear and initialize list.
        /// </summary>
        public override void Init()
        {
            LockThread() ;
            try
            {
                // Clear runs under the same lock as the seeding, so another thread that takes the
                // lock cannot see the list empty or half filled.
                Clear();
                // The EPSG units must be seeded first, because the common set refers by number to
                // EPSG codes 1025, 1033, 9001, 9003, 9035, 9036, 9096, 9102 and 9122.
                DRAROVEL_UnitsInitEpsg(this);
                DRAROVEL_UnitsInitCommon(this);
            }
            finally
            {
                UnlockThread() ;
            }
        }

        /// <summary>
        /// <para>
        ///    Array indexer for DRAROVEL_CSUnits objects.
        /// </para>
        /// <para>
        ///    Encapsulates Item method.
        /// </para>
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Units")] 
        public DRAROVEL_CSUnits this[int _idx]
        {
            // IndexerName gives this indexer the metadata name Units instead of the default Item.
            // Reads go through fget_Units and so take the lock.
            get
            {
                return fget_Units(_idx);
            }
        }

        #region Private
        /// <summary>
        /// Types must be equal and factors must differ by less than 1e-10 in absolute terms. With
        /// no relative scaling, 1609.344 and 1609.3472186944375 differ by about 0.0032 and do not
        /// match. Callers pass a non-null unit; a null one would throw when UnitsType is read.
        /// </summary>
        internal static bool unitMatches(ref DRAROVEL_UnitsPrepare_State _state, DRAROVEL_CSUnits unit)
        {
            var __result = (((unit.UnitsType == _state._type)) && ((LorlaRel.RTL.__Global.Abs(unit.Factor - _state._factor) < 0.0000000001)));
            return __result;
        }

        internal static DRAROVEL_CSUnits unitAt(ref DRAROVEL_UnitsPrepare_State _state, int _index)
        {
            DRAROVEL_CSUnits result = null;
            // Entries with a positive MasterEPSG are excluded from the scan. The cast selects the
            // base indexer rather than this class's locked one.
            if (((DRAROVEL_CSAbstractList)_state._obj)[_index].MasterEPSG > 0)
                result = null;
            else
                result = ((DRAROVEL_CSAbstractList)_state._obj)[_index] as DRAROVEL_CSUnits;

            return result;
        }

        internal static DRAROVEL_CSUnits addCustomUnit(ref DRAROVEL_UnitsPrepare_State _state)
        {
            // The state is passed by ref, so replacing an empty WKT with Custom_Unit also changes
            // state.wkt in Prepare.
            if (LorlaRel.RTL.__Global.IsStringEmpty(_state.wkt)) _state.wkt = "Custom_Unit";
            // This goes through the public Add, so the WKT also passes through uniqueWkt and the
            // lock is taken again inside Prepare's lock.
            var unit = _state._obj.Add(-1, _state.wkt, _state._symbol, _state._type, _state._factor);
            return unit;
        }

        internal void DRAROVEL_UnitsInitEpsg(DRAROVEL_CSUnitsList obj)
        {
            // The helper struct only carries the target list into the static seeding parts.
            var __temp = new DRAROVEL_UnitsInitEpsg_Helper();
            __temp._cs = obj;
            // The parts must run in this order: Part_2 begins with aliases of 9061, which Part_1
            // adds last.
            DRAROVEL_Epsg_Init_Part_1(ref __temp);
            DRAROVEL_Epsg_Init_Part_2(ref __temp);
            DRAROVEL_Epsg_Init_Part_3(ref __temp);
        }

        internal static void DRAROVEL_Epsg_Init_Part_1(ref DRAROVEL_UnitsInitEpsg_Helper __temp) { var obj = __temp._cs; {
                // Each unit is added before the AddAlias calls, with code -1, that name its code
                // as their target. Linear factors are metres per unit: 0.001 here, 1 for 9001.
                obj.Add(1025 , "millimetre" , "mm" , DRAROVEL_CSUnitsType.Linear, 0.001);

                obj.AddAlias(-1 , "millimeter", 1025 );

                obj.AddAlias(-1 , "mm", 1025 );
                // Angular factors are radians per unit, with 9101 radian at 1. A milliarc-second
                // is π/648000000, about 4.848e-9.
                obj.Add(1031 , "milliarc_second" , "msec" , DRAROVEL_CSUnitsType.Angular, 4.8481368110953594E-9);

                obj.AddAlias(-1 , "0_001_seca", 1031);

                obj.AddAlias(-1 , "angular_millisecond", 1031);

                obj.AddAlias(-1 , "mas", 1031);

                obj.AddAlias(-1 , "msec", 1031);
                obj.Add(1033 , "centimetre" , "cm" , DRAROVEL_CSUnitsType.Linear, 0.01);

                obj.AddAlias(-1 , "centimeter" , 1033 );

                obj.AddAlias(-1 , "cm" , 1033 );

                obj.Add(9001 , "metre" , "m" , DRAROVEL_CSUnitsType.Linear, 1);

                obj.AddAlias(-1 , "International_metre" , 9001 );

                obj.AddAlias(-1 , "m" , 9001 );

                obj.AddAlias(-1 , "meter" , 9001 );

                obj.Add(9002 , "foot" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3048);

                obj.AddAlias(-1 , "ft" , 9002 );

                obj.AddAlias(-1 , "international_foot" , 9002 );

                // The US survey foot is 1200/3937 m, which gives 0.30480060960121924, about 6.1e-7
                // more than the international foot 9002; unitMatches tells the two apart.
                obj.Add(9003 , "US_survey_foot" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30480060960121924);

                obj.AddAlias(-1 , "American_foot" , 9003 );

                obj.AddAlias(-1 , "ft_US" , 9003 );

                obj.AddAlias(-1 , "ftUS" , 9003 );

                obj.Add(9005 , "Clarke_s_foot" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047972654);

                obj.AddAlias(-1 , "Clarke_foot" , 9005 );

                obj.AddAlias(-1 , "ft_Cla" , 9005 );

                obj.AddAlias(-1 , "ftCla" , 9005 );

                obj.AddAlias(-1 , "South_African_geodetic_foot" , 9005 );

                obj.Add(9014 , "fathom" , "ftm" , DRAROVEL_CSUnitsType.Linear, 1.8288);

                obj.AddAlias(-1 , "f" , 9014 );

                obj.AddAlias(-1 , "fathom_A" , 9014 );

                obj.AddAlias(-1 , "international_fathom" , 9014 );

                obj.Add(9030 , "nautical_mile" , "NM" , DRAROVEL_CSUnitsType.Linear, 1852);

                obj.AddAlias(-1 , "International_nautical_mile" , 9030 );

                obj.AddAlias(-1 , "mi_naut" , 9030 );

                obj.AddAlias(-1 , "NM" , 9030 );

                obj.Add(9031 , "German_legal_metre" , "glm" , DRAROVEL_CSUnitsType.Linear, 1.0000135965);

                obj.AddAlias(-1 , "GLM" , 9031 );

                obj.AddAlias(-1 , "m_Ger" , 9031 );

                // A chain is 66 feet and a link a hundredth of a chain: 66 × 0.30480060960121924 =
                // 20.11684023368047, and 9034 is its hundredth. The mile 9035 is 5280 US survey
                // feet.
                obj.Add(9033 , "US_survey_chain" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.11684023368047);

                obj.AddAlias(-1 , "chain_US" , 9033 );

                obj.AddAlias(-1 , "chUS" , 9033 );

                obj.Add(9034 , "US_survey_link" , "li" , DRAROVEL_CSUnitsType.Linear, 0.2011684023368047);

                obj.AddAlias(-1 , "link_US" , 9034 );

                obj.AddAlias(-1 , "lkUS" , 9034 );

                obj.Add(9035 , "US_survey_mile" , "mi" , DRAROVEL_CSUnitsType.Linear, 1609.3472186944375);

                obj.AddAlias(-1 , "mi_US" , 9035 );

                obj.AddAlias(-1 , "miUS" , 9035 );

                obj.Add(9036 , "kilometre" , "km" , DRAROVEL_CSUnitsType.Linear, 1000);

                obj.AddAlias(-1 , "kilometer" , 9036 );

                obj.AddAlias(-1 , "km" , 9036 );

                obj.Add(9037 , "Clarke_s_yard" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143917962);

                obj.AddAlias(-1 , "Clarke_yard" , 9037 );

                obj.AddAlias(-1 , "yd_Cla" , 9037 );

                obj.AddAlias(-1 , "ydCla" , 9037 );

                obj.Add(9038 , "Clarke_s_chain" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.1166195164);

                obj.AddAlias(-1 , "chain_Cla" , 9038 );

                obj.AddAlias(-1 , "chCla" , 9038 );

                obj.AddAlias(-1 , "Clarke_chain" , 9038 );

                obj.Add(9039 , "Clarke_s_link" , "li" , DRAROVEL_CSUnitsType.Linear, 0.201166195164);

                obj.AddAlias(-1 , "Clarke_link" , 9039 );

                obj.AddAlias(-1 , "link_Clarke_s_ratio" , 9039 );

                obj.AddAlias(-1 , "link_Cla" , 9039 );

                obj.AddAlias(-1 , "lkCla" , 9039 );

                obj.Add(9040 , "British_yard_Sears_1922" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143984146160287);

                // The alias name yard is also given to 9050, 9060, 9084 and 9085, and foot_A,
                // chain and link likewise recur under several codes.
                obj.AddAlias(-1 , "yard" , 9040 );

                obj.AddAlias(-1 , "yd_Se" , 9040 );

                obj.AddAlias(-1 , "ydSe" , 9040 );

                obj.Add(9041 , "British_foot_Sears_1922" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047994715386762);

                obj.AddAlias(-1 , "foot_A" , 9041 );

                obj.AddAlias(-1 , "ft_Se" , 9041 );

                obj.AddAlias(-1 , "ftSe" , 9041 );

                obj.Add(9042 , "British_chain_Sears_1922" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.116765121552632);

                obj.AddAlias(-1 , "chain" , 9042 );

                obj.AddAlias(-1 , "chain_Se" , 9042 );

                obj.AddAlias(-1 , "chSe" , 9042 );

                obj.Add(9043 , "British_link_Sears_1922" , "li" , DRAROVEL_CSUnitsType.Linear, 0.2011676512155263);

                obj.AddAlias(-1 , "link" , 9043 );

                obj.AddAlias(-1 , "link_Se" , 9043 );

                obj.AddAlias(-1 , "lkSe" , 9043 );

                obj.Add(9050 , "British_yard_Benoit_1895_A" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143992);

                obj.AddAlias(-1 , "yard" , 9050 );

                obj.AddAlias(-1 , "yd_BnA" , 9050 );

                obj.AddAlias(-1 , "ydBnA" , 9050 );

                obj.Add(9051 , "British_foot_Benoit_1895_A" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047997333333333);

                obj.AddAlias(-1 , "foot_A" , 9051 );

                obj.AddAlias(-1 , "ft_BnA" , 9051 );

                obj.AddAlias(-1 , "ftBnA" , 9051 );

                obj.Add(9052 , "British_chain_Benoit_1895_A" , "ft" , DRAROVEL_CSUnitsType.Linear, 20.1167824);

                obj.AddAlias(-1 , "chain" , 9052 );

                obj.AddAlias(-1 , "chain_BnA" , 9052 );

                obj.AddAlias(-1 , "chBnA" , 9052 );

                obj.Add(9053 , "British_link_Benoit_1895_A" , "li" , DRAROVEL_CSUnitsType.Linear, 0.201167824);

                obj.AddAlias(-1 , "link" , 9053 );

                obj.AddAlias(-1 , "link_BnA" , 9053 );

                obj.AddAlias(-1 , "lkBnA" , 9053 );

                obj.Add(9060 , "British_yard_Benoit_1895_B" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143992042898124);

                obj.AddAlias(-1 , "yard" , 9060 );

                obj.AddAlias(-1 , "yd_BnB" , 9060 );

                obj.AddAlias(-1 , "ydBnB" , 9060 );

                obj.Add(9061 , "British_foot_Benoit_1895_B" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30479973476327077);
            }}

        internal static void DRAROVEL_Epsg_Init_Part_2(ref DRAROVEL_UnitsInitEpsg_Helper __temp) { var obj = __temp._cs; {
                obj.AddAlias(-1 , "foot_A" , 9061 );

                obj.AddAlias(-1 , "ft_BnB" , 9061 );

                obj.AddAlias(-1 , "ftBnB" , 9061 );

                obj.Add(9062 , "British_chain_Benoit_1895_B" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.116782494375872);

                obj.AddAlias(-1 , "chain" , 9062 );

                obj.AddAlias(-1 , "chain_BnB" , 9062 );

                obj.AddAlias(-1 , "chBnB" , 9062 );

                obj.Add(9063 , "British_link_Benoit_1895_B" , "li" , DRAROVEL_CSUnitsType.Linear, 0.2011678249437587);

                obj.AddAlias(-1 , "link" , 9063 );

                obj.AddAlias(-1 , "link_BnB" , 9063 );

                obj.AddAlias(-1 , "lkBnB" , 9063 );

                obj.Add(9070 , "British_foot_1865" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30480083333333335);

                obj.AddAlias(-1 , "foot_A" , 9070 );

                obj.AddAlias(-1 , "ft_Br65" , 9070 );

                obj.AddAlias(-1 , "ftBr_65" , 9070 );

                obj.Add(9080 , "Indian_foot" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30479951024814694);

                obj.AddAlias(-1 , "ft_Ind" , 9080 );

                obj.AddAlias(-1 , "ftInd" , 9080 );

                obj.AddAlias(-1 , "Indian_geodetic_foot" , 9080 );

                obj.Add(9081 , "Indian_foot_1937" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30479841);

                obj.AddAlias(-1 , "ft_Ind37" , 9081 );

                obj.AddAlias(-1 , "ftInd_37" , 9081 );

                obj.AddAlias(-1 , "Indian_geodetic_foot" , 9081 );

                obj.Add(9082 , "Indian_foot_1962" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047996);

                obj.AddAlias(-1 , "ft_Ind62" , 9082 );

                obj.AddAlias(-1 , "ftInd_62" , 9082 );

                obj.Add(9083 , "Indian_foot_1975" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047995);

                obj.AddAlias(-1 , "ft_Ind75" , 9083 );

                obj.AddAlias(-1 , "ftInd_75" , 9083 );

                obj.Add(9084 , "Indian_yard" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143985307444408);

                obj.AddAlias(-1 , "yard" , 9084 );

                obj.AddAlias(-1 , "yd_Ind" , 9084 );

                obj.AddAlias(-1 , "ydInd" , 9084 );

                obj.Add(9085 , "Indian_yard_1937" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.91439523);

                obj.AddAlias(-1 , "yard" , 9085 );

                obj.AddAlias(-1 , "yd_Ind37" , 9085 );

                obj.AddAlias(-1 , "ydInd_37" , 9085 );

                obj.Add(9086 , "Indian_yard_1962" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143988);

                obj.AddAlias(-1 , "yd_Ind62" , 9086 );

                obj.AddAlias(-1 , "ydInd_62" , 9086 );

                obj.Add(9087 , "Indian_yard_1975" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9143985);

                obj.AddAlias(-1 , "yd_Ind75" , 9087 );

                obj.AddAlias(-1 , "ydInd_75" , 9087 );

                // The statute mile is 5280 × 0.3048 = 1609.344 m, about 0.0032 m shorter than the
                // US survey mile 9035 added in Part_1.
                obj.Add(9093 , "Statute_mile" , "mi" , DRAROVEL_CSUnitsType.Linear, 1609.344);

                obj.AddAlias(-1 , "mi" , 9093 );

                obj.AddAlias(-1 , "mile" , 9093 );

                obj.Add(9094 , "Gold_Coast_foot" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3047997101815088);

                obj.AddAlias(-1 , "foot_A" , 9094 );

                obj.AddAlias(-1 , "ft_GC" , 9094 );

                obj.AddAlias(-1 , "ftGC" , 9094 );

                obj.Add(9095 , "British_foot_1936" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.3048007491);

                obj.AddAlias(-1 , "foot_A" , 9095 );

                obj.AddAlias(-1 , "ft_Br36" , 9095 );

                obj.AddAlias(-1 , "ftBr_36" , 9095 );

                obj.Add(9096 , "yard" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.9144);

                obj.AddAlias(-1 , "international_yard" , 9096 );

                obj.AddAlias(-1 , "yd" , 9096 );

                obj.Add(9097 , "chain" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.1168);

                obj.AddAlias(-1 , "ch" , 9097 );

                obj.AddAlias(-1 , "chain_A" , 9097 );

                obj.AddAlias(-1 , "international_chain" , 9097 );

                obj.Add(9098 , "link" , "li" , DRAROVEL_CSUnitsType.Linear, 0.201168);

                obj.AddAlias(-1 , "international_link" , 9098 );

                obj.AddAlias(-1 , "link_A" , 9098 );

                obj.AddAlias(-1 , "lk" , 9098 );

                obj.Add(9099 , "British_yard_Sears_1922_truncated" , "yd" , DRAROVEL_CSUnitsType.Linear, 0.914398);

                obj.AddAlias(-1 , "yard_A" , 9099 );

                obj.AddAlias(-1 , "yd_SeT" , 9099 );

                obj.AddAlias(-1 , "ydSe_T" , 9099 );

                obj.Add(9101 , "radian" , "rad" , DRAROVEL_CSUnitsType.Angular, 1);

                obj.AddAlias(-1 , "rad" , 9101 );

                // 0.017453292519943295 is π/180. Code 9122 in Part_3 carries the same factor, so a
                // type-and-factor scan in Prepare finds whichever of the two comes first and is
                // not skipped.
                obj.Add(9102 , "degree" , "deg" , DRAROVEL_CSUnitsType.Angular, 0.017453292519943295);

                obj.AddAlias(-1 , "angular_degree" , 9102 );

                obj.AddAlias(-1 , "deg" , 9102 );

                obj.AddAlias(-1 , "dega" , 9102 );

                obj.Add(9103 , "arc_minute" , "min" , DRAROVEL_CSUnitsType.Angular, 0.0002908882086657216);

                obj.AddAlias(-1 , "angular_minute" , 9103 );

                obj.AddAlias(-1 , "min" , 9103 );

                obj.AddAlias(-1 , "mina" , 9103 );

                obj.Add(9104 , "arc_second" , "sec" , DRAROVEL_CSUnitsType.Angular, 4.84813681109536E-6);

                obj.AddAlias(-1 , "angular_second" , 9104 );

                obj.AddAlias(-1 , "sec" , 9104 );

                obj.AddAlias(-1 , "seca" , 9104 );

                // A grad is π/200 rad; the centesimal minute and second below are a hundredth and
                // a ten-thousandth of that.
                obj.Add(9105 , "grad" , "grad" , DRAROVEL_CSUnitsType.Angular, 0.015707963267948967);

                obj.AddAlias(-1 , "gon" , 9105 );

                obj.AddAlias(-1 , "gon" , 9105 );

                obj.AddAlias(-1 , "gr" , 9105 );

                // 9106 has the same factor as 9105. Add returns the unit just created, so
                // MarkDeprecated applies to that entry.
                obj.Add(9106 , "gon" , "gon" , DRAROVEL_CSUnitsType.Angular, 0.015707963267948967).MarkDeprecated(true);

                obj.AddAlias(-1 , "g" , 9106 );

                obj.AddAlias(-1 , "gon_A" , 9106 );

                obj.Add(9109 , "microradian" , "urad" , DRAROVEL_CSUnitsType.Angular, 0.000001);

                obj.AddAlias(-1 , "urad" , 9109 );

                obj.Add(9112 , "centesimal_minute" , "cgr" , DRAROVEL_CSUnitsType.Angular, 0.00015707963267948965);

                obj.AddAlias(-1 , "centesimal_minute" , 9112 );

                obj.AddAlias(-1 , "cgr" , 9112 );

                obj.AddAlias(-1 , "c" , 9112 );

                obj.Add(9113 , "centesimal_second" , "ccgr" , DRAROVEL_CSUnitsType.Angular, 0.0000015707963267948967);

                obj.AddAlias(-1 , "centesimal_second" , 9113 );

                obj.AddAlias(-1 , "cc" , 9113 );

                obj.AddAlias(-1 , "ccgr" , 9113 );
            }}

        internal static void DRAROVEL_Epsg_Init_Part_3(ref DRAROVEL_UnitsInitEpsg_Helper __temp) { var obj = __temp._cs; {
                // A mil of 6400 to the circle is 2π/6400 rad = 0.0009817477042468104.
                obj.Add(9114 , "mil_6400" , "mil" , DRAROVEL_CSUnitsType.Angular, 0.0009817477042468104);

                obj.AddAlias(-1 , "angular_mil" , 9114 );

                obj.AddAlias(-1 , "mil" , 9114 );

                obj.AddAlias(-1 , "mila" , 9114 );

                obj.Add(9122 , "degree_supplier_to_define_representation" , "deg" , DRAROVEL_CSUnitsType.Angular, 0.017453292519943295);

                obj.AddAlias(-1 , "deg" , 9122 );

                // Every bin-width unit is marked deprecated when added. Their factors are
                // multiples of the US survey foot or of the metre, e.g. 330 × 0.30480060960121924
                // = 100.58420116840234.
                obj.Add(9204 , "Bin_width_330_US_survey_feet" , "Bin330ftUS" , DRAROVEL_CSUnitsType.Linear, 100.58420116840234).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin330ftUS" , 9204 );

                obj.Add(9205 , "Bin_width_165_US_survey_feet" , "Bin165ftUS" , DRAROVEL_CSUnitsType.Linear, 50.29210058420117).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin165ftUS" , 9205 );

                obj.Add(9206 , "Bin_width_82_5_US_survey_feet" , "Bin82_5ftUS" , DRAROVEL_CSUnitsType.Linear, 25.146050292100586).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin82_5ftUS" , 9206 );

                obj.Add(9207 , "Bin_width_37_5_metres" , "Bin37_5m" , DRAROVEL_CSUnitsType.Linear, 37.5).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin37_5m" , 9207 );

                obj.Add(9208 , "Bin_width_25_metres" , "Bin25m" , DRAROVEL_CSUnitsType.Linear, 25).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin25m" , 9208 );

                obj.Add(9209 , "Bin_width_12_5_metres" , "Bin12_5m" , DRAROVEL_CSUnitsType.Linear, 12.5).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin12_5m" , 9209 );

                obj.Add(9210 , "Bin_width_6_25_metres" , "Bin6_25m" , DRAROVEL_CSUnitsType.Linear, 6.25).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin6_25m" , 9210 );

                obj.Add(9211 , "Bin_width_3_125_metres" , "Bin3_125m" , DRAROVEL_CSUnitsType.Linear, 3.125).MarkDeprecated(true);

                obj.AddAlias(-1 , "Bin3_125m" , 9211 );

                obj.Add(9300 , "British_foot_Sears_1922_truncated" , "ft" , DRAROVEL_CSUnitsType.Linear, 0.30479933333333337);

                obj.AddAlias(-1 , "foot_A" , 9300 );

                obj.AddAlias(-1 , "ft_SeT" , 9300 );

                obj.AddAlias(-1 , "ftSe_T" , 9300 );

                obj.Add(9301 , "British_chain_Sears_1922_truncated" , "ch" , DRAROVEL_CSUnitsType.Linear, 20.116756);

                obj.AddAlias(-1 , "chain_A" , 9301 );

                obj.AddAlias(-1 , "chain_SeT" , 9301 );

                obj.AddAlias(-1 , "chSe_T" , 9301 );

                obj.Add(9302 , "British_link_Sears_1922_truncated" , "li" , DRAROVEL_CSUnitsType.Linear, 0.20116756);

                obj.AddAlias(-1 , "link_A" , 9302 );

                obj.AddAlias(-1 , "link_SeT" , 9302 );

                obj.AddAlias(-1 , "lkSe_T" , 9302 );
            }}

        internal void DRAROVEL_UnitsInitCommon(DRAROVEL_CSUnitsList obj)
        {
            var __temp = new DRAROVEL_UnitsInitCommon_Helper();
            __temp._cs = obj;
            // Part_1 and Part_2 create codes 904001 to 904003, 904101 and 904103, which the
            // subunit arrays in Part_3 list, so the parts must run in this order.
            DRAROVEL_Common_Init_Part_1(ref __temp);
            DRAROVEL_Common_Init_Part_2(ref __temp);
            DRAROVEL_Common_Init_Part_3(ref __temp);
            DRAROVEL_Common_Init_Part_4(ref __temp);
        }

        internal static void DRAROVEL_Common_Init_Part_1(ref DRAROVEL_UnitsInitCommon_Helper __temp) { var obj = __temp._cs; {
                // Codes 9001 and 9122 already exist after the EPSG seeding, so they go through Fix
                // here, while the new codes below use Add or AddAlias.
                obj.Fix(9001 , "Meter" , "m" , DRAROVEL_CSUnitsType.Linear, 1);

                obj.AddAlias(-1 , "metre", 9001);

                obj.Fix(9122 , "Degree" , "deg" , DRAROVEL_CSUnitsType.Angular, 0.017453292519943295);

                // These aliases get their own codes, 904001 and 904002, instead of -1, so the
                // Metric set in Part_3 can list them by number.
                obj.AddAlias(904001 , "Milimeter", 1025);

                obj.AddAlias(904002 , "Centimeter", 1033);

                obj.Add(904003 , "Inch" , "in" , DRAROVEL_CSUnitsType.Linear, 0.0254);
            }}

        internal static void DRAROVEL_Common_Init_Part_2(ref DRAROVEL_UnitsInitCommon_Helper __temp) { var obj = __temp._cs; {
                // Areal factors are square metres per unit: a hectare is 10000 and an
                // international acre 4046.8564224.
                obj.Add(904101 , "Hectar" , "h" , DRAROVEL_CSUnitsType.Areal, 10000);

                obj.Add(904102 , "Acre_International" , "ac" , DRAROVEL_CSUnitsType.Areal, 4046.8564224);

                obj.Add(904103 , "US_Survey_Acre" , "ac" , DRAROVEL_CSUnitsType.Areal, 4046.87261);
            }}

        internal static void DRAROVEL_Common_Init_Part_3(ref DRAROVEL_UnitsInitCommon_Helper __temp) { var obj = __temp._cs; {
                // Each AddAuto array lists the codes of one unit system. Metric uses the 904001
                // and 904002 aliases for millimetre and centimetre, then metre, hectare and
                // kilometre.
                obj.AddAuto(904201 , "Metric" , new int[] { 904001, 904002, 9001, 904101, 9036 } );

                obj.AddAuto(904202 , "US" , new int[] { 904003 , 9003 , 9096 , 904103 , 9035 } );
            }}

        internal static void DRAROVEL_Common_Init_Part_4(ref DRAROVEL_UnitsInitCommon_Helper __temp) { var obj = __temp._cs; {
                // This runs last, once both 9102 from the EPSG table and 9122, which Part_1 passed
                // through Fix, are in the list.
                obj.Alias(9102 , 9122);
            }}

        /// <summary>
        /// Each helper struct only holds the list being seeded, passed by ref to the static parts.
        /// </summary>
        internal struct DRAROVEL_UnitsInitEpsg_Helper
        {
            public DRAROVEL_CSUnitsList _cs;
        }

        internal struct DRAROVEL_UnitsInitCommon_Helper
        {
            public DRAROVEL_CSUnitsList _cs;
        }

        /// <summary>
        /// Carries Prepare's request into the static helpers; _obj is both the list searched and
        /// the list addCustomUnit adds to.
        /// </summary>
        internal struct DRAROVEL_UnitsPrepare_State
        {
            public DRAROVEL_CSUnitsType _type;
            public double _factor;
            public DRAROVEL_CSUnitsList _obj;
            public String wkt;
            public string _symbol;
        }
        #endregion //Private
    }
}
