/*
 * Keeps a catalogue of projected coordinate systems and resolves a request, made of an EPSG code,
 * a WKT name, datum, units, projection codes and parameter values, to one entry. Add builds an
 * entry with a name from uniqueWkt and appends it. Prepare holds the list lock while it looks the
 * request up by EPSG, then by canonical WKT, then by scanning every entry for matching parameters,
 * and adds a custom entry only when all of these fail. It passes its working values to the static
 * helpers in a JL5 struct by reference. Init clears the list and refills it through group
 * builders, which receive the list and a parameter record in small state structs.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSProjectedCoordinateSystemList : DRAROVEL_CSAbstractList
	{

		/// <summary>
		/// Convenience overload that forwards to the full Add with _reversed set to false and _area
		/// set to 0.
		/// </summary>
		public  virtual DRAROVEL_CSProjectedCoordinateSystem  Add( int                        _epsg ,
		                          string                     _wkt ,
		                          int                        _geogcs ,
		                          int                        _units ,
		                          int                        _projection ,
		                          DRAROVEL_CSProjParameters      _parameters )
		{
			DRAROVEL_CSProjectedCoordinateSystem result = this.Add(_epsg,_wkt,_geogcs,_units,_projection,_parameters,false,0);
			return result;
		}
		
		public  virtual DRAROVEL_CSProjectedCoordinateSystem Add
		(
			int                      _epsg ,
			string                   _wkt ,
			int                      _geogcs ,
			int                      _units ,
			int                      _projection ,
			DRAROVEL_CSProjParameters    _parameters ,
			bool                     _reversed ,
			int                      _area
		)
		{
			// The WKT passes through uniqueWkt before it is stored, so the name saved on the entry
			// may differ from the _wkt the caller gave.
			DRAROVEL_CSProjectedCoordinateSystem result =
				new LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem(
					_epsg,
					uniqueWkt(_epsg,_wkt),
					_geogcs,
					_units,
					_projection,
					_parameters,
					_reversed,
					_area
				);
			// Appends with no search for an equivalent entry; use Prepare when an existing match
			// should be reused. Add takes no lock itself; Prepare reaches it through AddCustom
			// while it already holds the lock.
			base.Add(result);
			return result;
		}

		/// <summary>
		/// Convenience overload of Prepare with _reversed false and _area 0, the same defaults as
		/// the short Add.
		/// </summary>
		public  virtual LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem  Prepare(
			 int                      _epsg ,
			 string                   _wkt ,
			 int                      _geogcs ,
			 int                      _units ,
			 int                      _projection ,
			 DRAROVEL_CSProjParameters    _parameters
		)
		{
			DRAROVEL_CSProjectedCoordinateSystem result = this.Prepare(_epsg,_wkt,_geogcs,_units,_projection,_parameters,false,0);
			return result;
		}
		
		public  virtual DRAROVEL_CSProjectedCoordinateSystem  Prepare(
			 int                      _epsg ,
			 string                   _wkt ,
			 int                      _geogcs ,
			 int                      _units ,
			 int                      _projection ,
			 DRAROVEL_CSProjParameters    _parameters ,
			 bool                     _reversed ,
			 int                      _area
		)
		{
			// Collects the request in one struct so the static helpers MatchesParameters,
			// CandidateAt and AddCustom can read it and update it by reference.
			var _state = default(DRAROVEL_CSProjectedCoordinateSystemList.JL5);
			_state._projection = _projection;
			_state._parameters = _parameters;
			_state.gu = this;
			_state._reversed = _reversed;
			_state._area = _area;
			
			var _wkt_new = (DRAROVEL_CSProjectedCoordinateSystem) null;
			var _createNew = false;
			var _item = (DRAROVEL_CSAbstract) null;
			
			// Every lookup and any custom add happen under one lock, so two threads that prepare
			// the same system cannot both miss and both add. The finally block releases the lock
			// even when a lookup throws.
			LockThread();
			try {
				_state.geogcs = _geogcs;
				// Normalizes the datum code: if the global datum list knows _geogcs, that entry's
				// own EPSG replaces it. Projection and units are normalized the same way below,
				// and the comparisons in MatchesParameters use these normalized codes.
				_item = __Global.CSDatumList().ByEPSG(_state.geogcs);
				if (_item != null) {
					_state.geogcs = _item.EPSG;
				}
				
				_state.projection = _state._projection;
				_item = __Global.CSProjList().ByEPSG(_state.projection);
				if (_item != null) {
					_state.projection = _item.EPSG;
				}
				
				_state.units = _units;
				_item = __Global.CSUnitsList().ByEPSG(_state.units);
				if (_item != null) {
					_state.units = _item.EPSG;
				}
				
				// cannonize wkt
				_createNew = true;
				// Lookups use the canonical form. The raw _wkt is still the value tested for
				// emptiness below.
				_state.wkt = __Global.CanonicalWKT(_wkt);
				
				// cs.ByEPSG
				_wkt_new = null;
				// An EPSG of zero or below skips the direct code lookup.
				if (_epsg > 0)
					_wkt_new = ByEPSG(_epsg);
				// cs.ByWKT canonical WKT
				if (!LorlaRel.RTL.__Global.IsStringEmpty(_wkt)) {
					if (_wkt_new==null)
						_wkt_new = ByWKT(_state.wkt);
					
					// cs.ByWKT canonical WKT with the PCS_ prefix toggled
					if (_wkt_new==null) {
						// UpperCase makes the prefix test ignore case. When Pos returns 0, the
						// lookup uses the text copied from offset 4 for up to 8192 characters.
						// Otherwise it uses the text with "PCS_" put in front.
						if (LorlaRel.RTL.__Global.Pos("PCS_", LorlaRel.RTL.__Global.UpperCase(_state.wkt)) == 0) {
							_wkt_new = ByWKT(LorlaRel.RTL.__Global.Copy(_state.wkt, 4, 8192));
						}
						else {
							_wkt_new = ByWKT("PCS_" + _state.wkt);
						}
					}
				}
				
				if (_wkt_new != null) {
					// An entry found by code or name is reused only if its datum, units,
					// projection and parameters also match. Otherwise _createNew stays true and
					// the full scan below runs.
					if (MatchesParameters(ref _state, _wkt_new)) {
						_createNew = false;
					}
				}
				
				if (_createNew) {
					_wkt_new = null;
					// On an empty list this is -1, so the loop does not run and the code falls
					// through to the EPSG lookup and then to AddCustom.
					var _index_max = Count()-1;
					for (_state.i = 0; _state.i <= _index_max; _state.i++) {
						// The loop index also lives in _state.i because CandidateAt reads it
						// there. Entries that CandidateAt rejects are skipped, and the first entry
						// whose parameters match ends the loop.
						_wkt_new = CandidateAt(ref _state, _state.i);
						if (_wkt_new == null)
							continue;
						if (MatchesParameters(ref _state, _wkt_new)) {
							break;
						}
						_wkt_new = null;
					}
					
					if (_wkt_new == null) {
						// This is reached whatever the sign of _epsg. An entry with the requested
						// EPSG code is returned here even when its parameters did not match, so a
						// custom entry is added only when no entry has that code.
						_wkt_new = ByEPSG(_epsg);
						if (_wkt_new == null) {
							_wkt_new = AddCustom(ref _state);
						}
					}
				}
			}
			finally {
				UnlockThread();
			}
			return _wkt_new;
		}
		
		/// <summary>
		/// Builds a temporary entry from the arguments, under the lock, and hands it to base.Fix.
		/// The result is whatever base.Fix returns, cast to a projected system, or null if it is
		/// some other type.
		/// </summary>
		public  virtual DRAROVEL_CSProjectedCoordinateSystem Fix
		(
		 int                      _epsg ,
		 string                   _wkt ,
		 int                      _geogcs ,
		 int                      _units ,
		 int                      _projection ,
		 DRAROVEL_CSProjParameters    _parameters ,
		 bool                     _reversed ,
		 int                      _area
		)
		{
			DRAROVEL_CSProjectedCoordinateSystem temp = null;
			LockThread();
			try {
				temp = new LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem
				(
					_epsg,
					uniqueWkt(_epsg, _wkt),
					_geogcs,
					_units,
					_projection,
					_parameters,
					_reversed,
					_area
				);
				try {
					return base.Fix( temp ) as DRAROVEL_CSProjectedCoordinateSystem;
				} finally {
					// The temporary is freed whether base.Fix returns or throws. FreeObject works
					// on an object reference, so the typed variable goes through a local of type
					// object and is assigned back afterwards.
					object tempObj = temp;
					LorlaRel.RTL.__Global.FreeObject(ref tempObj);
					temp = (DRAROVEL_CSProjectedCoordinateSystem) tempObj;
				}
			} finally {
				UnlockThread();
			}
		}
		
		/// <summary>
		/// The as cast gives null both when no entry has the code and when the entry found is not a
		/// projected system.
		/// </summary>
		public virtual DRAROVEL_CSProjectedCoordinateSystem  ByEPSG( int                _epsg )
		{
			DRAROVEL_CSProjectedCoordinateSystem result = base.ByEPSG(_epsg) as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem;
			return result;
		}
		
		/// <summary>
		/// Same as ByEPSG but looks up by WKT. Prepare passes it the canonical WKT.
		/// </summary>
		public virtual DRAROVEL_CSProjectedCoordinateSystem  ByWKT(        string               _wkt )
		{
			DRAROVEL_CSProjectedCoordinateSystem result = base.ByWKT(_wkt) as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem;
			return result;
		}
		
		public DRAROVEL_CSProjParameters    EmptyParams()
		{
			
			// Every angle and scale field is NaN and Zone is 0. This is the record DefaultParams
			// returns when it does not know the projection.
			var _p = new LorlaRel.RENNORIX.DRAROVEL_CSProjParameters() {
				CentralMeridian = double.NaN,
				LatitudeOfOrigin = double.NaN,
				FalseEasting = double.NaN,
				FalseNorthing = double.NaN,
				StandardParallel_1 = double.NaN,
				StandardParallel_2 = double.NaN,
				PseudoStandardParallel_1 = double.NaN,
				Zone = 0,
				ScaleFactor = double.NaN,
				LongitudeOfCenter = double.NaN,
				LatitudeOfCenter = double.NaN,
				Azimuth = double.NaN,
				LongitudeOfPoint_1 = double.NaN,
				LatitudeOfPoint_1 = double.NaN,
				LongitudeOfPoint_2 = double.NaN,
				LatitudeOfPoint_2 = double.NaN,
				XScale = double.NaN,
				YScale = double.NaN,
				XYPlaneRotation = double.NaN
			};
			return _p;
		}
		
		/// <param name="_proj_epsg"> EPSG code of projection </param>
		public DRAROVEL_CSProjParameters    DefaultParams(int _proj_epsg)
		{
			var _proj = (DRAROVEL_CSProjAbstract) null;
			var _p = EmptyParams();
			
			// When the projection list knows the code, that projection's own Parameters are
			// returned in place of the empty record.
			_proj = __Global.CSProjList().ByEPSG(_proj_epsg);
			if (_proj==null) {
				return _p;
			}
			
			_p = _proj.Parameters;
			return _p;
		}


		/// <param name="_zone"> UTM zone number (negative for southern hemisphere) </param>
		public DRAROVEL_CSProjParameters    DefaultParamsForUTM(int _zone)
		{
			var _p = default(DRAROVEL_CSProjParameters);
			var _i = 0;
			
			// Takes the defaults of projection 9807 as the base record. Zones outside 1..60 in
			// absolute value get these defaults back unchanged.
			_p = DefaultParams(9807);
			if (LorlaRel.RTL.__Global.Abs(_zone)>60)
			{
				return _p;
			}

			if (_zone==0)
			{
				return _p;
			}
			
			// _i is the zero-based zone index, so the sign of _zone affects only the false
			// northing below.
			_i = LorlaRel.RTL.__Global.Abs(_zone)-1;
			
			if (_zone < 0) {
				// A negative zone takes a false northing of 10,000,000. A positive zone takes 0.
				_p.FalseNorthing = 10000000.0;
			} else {
				_p.FalseNorthing = 0.0;
			}
			
			_p.FalseEasting = 500000.0;
			// The central meridian is in radians and sits at the middle of a 6-degree band that
			// starts at -180 degrees. For zone 33, _i = 32, and (32.5)·π/30 − π = π/12, which is
			// 15°. For zone -1, _i = 0, which gives -177°.
			_p.CentralMeridian = (_i+0.5)*Math.PI/30-Math.PI;
			_p.LatitudeOfOrigin = 0.0;
			_p.ScaleFactor = 0.9996;
			return _p;
		}
		
		public override void Init()
		{
			// Clear runs first, so each call rebuilds the list from the group builders alone.
			// Entries added earlier through Add or Prepare are dropped.
			this.Clear();
			
			// The same default record is handed unchanged to each of the three group builders.
			var _pp = default(DRAROVEL_CSProjParameters);
			
			InitFirstGroup(this, _pp);
			b56f(this, _pp);
			B56C(this, _pp);
		}

		internal static bool MatchesParameters( ref DRAROVEL_CSProjectedCoordinateSystemList.JL5 _state , LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem _cs )
		{
			bool result;
			double _datum_meridian;
			LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract _proj;

			// The first test compares the entry's datum, units and projection EPSG codes with the
			// normalized codes in _state. An entry missing any of these three objects never
			// matches.
			result = ( _cs.Geocs != null ) && ( _cs.Units != null ) && ( _cs.Projection != null ) && ( ( _cs.Geocs.EPSG == _state.geogcs ) && ( _cs.Units.EPSG == _state.units ) && ( _cs.Projection.EPSG == _state.projection ) );
			if( !result )
				return result;
			// get projection
			_proj = __Global.CSProjList().ByEPSG( _state._projection );
			if( _proj == null )
			{
				result = false;
				return result;
			}
			// get datum meridian
			_datum_meridian = _cs.Geocs.PrimeMeridian.Longitude;
			// check projection parameters
			result = true;
			// different projections have different sets of parameters
			if( _cs.ProjectionParamsSet != _proj.ParametersSet )
			{
				result = false;
				return result;
			}
			// DRAROVEL_CSProjParameter.CentralMeridian
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.CentralMeridian , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.CentralMeridian - _datum_meridian - _state._parameters.CentralMeridian ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LatitudeOfOrigin
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfOrigin , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LatitudeOfOrigin - _state._parameters.LatitudeOfOrigin ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.FalseEasting
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.FalseEasting , _cs.ProjectionParamsSet ) )
			{
				// False easting and northing are linear offsets, so they use the looser tolerance
				// of 0.01.
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.FalseEasting - _state._parameters.FalseEasting ) < 0.01 );
			}
			// DRAROVEL_CSProjParameter.FalseNorthing
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.FalseNorthing , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.FalseNorthing - _state._parameters.FalseNorthing ) < 0.01 );
			}
			// DRAROVEL_CSProjParameter.StandardParallel_1
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.StandardParallel_1 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.StandardParallel_1 - _state._parameters.StandardParallel_1 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.StandardParallel_2
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.StandardParallel_2 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.StandardParallel_2 - _state._parameters.StandardParallel_2 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.PseudoStandardParallel_1
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.PseudoStandardParallel_1 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.PseudoStandardParallel_1 - _state._parameters.PseudoStandardParallel_1 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.Zone
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.Zone , _cs.ProjectionParamsSet ) )
			{
				// Zone is an integer, so the 1e-7 tolerance amounts to exact equality.
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.Zone - _state._parameters.Zone ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.ScaleFactor
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.ScaleFactor , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.ScaleFactor - _state._parameters.ScaleFactor ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LongitudeOfCenter
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LongitudeOfCenter , _cs.ProjectionParamsSet ) )
			{
				// Like CentralMeridian, this longitude and the two point longitudes below are
				// compared after the datum meridian is removed.
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LongitudeOfCenter - _datum_meridian - _state._parameters.LongitudeOfCenter ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LatitudeOfCenter
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfCenter , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LatitudeOfCenter - _state._parameters.LatitudeOfCenter ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.Azimuth
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.Azimuth , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.Azimuth - _state._parameters.Azimuth ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LongitudeOfPoint_1
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LongitudeOfPoint_1 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LongitudeOfPoint_1 - _datum_meridian - _state._parameters.LongitudeOfPoint_1 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LatitudeOfPoint_1
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfPoint_1 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LatitudeOfPoint_1 - _state._parameters.LatitudeOfPoint_1 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LongitudeOfPoint_2
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LongitudeOfPoint_2 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LongitudeOfPoint_2 - _datum_meridian - _state._parameters.LongitudeOfPoint_2 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.LatitudeOfPoint_2
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfPoint_2 , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.LatitudeOfPoint_2 - _state._parameters.LatitudeOfPoint_2 ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.XScale
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.XScale , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.XScale - _state._parameters.XScale ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.YScale
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.YScale , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.YScale - _state._parameters.YScale ) < 1e-007 );
			}
			// DRAROVEL_CSProjParameter.XYPlaneRotation
			if( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.XYPlaneRotation , _cs.ProjectionParamsSet ) )
			{
				result = result && ( LorlaRel.RTL.__Global.Abs( _cs.ProjectionParams.XYPlaneRotation - _state._parameters.XYPlaneRotation ) < 1e-007 );
			}
			
			return result;
		}

		/// <summary>
		/// Returns null for an entry whose MasterEPSG is positive, so Prepare's scan skips it.
		/// Otherwise returns the entry at the current scan position cast to a projected system, or
		/// null if it is some other type.
		/// </summary>
		internal static DRAROVEL_CSProjectedCoordinateSystem CandidateAt( ref DRAROVEL_CSProjectedCoordinateSystemList.JL5 _state , int _index )
		{
			DRAROVEL_CSProjectedCoordinateSystem result;
			if( _state.gu[_index].MasterEPSG > 0 )
			{
				result = null;
				return result;
			}
			// Reads the position from _state.i. Prepare keeps this equal to _index.
			result = _state.gu[_state.i] as DRAROVEL_CSProjectedCoordinateSystem;
			return result;
		}

		internal static DRAROVEL_CSProjectedCoordinateSystem AddCustom( ref DRAROVEL_CSProjectedCoordinateSystemList.JL5 _state )
		{
			DRAROVEL_CSProjectedCoordinateSystem result;
			// An empty canonical WKT is replaced with "Custom_PCS" before the add, and Add then
			// passes it through uniqueWkt like any other name.
			if( LorlaRel.RTL.__Global.IsStringEmpty( _state.wkt ) )
			{
				_state.wkt = "Custom_PCS";
			}
			// Custom entries get EPSG -1 and use the normalized datum, units and projection codes
			// together with the caller's parameters, _reversed and _area.
			result = _state.gu.Add( -1 , _state.wkt , _state.geogcs , _state.units , _state.projection , _state._parameters , _state._reversed , _state._area );
			return result;
		}

		/// <summary>
		/// Wraps the list and the shared parameter record in an XLw struct and passes it by
		/// reference to each builder of the first group, in a fixed order.
		/// </summary>
		internal void InitFirstGroup( DRAROVEL_CSProjectedCoordinateSystemList _list , DRAROVEL_CSProjParameters _parameters )
		{
			DRAROVEL_CSProjectedCoordinateSystemList.XLw state;
			state = default( DRAROVEL_CSProjectedCoordinateSystemList.XLw ); 
			state._pp = _parameters;
			state._cs = _list;
			R5Lk( ref state );
			C5Lw( ref state );
			p5L4( ref state );
			H5Lj( ref state );
			H5La( ref state );
			d5L7( ref state );
			r5LD( ref state );
			D5L2( ref state );
			e5LF( ref state );
			k5Lv( ref state );
			v5Ls( ref state );
			o5Lg( ref state );
			g5LU( ref state );
			c5L0( ref state );
			w5L3( ref state );
			b5Lm( ref state );
			f5L8( ref state );
			h5LB( ref state );
			C5Li( ref state );
			i5Le( ref state );
			I5LQ( ref state );
			o5LK( ref state );
			y5Lz( ref state );
			p56b( ref state );
			h565( ref state );
			s56p( ref state );
			H56V( ref state );
			R56q( ref state );
			b56N( ref state );
			W56T( ref state );
			D56c( ref state );
			W561( ref state );
			R56S( ref state );
			F56O( ref state );
			U56X( ref state );
			q56R( ref state );
			T56P( ref state );
			D56t( ref state );
			I56o( ref state );
			j56r( ref state );
			L56H( ref state );
			j56A( ref state );
			A56L( ref state );
			j566( ref state );
			m56u( ref state );
			l56J( ref state );
			V56d( ref state );
			Q56y( ref state );
			S56G( ref state );
			H56W( ref state );
			y56E( ref state );
			p56Y( ref state );
			a56I( ref state );
		}
		
		/// <summary>
		/// Fills the record held in state._pp and returns it. Angular arguments are given in
		/// degrees and converted with DegToRad, so a centralMeridian of 15 is stored as about
		/// 0.2618. False easting, false northing, scale factor, the X and Y scales and the zone are
		/// stored as given.
		/// </summary>
		internal static DRAROVEL_CSProjParameters M5Lf( ref DRAROVEL_CSProjectedCoordinateSystemList.XLw state , double centralMeridian , double latitudeOfOrigin , double falseEasting , double falseNorthing , double standardParallel1 , double standardParallel2 , double pseudoStandardParallel1 , int zone , double scaleFactor , double longitudeOfCenter , double latitudeOfCenter , double azimuth , double longitudeOfPoint1 , double latitudeOfPoint1 , double longitudeOfPoint2 , double latitudeOfPoint2 , double xScale , double yScale , double xyPlaneRotation )
		{
			DRAROVEL_CSProjParameters result;
			DRAROVEL_CSProjParameters _p;
			_p = state._pp;
			_p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( centralMeridian );
			_p.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( latitudeOfOrigin );
			_p.FalseEasting = falseEasting;
			_p.FalseNorthing = falseNorthing;
			_p.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( standardParallel1 );
			_p.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( standardParallel2 );
			_p.PseudoStandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( pseudoStandardParallel1 );
			_p.Zone = zone;
			_p.ScaleFactor = scaleFactor;
			_p.LongitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( longitudeOfCenter );
			_p.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( latitudeOfCenter );
			_p.Azimuth = LorlaRel.RTL.__Global.DegToRad( azimuth );
			_p.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint1 );
			_p.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint1 );
			_p.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint2 );
			_p.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint2 );
			_p.XScale = xScale;
			_p.YScale = yScale;
			_p.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad( xyPlaneRotation );
			result = _p;
			return result;
		}
		
		/// <summary>
		/// Same conversion as M5Lf, but reads the record from an rLz state: angles pass through
		/// DegToRad, and linear values, scales and the zone are stored unchanged.
		/// </summary>
		internal static DRAROVEL_CSProjParameters a5Lx( ref DRAROVEL_CSProjectedCoordinateSystemList.rLz state , double centralMeridian , double latitudeOfOrigin , double falseEasting , double falseNorthing , double standardParallel1 , double standardParallel2 , double pseudoStandardParallel1 , int zone , double scaleFactor , double longitudeOfCenter , double latitudeOfCenter , double azimuth , double longitudeOfPoint1 , double latitudeOfPoint1 , double longitudeOfPoint2 , double latitudeOfPoint2 , double xScale , double yScale , double xyPlaneRotation )
		{
			DRAROVEL_CSProjParameters result;
			DRAROVEL_CSProjParameters _p;
			_p = state._pp;
			_p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( centralMeridian );
			_p.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( latitudeOfOrigin );
			_p.FalseEasting = falseEasting;
			_p.FalseNorthing = falseNorthing;
			_p.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( standardParallel1 );
			_p.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( standardParallel2 );
			_p.PseudoStandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( pseudoStandardParallel1 );
			_p.Zone = zone;
			_p.ScaleFactor = scaleFactor;
			_p.LongitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( longitudeOfCenter );
			_p.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( latitudeOfCenter );
			_p.Azimuth = LorlaRel.RTL.__Global.DegToRad( azimuth );
			_p.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint1 );
			_p.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint1 );
			_p.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint2 );
			_p.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint2 );
			_p.XScale = xScale;
			_p.YScale = yScale;
			_p.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad( xyPlaneRotation );
			result = _p;
			return result;
		}

		/// <summary>
		/// Same conversion as M5Lf and a5Lx, for builders that carry a C9J state.
		/// </summary>
		internal static DRAROVEL_CSProjParameters i5Ll( ref DRAROVEL_CSProjectedCoordinateSystemList.C9J state , double centralMeridian , double latitudeOfOrigin , double falseEasting , double falseNorthing , double standardParallel1 , double standardParallel2 , double pseudoStandardParallel1 , int zone , double scaleFactor , double longitudeOfCenter , double latitudeOfCenter , double azimuth , double longitudeOfPoint1 , double latitudeOfPoint1 , double longitudeOfPoint2 , double latitudeOfPoint2 , double xScale , double yScale , double xyPlaneRotation )
		{
			DRAROVEL_CSProjParameters result;
			DRAROVEL_CSProjParameters _p;
			_p = state._pp;
			_p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( centralMeridian );
			_p.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( latitudeOfOrigin );
			_p.FalseEasting = falseEasting;
			_p.FalseNorthing = falseNorthing;
			_p.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( standardParallel1 );
			_p.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( standardParallel2 );
			_p.PseudoStandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( pseudoStandardParallel1 );
			_p.Zone = zone;
			_p.ScaleFactor = scaleFactor;
			_p.LongitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( longitudeOfCenter );
			_p.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( latitudeOfCenter );
			_p.Azimuth = LorlaRel.RTL.__Global.DegToRad( azimuth );
			_p.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint1 );
			_p.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint1 );
			_p.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( longitudeOfPoint2 );
			_p.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( latitudeOfPoint2 );
			_p.XScale = xScale;
			_p.YScale = yScale;
			_p.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad( xyPlaneRotation );
			result = _p;
			return result;
		}

			/// <summary>
		/// State of one Prepare call, shared by its matching and custom-add helpers.
		/// </summary>
		internal struct JL5
		{
			/// <summary>
			/// The caller's raw projection code, kept apart from the normalized projection field
			/// because MatchesParameters looks the projection up by this raw value.
			/// </summary>
			public int _projection ;
			/// <summary>
			/// The requested parameter values, which MatchesParameters compares with each
			/// candidate's ProjectionParams.
			/// </summary>
			public DRAROVEL_CSProjParameters _parameters ;
			/// <summary>
			/// The list on which Prepare runs, so the static helpers can index it and call Add on
			/// it.
			/// </summary>
			public DRAROVEL_CSProjectedCoordinateSystemList gu ;
			public bool _reversed ;
			public int _area ;
			/// <summary>
			/// Datum, projection and units codes after normalization through the global lists,
			/// together with the canonical WKT.
			/// </summary>
			public int geogcs ;
			public int projection ;
			public int units ;
			public string wkt ;
			/// <summary>
			/// The current scan index in Prepare, read by CandidateAt.
			/// </summary>
			public int i ;
		}

		/// <summary>
		/// State handed to the builders of a group of predefined systems.
		/// </summary>
		internal struct XLw
		{
			/// <summary>
			/// The parameter record that the builder helpers fill, and the list that receives the
			/// built systems.
			/// </summary>
			public DRAROVEL_CSProjParameters _pp ;
			public DRAROVEL_CSProjectedCoordinateSystemList _cs ;
		}

		/// <summary>
		/// Same layout as XLw. It is the state that a5Lx reads its record from.
		/// </summary>
		internal struct rLz
		{
			public DRAROVEL_CSProjParameters _pp ;
			public DRAROVEL_CSProjectedCoordinateSystemList _cs ;
		}

		/// <summary>
		/// Same layout again. It is the state that i5Ll reads its record from.
		/// </summary>
		internal struct C9J
		{
			public DRAROVEL_CSProjParameters _pp ;
			public DRAROVEL_CSProjectedCoordinateSystemList _cs ;
		}

	}

}
