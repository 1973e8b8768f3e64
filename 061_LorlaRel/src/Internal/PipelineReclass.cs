using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Management;
using System.Windows.Forms;
using System.Windows;
using System.Reflection;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using System.Diagnostics.CodeAnalysis;
using GisHelpers = LorlaRel.RENNORIX.__Global;
using System.Xml.Serialization;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Performs reclass on pixel layer.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Names: Reclass, Algorithm.
    /// </para>
    /// <para><h4>Parameters</h4></para>
    /// <para>
    /// <list type="number">
    /// <item>
    /// <para><b>Source:</b>(<seealso cref="DRAROVEL_PipelineParameterType.LayerPixel">LayerPixel</seealso>, default AutoFind)</para>
    /// <para>Source raster layer.</para>
    /// </item>
    /// <item>
    /// <para><b>Extent:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, default source extent)</para>
    /// <para>Extent of the processed part of pixel layer in the World format as xmin,ymin,xmax,ymax.</para>
    /// </item>
    /// <item>
    /// <para><b>Destination:</b>(<seealso cref="DRAROVEL_PipelineParameterType.LayerPixel">LayerPixel</seealso>, default AutoFind)</para>
    /// <para>Target raster. It has to have the same extent, BitWidth and cell size as the Source.</para>
    /// </item>
    /// <item>
    /// <para><b>ReclassNoDataValue:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default lack of NoData value in source layer)</para>
    /// <para>Value from the source layer that is not to be processed.</para>
    /// </item>
    /// <item>
    /// <para><b>UseNoDataForMissingValues:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default True)</para>
    /// <para>Use NoData value for all value ranges not specified in a reclass pattern. Alternatively,
    ///        input values shall remain unchanged.</para>
    /// </item>
    /// <item>
    /// <para><b>UseAltitudeMapZones:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Boolean">Boolean</seealso>, default False)</para>
    /// <para>If True then Altitude Map Zones will be used, see DRAROVEL_LayerPixel.AltitudeMapZones for more details.</para>
    /// </item>
    /// <item>
    /// <para><b>ReclassRange:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, optional)</para>
    /// <para>Reclass pattern definition in the form:
    /// <code>(&lt;range min&gt;,&lt;range max&gt;,&lt;new range value&gt;)</code>
    /// - if the range exceeds the limit a smaller value will be applied;
    /// Optional color information is RGB color as <h>RRGGBB</h> or LorlaRel.RENNORIX.Global.DRAROVEL_Color constant.</para>
    /// </item>
    /// <item>
    /// <para><b>ReclassValue:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, optional)</para>
    /// <para>Reclass pattern definition in the form:
    /// <code>(&lt;value from&gt;,&lt;new range value&gt;)</code>
    /// Optional color information is RGB color as <h>RRGGBB</h> or LorlaRel.RENNORIX.Global.DRAROVEL_Color constant.</para>
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    /// <event event="BusyEvent">
    /// Event fired whenever a progress status changes.
    /// </event>
    /// <category>Algorithm</category>
    /// <exception class="System.Exception">Exception. on error.</exception>
	internal class PipelineReclass : DRAROVEL_PipelineOperationExtendedAbstract
	{
		/// <summary>
		/// MetaClass. Used for reflection mechanism.
		/// </summary>
		public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
		{
			/// <summary>
			/// MetaClass Instance.
			/// </summary>
			public static readonly new global::Internal.PipelineReclass.MetaClass Instance  = new global::Internal.PipelineReclass.MetaClass() ;
			/// <summary>
			/// MetaClass entry.
			/// </summary>
			protected internal MetaClass()
			{}

			/// <summary>
			/// Type of actual Object.
			/// </summary>
			public override Type ActualType()
			{
				return typeof(global::Internal.PipelineReclass);
			}
			
			/// <summary>
			/// See <see cref="ActualType"/>
			/// </summary>
			public static  implicit operator Type(global::Internal.PipelineReclass.MetaClass aInst)
			{
				return aInst.ActualType();
			}
			
			/// <summary>
			/// Creator.
			/// </summary>
			/// <param name="_pipeline">Owner.</param>
			/// <param name="_name">Name.</param>
			/// <param name="_line">Line.</param>
			/// <returns><see cref="DRAROVEL_PipelineOperationAbstract"/></returns>
			public override Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline,
								  String _name,
								  int _line
								) 
			{
				return    new global::Internal.PipelineReclass( _pipeline,
													_name,
													_line
												  ) ;
			}
		}

        /// <summary>
        /// Name of 'Reclass No Data Value' parameter as currently selected in the context of the current page.
        /// </summary>
        public const String ParamReclassNoDataValue = "ReclassNoDataValue" ;
        /// <summary>
        /// Name of 'Use No Data For Missing Values' parameter as currently selected in the context of the current page.
        /// </summary>
        public const String ParamUseNoDataForMissingValues = "UseNoDataForMissingValues" ;
        /// <summary>
        /// Name of 'Use Altitude Map Zones' parameter as currently selected in the context of the current page.
        /// </summary>
        public const String ParamUseAltitudeMapZones = "UseAltitudeMapZones" ;
        /// <summary>
        /// Name of 'Reclass Range' parameter as currently selected in the context of the current page.
        /// </summary>
        public const String ParamReclassRange = "ReclassRange" ;
        /// <summary>
        /// Name of 'Reclass Value' parameter as currently selected in the context of the current page.
        /// </summary>
        public const String ParamReclassValue = "ReclassValue" ;

        /// <summary>
        /// Parses a list of reclass definitions into _rc and returns false on the first bad entry,
        /// after logging it. Entries added before the bad one stay in _rc. An empty definition adds
        /// nothing and returns true.
        /// </summary>
        internal bool parseReclass ( String _def, 
                            DRAROVEL_Reclassification _rc,
                            DRAROVEL_ReclassificationType _type
                          )
        {
            String       rcdef ;
            DRAROVEL_Tokenizer f, r ;
            double       mn, mx, dv ;
            DRAROVEL_Color   clr ;

            // The colour is declared once outside the loop and only set when an entry has the
            // optional colour field. An entry without a colour therefore reuses the colour of the
            // previous entry that had one.
            clr = default(DRAROVEL_Color) ;
            Boolean result = true ;

            if ( !IsStringEmpty( _def ) ) {
                r = new DRAROVEL_Tokenizer();
                try {
                    // The outer tokenizer splits the whole definition into one token per entry,
                    // using the tokenizer's default separator.
                    r.ExecuteEx( _def );
                    r.MoveFirst();
                    while ( !r.Eof() ) {
                        rcdef = r.CurrentToken();
                        f = new DRAROVEL_Tokenizer();
                        try {
                            // Each entry is split on spaces, so the fields within an entry are
                            // separated by blanks, as in "10 20 5 FF0000".
                            f.ExecuteEx( rcdef, ' ' );
                            if ( _type == DRAROVEL_ReclassificationType.Value ) {
                                // process "Reclass Value" pattern list
                                if ( f.Result.Count < 2 ) {
                                    LogError( Format( "Incorrect ReclassValue definition: %s", new object[] { rcdef } ) );
                                    return false;
                                }

                                try {
                                    // Numbers are parsed with a dot decimal separator whatever the
                                    // culture. Any parse failure is caught below and reported as a
                                    // bad definition.
                                    mn = DotStrToFloat( f.Result[0] ) ;
                                    dv = DotStrToFloat( f.Result[1] ) ;
                                    // The colour is read only when there are exactly three fields.
                                    // A fourth or later field makes the colour field be ignored.
                                    if( f.Result.Count == 3 ) {
                                        // A colour string that cannot be read falls back to None
                                        // instead of failing the whole definition.
                                        if (!DRAROVEL_Color.TryFromString(f.Result[2], ref clr)) 
                                            clr = DRAROVEL_Color.None;
                                    }                                          
                                }
                                catch ( Exception ) {
                                    LogError( Format( "Incorrect ReclassValue definition: %s", new object[] { rcdef } ) );
                                    return false;
                                }

                                // Values are narrowed to float here, so very large or very precise
                                // doubles lose precision.
                                _rc.AddReclassValue(
                                                    (float)mn,
                                                    (float)dv,
                                                    clr
                                                   ) ;
                            }
                            else {
                                // process "Reclass Range" pattern list
                                if ( f.Result.Count < 3 ) {
                                    LogError( Format( "Incorrect ReclassRange definition: %s", new object[] { rcdef } ) );
                                    return false;
                                }

                                try {
                                    mn = DotStrToFloat( f.Result[0] ) ;
                                    mx = DotStrToFloat( f.Result[1] ) ;
                                    dv = DotStrToFloat( f.Result[2] ) ;
                                    // For ranges the colour is the fourth field, and it is read
                                    // only when there are exactly four fields.
                                    if( f.Result.Count == 4 ) {
                                        if (!DRAROVEL_Color.TryFromString(f.Result[3], ref clr)) 
                                            clr = DRAROVEL_Color.None;
                                    }                                          
                                }
                                catch ( Exception ) {
                                    LogError( Format( "Incorrect ReclassRange definition: %s", new object[] { rcdef } ) );
                                    return false;
                                }

                                _rc.AddReclassRange(
                                                    (float)mn,
                                                    (float)mx,
                                                    (float)dv,
                                                    clr
                                                   ) ;                                
                            }                            
                        }
                        finally {
                            FreeObject( ref f );
                        }
                        r.MoveNext();
                    }
                }
                finally {
                    FreeObject( ref r );
                }
            }

            return result;
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            base.Initialize();

            // These definitions register each parameter's type, limits and default, which the
            // ParamAs readers below depend on.
            defineParam( "Extent",                DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "",   "" ) ;
            defineParam( ParamReclassNoDataValue,         DRAROVEL_PipelineParameterType.Float,   double.NaN, double.NaN, false, "",   "" ) ;
            defineParam( ParamUseNoDataForMissingValues,  DRAROVEL_PipelineParameterType.Float,   double.NaN, double.NaN, false, "",   "" ) ;
            defineParam( ParamUseAltitudeMapZones,        DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, BoolToStr( false ),   "" ) ;
            defineParam( ParamReclassRange,               DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "",   "" ) ;
            defineParam( ParamReclassValue,               DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "",   "" ) ;
        }

        /// <inheritdoc/>
        public override void Execute()
        {
            DRAROVEL_LayerPixel source              ;
            DRAROVEL_LayerPixel destination         ;
            bool            useNoDataForMissingValues ;
            DRAROVEL_Reclassification rc ;
            String          reclassrange,
                            reclassvalue ;
            DRAROVEL_Extent     extent ;

            bool noDataEnabled ;
            // -99999 is used as a sentinel meaning "not given". If a user really passes -99999 as
            // the NoData value, it is treated as absent.
            double noDataValue = ParamAsFloat( ParamReclassNoDataValue, -99999 ) ;
            noDataEnabled = GisHelpers.GisIsSameValue( noDataValue, -99999 ) == false ;

            // This call reads the parameter as a bool, whatever type it was registered with in
            // Initialize.
            useNoDataForMissingValues = ParamAsBool( ParamUseNoDataForMissingValues, true );

            Boolean useAltitudeMapZones = ParamAsBool( ParamUseAltitudeMapZones, false );

            source  = ParamAsLayerPixel( "Source" )                   ;
            destination = ParamAsLayerPixel( "Destination" )         ;
            // The extent falls back to the whole source extent when no Extent parameter is given.
            extent  = ParamAsExtent( "Extent", source.Extent );

            reclassvalue = ParamAsString( ParamReclassValue );
            reclassrange = ParamAsString( ParamReclassRange );

            rc = new DRAROVEL_Reclassification();
            try
            {
                // Value rules are parsed before range rules, so they go into the same
                // reclassification object first. Any parse error stops the step without generating
                // and without calling base.Execute.
                if( !parseReclass( reclassvalue, rc, DRAROVEL_ReclassificationType.Value ) )
                 return ;

                if( !parseReclass( reclassrange, rc, DRAROVEL_ReclassificationType.Range ) )
                 return ;

                // The NoData value is set only when a value other than the sentinel was supplied;
                // otherwise the reclassification keeps its own default.
                if ( noDataEnabled==true )
                 rc.ReclassNoDataValue = (float)noDataValue ;

                rc.UseNoDataForMissingValues = useNoDataForMissingValues ;

                // Progress is forwarded on every change through DoBusyEvent, not throttled by the
                // generator's threshold.
                rc.busyEventMgr.UseProgressThreshold = false ;

                rc.BusyEvent += DoBusyEvent ;

                rc.Generate( source, extent, destination, useAltitudeMapZones ) ;
            }
            finally
            {
                // rc is freed even if Generate throws. base.Execute runs only after a successful
                // generation.
                FreeObject( ref rc ) ;
            }

            base.Execute() ;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_pipeline"> owner </param>
        /// <param name="_name">     name  </param>
        /// <param name="_line">     line  </param>
        public PipelineReclass( DRAROVEL_Pipeline _pipeline,
                           String        _name,
                           int           _line
                         )
            : base( _pipeline, _name, _line )
		{}
        /// <summary>
        /// Get MetaClass of current object. Reclass.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance ;
        }
    }
}
