/*
 * Holds the catalogue of predefined map projections, each object built from a numeric code and a
 * name, and lets callers fetch one by position, by EPSG code or by WKT text. Init empties the list
 * and refills it through Add. Add stores each object through the base list and, when given a
 * positive master code, registers the stored entry's EPSG as an alias of that master. Each method
 * here either brackets its work with LockThread and UnlockThread in try/finally or calls one that
 * does. The lookups narrow the base result with an "as" cast, so a missing entry and a
 * non-projection entry both come back as null.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   List of all predefined projections.
	/// </summary>
	public class DRAROVEL_CSProjList : DRAROVEL_CSAbstractList
	{
		/// <summary>
		/// Casts the stored item with "as", so an item that is not a DRAROVEL_CSProjAbstract yields
		/// null rather than an exception; an index out of range is left to the base indexer.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract fget_Projection(int _idx)
		{
			// Taking the lock before reading base[_idx] stops the read from interleaving with
			// Init, which holds the lock from its Clear through its last Add.
			LockThread();
			try
			{
				// For example, a slot filled by Init with a DRAROVEL_CSProjMercator passes the
				// cast and is returned as is; the indexer at the end of the class reaches this
				// method, so both routes share the lock and the cast.
				return base[_idx] as DRAROVEL_CSProjAbstract;
			}
			finally
			{
				// Being in finally, the release also runs when the base indexer throws, so each
				// LockThread stays paired with an UnlockThread on the exception path.
				UnlockThread();
			}
		}

		/// <summary>
		///   Add a new DRAROVEL_CSProjAbstract object to the list.
		/// </summary>
		/// <param name="_prj">
		///   DRAROVEL_CSProjAbstract object.
		/// </param>
		/// <param name="_master">
		///   if positive value, then _prj.Id is an alias of the _master,
		///   if -1 then _prj is implicit
		/// </param>
		public virtual void Add( DRAROVEL_CSProjAbstract _prj, int _master )
		{
			// Init calls Add while it already holds the lock, so during Init this acquisition
			// nests inside Init's own, and each level releases its own in finally.
			LockThread();
			try
			{
				// The code later passed to Alias comes from the object that base.Add returns, not
				// from _prj, so whatever base.Add hands back decides which entry the alias is
				// recorded for.
				DRAROVEL_CSAbstract csabs = base.Add( _prj ) ;
				// Only a strictly positive master creates an alias. Zero, which Init passes for
				// every standalone entry, takes the same path as -1 or any other negative value:
				// Alias is skipped and the object stays a plain entry; nothing here treats -1
				// differently from 0.
				if ( _master > 0 )
					Alias( csabs.EPSG, _master ) ;
			}
			finally
			{
				// Releasing in finally keeps this level's lock matched if base.Add or Alias
				// throws, so a failing entry inside Init does not leave an extra acquisition held
				// while the exception unwinds through Init's own finally.
				UnlockThread();
			}
		}

		/// <summary>
		///   Look for an coordinate system given an EPSG code.
		/// </summary>
		/// <param name="_epsg">
		///   EPSG code
		/// </param>
		/// <returns>
		///   Coordinate system or null if not found
		/// </returns>
		public virtual DRAROVEL_CSProjAbstract ByEPSG( int _epsg )
		{
			// Because the lock spans the base search, a lookup cannot run while Init sits between
			// Clear and its last Add, where a code could be missing only because the list is half
			// rebuilt.
			LockThread();
			try
			{
				// Null comes back both when the base search finds nothing for the code and when it
				// finds an entry that is not a DRAROVEL_CSProjAbstract, so callers cannot tell
				// those two cases apart from the result alone.
				return base.ByEPSG( _epsg ) as DRAROVEL_CSProjAbstract ;
			}
			finally
			{
				// The release sits in finally, so it also runs when the base lookup throws.
				UnlockThread();
			}
		}

		/// <summary>
		///   Look for a coordinate system given a WKT string.
		/// </summary>
		/// <param name="_wkt">
		///   WKT string
		/// </param>
		/// <returns>
		///   Coordinate system or null if not found
		/// </returns>
		public virtual DRAROVEL_CSProjAbstract ByWKT( string _wkt )
		{
			// This follows the same locking pattern as ByEPSG: a search that starts while Init is
			// running waits for the rebuild to finish instead of reading a partly filled list.
			LockThread();
			try
			{
				// The WKT text goes to the base search unchanged. The "as" cast turns both an
				// unmatched string and a match of another coordinate-system type into null.
				return base.ByWKT( _wkt ) as DRAROVEL_CSProjAbstract ;
			}
			finally
			{
				UnlockThread();
			}
		}

		/// <summary>
		///  Initialize all predefined projections.
		/// </summary>
		override public void Init()
		{
			// The lock is held across the whole rebuild, so threads that read through this class's
			// locked methods wait until every entry below is in place and never see the list empty
			// or half refilled.
			LockThread();
			try
			{
				// Clearing first lets Init be called again to rebuild the list from this fixed set
				// instead of appending a second copy of every entry.
				Clear();

				// Entries with master 0 stand alone, and entries with a positive master become
				// aliases of that code. In every aliased call in this method, the master was added
				// on an earlier line and the alias object has the same class as its master; keep
				// that order and pairing when inserting new entries.
				Add( new DRAROVEL_CSProjGeocentric                        ( 810129, "Geocentric"                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjAlbers                            ( 9822  , "Albers"        					               ),  0 ) ;
				// Worked case: the Albers master 9822 was added on the line above, so this call
				// stores the new object, finds 9822 > 0, and calls Alias with the stored entry's
				// EPSG and 9822.
				Add( new DRAROVEL_CSProjAlbers                            ( 810001, "Albers_Conic_Equal_Area"      ),  9822  ) ;
				Add( new DRAROVEL_CSProjLambert                           ( 810002, "Lambert"       				               ),  0 ) ;
				Add( new DRAROVEL_CSProjAzimuthalEquidistant              ( 810003, "Azimuthal_Equidistance"                       ),  0 ) ;
				Add( new DRAROVEL_CSProjAiry                              ( 810004, "Airy"          				               ),  0 ) ;
				Add( new DRAROVEL_CSProjAitof                             ( 810005, "Aitof"         				               ),  0 ) ;
				Add( new DRAROVEL_CSProjWinkelTripel                      ( 810006, "Winkel_Tripel"                                ),  0 ) ;
				Add( new DRAROVEL_CSProjAugust                            ( 810007, "August_Epicycloidal"                          ),  0 ) ;
				Add( new DRAROVEL_CSProjBonne                             ( 9827  , "Bonne"         				               ),  0 ) ;
				Add( new DRAROVEL_CSProjBonneSouthOriented                ( 9828  , "Bonne_South_Oriented"			               ),  0 ) ;
				Add( new DRAROVEL_CSProjWerner                            ( 810009, "Werner"						               ),  0 ) ;
				Add( new DRAROVEL_CSProjCassini                           ( 9806  , "Cassini_Soldner"                              ),  0 ) ;
				Add( new DRAROVEL_CSProjCentralCylindrical                ( 810011, "Central_Cylindrical"		                   ),  0 ) ;
				Add( new DRAROVEL_CSProjEqualAreaCylindrical              ( 810012, "Cylindrical_Equal_Area"                       ),  0 ) ;
				// 810126 uses the same class as 810012 and is aliased to it, while the Behrmann
				// and Gall entries that follow have their own classes and stand alone.
				Add( new DRAROVEL_CSProjEqualAreaCylindrical              ( 810126, "Equal_Area_Cylindrical"                       ),  810012);
				Add( new DRAROVEL_CSProjBehrmann                          ( 810013, "Behrmann"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjGallOrthographic                  ( 810014, "Gall_Orthographic"                            ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_I                          ( 810015, "Eckert_I"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_II                         ( 810016, "Eckert_II"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_III                        ( 810017, "Eckert_III"                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P1                        ( 810018, "Putnins_P1"                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_VI                         ( 810019, "Wagner_VI"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjKavraisky_VII                     ( 810020, "Kavraisky_VII"                                ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_IV                         ( 810021, "Eckert_IV"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_V                          ( 810022, "Eckert_V"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPlateCarree                       ( 9823  , "Plate_Carree"                                 ),  0 ) ;
				// Plate_Carree, 9823, is the master for three aliases here: 1028, 1029 and 810131.
				// All four entries are DRAROVEL_CSProjPlateCarree objects.
				Add( new DRAROVEL_CSProjPlateCarree                       ( 1028  , "Equidistant_Cylindrical"		               ),  9823  ) ;
				Add( new DRAROVEL_CSProjPlateCarree                       ( 1029  , "Equidistant_Cylindrical_Spherical"		       ),  9823  ) ;
				Add( new DRAROVEL_CSProjPlateCarree                       ( 810131, "Equirectangular"                              ),  9823  ) ;
				Add( new DRAROVEL_CSProjEquidistantConic                  ( 810024, "Equidistant_Conic"                            ),  0 ) ;
				Add( new DRAROVEL_CSProjSinusoidal                        ( 810025, "Sinusoidal"                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjEckert_VI                         ( 810026, "Eckert_VI"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjFlatPolarSinusoidal               ( 810027, "Flat_Polar_Sinusoidals"                       ),  0 ) ;
				Add( new DRAROVEL_CSProjGnomic                            ( 810028, "Gnomic"                                       ),  0 ) ;
				Add( new DRAROVEL_CSProjLambertAzimuthalEqualArea         ( 9821  , "Lambert_Azimuthal_Equal_Area"  	               ),  0 ) ;
				// Both 1027 and 9820 name 9821 directly as their master rather than naming each
				// other, so all three share one master code.
				Add(new DRAROVEL_CSProjLambertAzimuthalEqualArea          (1027, "Lambert_Azimuthal_Equal_Area_Spherical")           ,  9821) ;
				Add( new DRAROVEL_CSProjLambertAzimuthalEqualArea         ( 9820  , "Azimuthal_Equal_Area"	                       ),  9821  ) ;
				Add( new DRAROVEL_CSProjLarrivee                          ( 810030, "Larrivee"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjLambertConformalConic             ( 9802  , "Lambert_Conformal_Conic_2SP"                  ),  0 ) ;
				// The Lambert conformal conic entries form two separate groups by class: 9801 uses
				// the _1SP class and 9802 the plain class. Each alias names the master whose class
				// it shares, so 9817 points to 9801, while 810031 and 9803 point to 9802.
				Add(new DRAROVEL_CSProjLambertConformalConic_1SP         (9801, "Lambert_Conformal_Conic_1SP")                      ,  0) ;
				Add(new DRAROVEL_CSProjLambertConformalConic_1SP         (9817, "Lambert_Near_Conformal_Conic")                     ,  9801) ;
				Add( new DRAROVEL_CSProjLambertConformalConic             ( 810031, "Lambert_Conformal_Conic"		               ),  9802  ) ;
				Add( new DRAROVEL_CSProjLambertConformalConic             ( 9803  , "Lambert_Conformal_Conic_SP2_Belgium"		       ),  9802  ) ;
				// The west-oriented variant has its own class and master 0, so it stays outside
				// the 9802 group.
				Add( new DRAROVEL_CSProjLambertConformalConicWestOriented ( 9826  , "Lambert_Conformal_Conic_West_Oriented"       ),  0 ) ;
				Add( new DRAROVEL_CSProjLoximuthal                        ( 810032, "Loximuthal"                                   ),  0 ) ;
				// 9805 is the master for 9804 and 810033, and all three are
				// DRAROVEL_CSProjMercator objects. The _1SP_Spherical class forms a separate group
				// under 810133, so Mercator_1SP and Mercator_1SP_Spherical are not aliases of each
				// other.
				Add( new DRAROVEL_CSProjMercator                          ( 9805  , "Mercator"       						       ),  0 ) ;
				Add( new DRAROVEL_CSProjMercator                          ( 9804  , "Mercator_1SP"   						       ),  9805  ) ;
				Add( new DRAROVEL_CSProjMercator                          ( 810033, "Mercator_2SP"                                 ),  9805  ) ;
				// 810133 is added before 9841, 1024 and 810127, which all name it as their master;
				// moving this line below them would break the master-before-alias order kept
				// throughout Init.
				Add(new DRAROVEL_CSProjMercator_1SP_Spherical            (810133, "Mercator_Auxiliary_Sphere")                     ,  0) ;
				Add(new DRAROVEL_CSProjMercator_1SP_Spherical            (9841, "Mercator_1SP_Spherical")                          ,  810133) ;
				Add(new DRAROVEL_CSProjMercator_1SP_Spherical            (1024, "Popular_Visualisation_Pseudo_Mercator")                          ,  810133) ;
				Add( new DRAROVEL_CSProjMercator_1SP_Spherical            (810127, "Mercator_1SP_Google")                          ,  810133) ;
				Add( new DRAROVEL_CSProjMillerCylindrical                 (810034, "Miller_Cylindrical")                           ,  0) ;
				Add( new DRAROVEL_CSProjMillerOblatedStereographic        ( 810035, "Miller_Oblated_Stereographic"                 ),  0 ) ;
				Add( new DRAROVEL_CSProjLeeOblatedStereographic           ( 810036, "Lee_Oblated_Stereographic"                    ),  0 ) ;
				Add( new DRAROVEL_CSProjGS48                              ( 810037, "GS48"                                         ),  0 ) ;
				Add( new DRAROVEL_CSProjGS50                              ( 810038, "GS50"                                         ),  0 ) ;
				Add( new DRAROVEL_CSProjModifiedStererographicsForAlaska  (810039, "Modified_Stererographics_For_Alaska"           ),  0 ) ;
				Add( new DRAROVEL_CSProjMollweide                         ( 810040, "Mollweide"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_IV                         ( 810041, "Wagner_IV"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_V                          ( 810042, "Wagner_V"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjNewZealandMapGrid                 ( 9811  , "New_Zealand_Map_Grid"                         ),  0 ) ;
				// Among the Hotine entries only 810130 is aliased, to 9812, whose class it shares.
				// The two-point, azimuth-center and plain Hotine classes each stand alone under
				// their own codes.
				Add(new DRAROVEL_CSProjHotineObliqueMercatorTwoPoint     (810044, "Hotine_Oblique_Mercator_Two_Point")             ,  0) ;
				Add( new DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter (810132, "Hotine_Oblique_Mercator_Azimuth_Center")      ,       0) ;
				Add( new DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin ( 9812  , "Hotine_Oblique_Mercator_Azimuth_Natural_Origin"   ),  0 ) ;
				Add( new DRAROVEL_CSProjHotineObliqueMercator             ( 9815  , "Hotine_Oblique_Mercator"                      ),  0 ) ;
				Add( new DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin ( 810130  , "Rectified_Skew_Orthomorphic_Natural_Origin"   ),  9812) ;
				Add( new DRAROVEL_CSProjEuler                             ( 810047, "Euler"                                        ),  0 ) ;
				Add( new DRAROVEL_CSProjTissot                            ( 810048, "Tissot"               				           ),  0 ) ;
				Add( new DRAROVEL_CSProjMurdoch_I                         ( 810049, "Murdoch_I"                                    ),  0 ) ;
				Add( new DRAROVEL_CSProjMurdoch_II                        ( 810050, "Murdoch_II"                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjMurdoch_III                       ( 810051, "Murdoch_III"                                  ),  0 ) ;
				Add( new DRAROVEL_CSProjVitkovsky_I                       ( 810052, "Vitkovsky_I"                                  ),  0 ) ;
				Add( new DRAROVEL_CSProjPerspectiveConic                  ( 810053, "Perspective_Conic"		                       ),  0 ) ;
				Add( new DRAROVEL_CSProjStereographic                     ( 810054, "Stereographic"                                ),  0 ) ;
				// The three polar stereographic variants use separate classes and each has master
				// 0, so none is an alias of another.
				Add( new DRAROVEL_CSProjPolarStereographic                ( 9810  , "Polar_Stereographic"          	               ),  0 ) ;
				Add( new DRAROVEL_CSProjPolarStereographic_B              ( 9829  , "Polar_Stereographic_B"			               ),  0 ) ;
				Add( new DRAROVEL_CSProjPolarStereographic_C              ( 9830  , "Polar_Stereographic_C"			               ),  0 ) ;
				Add( new DRAROVEL_CSProjUniversalPolarStereographic       ( 810056, "Universal_Polar_Stereographic"                ),  0 ) ;
				Add( new DRAROVEL_CSProjObliqueStereographic              ( 9809  , "Double_Stereographic"                         ),  0 ) ;
				// 810057 shares the class of 9809 on the line above and is recorded as its alias.
				Add( new DRAROVEL_CSProjObliqueStereographic              ( 810057, "Oblique_Stereographic"                        ),  9809  ) ;
				Add( new DRAROVEL_CSProjOrthographic                      ( 810058, "Orthographic"			                       ),  0 ) ;
				Add( new DRAROVEL_CSProjPolyconicAmerican                 ( 9818  , "Polyconic"                                    ),  0 ) ;
				// 810059 is aliased to 9818, the entry on the line above, which has the same
				// class.
				Add( new DRAROVEL_CSProjPolyconicAmerican                 ( 810059, "Polyconic_American"                           ),  9818  ) ;
				Add( new DRAROVEL_CSProjRobinson                          ( 810060, "Robinson"                                     ),  0 ) ;
				Add( new DRAROVEL_CSProjSwissObliqueMercator              ( 9814  , "Swiss_Oblique_Mercator"           	           ),  0 ) ;
				// 810061 is aliased to 9814, the Swiss entry on the line above, which has the same
				// class.
				Add( new DRAROVEL_CSProjSwissObliqueMercator              ( 810061, "Oblique_Mercator"                             ),  9814  ) ;
				// Transverse_Mercator_Old and Transverse_Mercator use different classes and are
				// both masters.
				Add( new DRAROVEL_CSProjTransverseMercatorOld             ( 810134, "Transverse_Mercator_Old"                      ),  0 ) ;
				Add( new DRAROVEL_CSProjTransverseMercator                ( 9807  , "Transverse_Mercator"                          ),  0 ) ;
				Add( new DRAROVEL_CSProjTransverseMercatorSouthOriented   ( 9808  , "Transverse_Mercator_South_Oriented"	       ),  0 ) ;
				// Gauss_Kruger is aliased to 9807, the plain Transverse_Mercator entry, not to
				// 810134.
				Add( new DRAROVEL_CSProjTransverseMercator 		          ( 810062, "Gauss_Kruger"    		                       ),  9807  ) ;
				Add( new DRAROVEL_CSProjUniversalTransverseMercator       ( 810063, "Universal_Transverse_Mercator"                ),  0 ) ;
				Add( new DRAROVEL_CSProjEquidistantTwoPoint               ( 810064, "Equidistant_Two_Point"                        ),  0 ) ;
				Add( new DRAROVEL_CSProjVanDerGrinten_I                   ( 810065, "van_der_Grinten_I"                            ),  0 ) ;
				Add( new DRAROVEL_CSProjVanDerGrinten_II                  ( 810066, "van_der_Grinten_II"                           ),  0 ) ;
				Add( new DRAROVEL_CSProjVanDerGrinten_III                 ( 810067, "van_der_Grinten_III"  			               ),  0 ) ;
				Add( new DRAROVEL_CSProjVanDerGrinten_IV                  ( 810068, "van_der_Grinten_IV"    			               ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_II                         ( 810069, "Wagner_II"	                                   ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_III                        ( 810070, "Wagner_III"			                       ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_VII                        ( 810071, "Wagner_VII"			                       ),  0 ) ;
				Add( new DRAROVEL_CSProjWinkel_I                          ( 810072, "Winkel_I"				                       ),  0 ) ;
				Add( new DRAROVEL_CSProjWinkel_II                         ( 810073, "Winkel_II"			                           ),  0 ) ;
				Add( new DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth( 810074, "Oblique_Cylindrical_Equal_Area_Azimuth"       ),  0 ) ;
				Add( new DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint ( 810075  , "Oblique_Cylindrical_Equal_Area_Area_Two_Point"  ),  0 ) ;
				Add( new DRAROVEL_CSProjOblatedEqualArea                  ( 810076, "Oblated_Equal_Area"                           ),  0 ) ;
				// The four Krovak variants each have their own class and master 0, so as far as
				// Alias is concerned they are unrelated entries.
				Add( new DRAROVEL_CSProjKrovak                            ( 9819  , "Krovak" 				                       ),  0 ) ;
				Add( new DRAROVEL_CSProjKrovakNorthOriented               ( 1041  , "Krovak_North_Oriented"				           ),  0 ) ;
				Add( new DRAROVEL_CSProjKrovakModified                    ( 1042  , "Krovak_Modified"					               ),  0 ) ;
				Add( new DRAROVEL_CSProjKrovakModifiedNorthOriented       ( 1043  , "Krovak_Modified_North_Oriented" 	           ),  0 ) ;
				Add( new DRAROVEL_CSProjBaconGlobular                     ( 810078, "Bacon_Globular"				                 ),  0 ) ;
				Add( new DRAROVEL_CSProjApianGlobular_I                   ( 810079, "Apian_Globular_I"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjOrteliusOval                      ( 810080, "Ortelius_Oval"			                     ),  0 ) ;
				Add( new DRAROVEL_CSProjBipolarConic                      ( 810081, "Bipolar_Conic"				                 ),  0 ) ;
				Add( new DRAROVEL_CSProjBoggsEumorphic                    ( 810082, "Boggs_Eumorphic"			                     ),  0 ) ;
				Add( new DRAROVEL_CSProjCollignon                         ( 810083, "Collignon"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjCrasterParabolic                  ( 810084, "Craster_Parabolic"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFahey                             ( 810085, "Fahey"					                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFoucautSinusoidal                 ( 810086, "Foucaut_Sinusoidal"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjGinsburg_VIII                     ( 810087, "Ginsburg_VIII"			                         ),  0 ) ;
				Add( new DRAROVEL_CSProjGallStereographic                 ( 810088, "Gall_Stereographic"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjLagrange                          ( 810089, "Lagrange"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjHammer                            ( 810090, "Hammer"				                         ),  0 ) ;
				Add( new DRAROVEL_CSProjHatano                            ( 810091, "Hatano"				                         ),  0 ) ;
				Add( new DRAROVEL_CSProjLaskowski                         ( 810092, "Laskowski"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFlatPolarQuartic                  ( 810093, "Flat_Polar_Quartic"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFlatPolarParabolic                ( 810094, "Flat_Polar_Parabolic"	                         ),  0 ) ;
				Add( new DRAROVEL_CSProjFlatPolarSine2                    ( 810095, "Flat_Polar_Sine_2"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P2                        ( 810096, "Putnins_P2"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P3                        ( 810097, "Putnins_P3"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P3p                       ( 810098, "Putnins_P3p"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P4p                       ( 810099, "Putnins_P4p"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjWerenskiold_I                     ( 810100, "Werenskiold_I"			                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P5                        ( 810101, "Putnins_P5"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P5p                       ( 810102, "Putnins_P5p"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P6                        ( 810103, "Putnins_P6"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjPutnins_P6p                       ( 810104, "Putnins_P6p"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjRectangularPolyconic              ( 810105, "Rectangular_Polyconic"	                     ),  0 ) ;
				Add( new DRAROVEL_CSProjKavraisky_V                       ( 810106, "Kavraisky_V"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjQuarticAuthalic                   ( 810107, "Quartic_Authalic"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFlatPolarSine1                    ( 810108, "Flat_Polar_Sine_1"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjFoucautPseudocylindrical          ( 810109, "Foucaut_Pseudocylindrical"                    ),  0 ) ;
				Add( new DRAROVEL_CSProjTransverseCentralCylindrical      ( 810110, "Transverse_Central_Cylindrical"               ),  0 ) ;
				Add( new DRAROVEL_CSProjTransverseCylindricalEqualArea    ( 810111, "Transverse_Cylindrical_Equal_Area"            ),  0 ) ;
				Add( new DRAROVEL_CSProjUrmaev_V                          ( 810112, "Urmaev_V"		     		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjUrmaevFlatPolarSinusoidal         ( 810113, "Urmaev_Flat_Polar_Sinusoidal"                 ),  0 ) ;
				Add( new DRAROVEL_CSProjWagner_I                          ( 810114, "Wagner_I"				                     ),  0 ) ;
				// Kavraisky_VI is built from the Wagner_I class and aliased to 810114. Kavraisky_V
				// and Kavraisky_VII have their own classes and stand alone.
				Add(new DRAROVEL_CSProjWagner_I                          (810128, "Kavraisky_VI")                                  ,  810114) ;
				Add( new DRAROVEL_CSProjNell                              ( 810115, "Nell"   				                         ),  0 ) ;
				Add( new DRAROVEL_CSProjNellHammer                        ( 810116, "Nell_Hammer"				                     ),  0 ) ;
				Add( new DRAROVEL_CSProjNicolosiGlobular                  ( 810117, "Nicolosi_Globular"		                     ),  0 ) ;
				Add( new DRAROVEL_CSProjGoodeHomolosine                   ( 810118, "Goode_Homolosin"			                     ),  0 ) ;
				Add( new DRAROVEL_CSProjInternationalMapWorldPolyconic    ( 810119, "International_Map_World_Polyconic"            ),  0 ) ;
				Add( new DRAROVEL_CSProjChamberlinTrimetric               ( 810120, "Chamberlin_Trimetric"                         ),  0 ) ;
				Add( new DRAROVEL_CSProjLabordeMadagaskar                 ( 810121, "Laborde_Madagaskar"                           ),  0 ) ;
				Add( new DRAROVEL_CSProjLandsat                           ( 810122, "Landsat"				                         ),  0 ) ;
				Add( new DRAROVEL_CSProjMGRS                              ( 810123, "MGRS"					                         ),  0 ) ;
				Add( new DRAROVEL_CSProjF16GRS                            ( 810124, "F16GRS"				                         ),  0 ) ;
				Add( new DRAROVEL_CSProjGEOREF                            ( 810125, "GEOREF"				                         ),  0 ) ;
			}
			finally
			{
				// If any constructor or Add above throws, this still releases the lock, but the
				// list keeps only the entries added before the failing line: Clear has already
				// run, and nothing here restores the earlier contents.
				UnlockThread();
			}
		}

		/// <summary>
		///   The list of all projections Index overload.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Projection")]
		public LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract this[int _idx]
		{
			// IndexerName makes this indexer appear to other .NET languages and to reflection as a
			// property named Projection instead of Item. Reads go through fget_Projection, so they
			// take the lock and apply the cast. No setter is declared, so slots cannot be replaced
			// through this indexer.
			get
			{
				return fget_Projection(_idx);
			}
		}

	}
}
