using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Management;
using System.Windows.Forms;
using System.Windows;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using System.Diagnostics.CodeAnalysis;
using GisHelpers = LorlaRel.RENNORIX.__Global;
using LorlaRel.RENNORIX;
using System.Xml.Serialization;

namespace Internal
{
   /// <summary>
   /// Generates a contour vector layer from a grid layer.
   /// </summary>
   /// <remarks>
   /// <para>
   /// Names: Generate Contour, Contour, Fence.
   /// </para>
   /// <para><h4>Parameters</h4></para>
   /// <para>
   /// <list type="number">
   /// <item>
   /// <para><b>Source:</b>(<seealso cref="DRAROVEL_PipelineParameterType.LayerPixel">LayerPixel</seealso>, default AutoFind)</para>
   /// <para>Source grid layer.</para>
   /// </item>
   /// <item>
   /// <para><b>Destination:</b>(<seealso cref="DRAROVEL_PipelineParameterType.LayerVector">LayerVector</seealso>, default AutoFind)</para>
   /// <para>Destination polygon or polyline layer.</para>
   /// </item>
   /// <item>
   /// <para><b>Field:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, default predefined too long)</para>
   /// <para>Altitude field used to create contour for polygon layers.</para>
   /// </item>
   /// <item>
   /// <para><b>ContourBase:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default 0.0)</para>
   /// <para>Base value of the contour increments.</para>
   /// </item>
   /// <item>
   /// <para><b>ContourInterval:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default 100.0)</para>
   /// <para>Contour increments.</para>
   /// </item>
   /// <item>
   /// <para><b>CustomNoData:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Boolean">Boolean</seealso>, default False)</para>
   /// <para>Use custom or default NoData value. Customizable separately for each file.</para>
   /// </item>
   /// <item>
   /// <para><b>FixedLevels:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, optional)</para>
   /// <para>String of a comma-separated values of fixed levels to be used. Default: none</para>
   /// </item>
   /// <item>
   /// <para><b>MinSize:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default 0.0)</para>
   /// <para>Geometry smaller than this size will be discarded.</para>
   /// </item>
   /// <item>
   /// <para><b>Mode:</b>(<seealso cref="DRAROVEL_PipelineParameterType.String">String</seealso>, default Polylines)</para>
   /// <para>Mode of contouring.
   /// <b>Polylines:</b> Classic mode, use just a single polyline per contour.
   /// <b>ClosedPolylines:</b> Produce a closed contouring when the lowest level touches the lowest height, and the same the highest.
   /// <b>OverlappingPolygons:</b> Produce an overlapping polygon coverage with gaps on the lowest and highest levels.
   /// <b>Polygons:</b> Produce fully filled polygon coverage.</para>
   /// </item>
   /// <item>
   /// <para><b>NoDataValue:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Float">Float</seealso>, default -9999.0)</para>
   /// <para>NoData Value to be used in a source file.</para>
   /// </item>
   /// <item>
   /// <para><b>Smoothen:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Boolean">Boolean</seealso>, default False)</para>
   /// <para>Smoothen sharp edges of the output. This parameter will start a slower but more precise tracking algorithm.
   /// When enabled, contours will not fully match the original data but will have a smoother shape.</para>
   /// </item>
   /// <item>
   /// <para><b>SmoothFactor:</b>(<seealso cref="DRAROVEL_PipelineParameterType.Int">Int</seealso>, 1..100, default 5)</para>
   /// <para>Smooth factor. Optional parameter if appropriate Smoothen is set.</para>
   /// </item>
   /// </list>
   /// </para>
   /// </remarks>
   /// <event event="BusyEvent">
   /// Event fired whenever a progress status changes.
   /// </event>
   /// <category>GeneratingMaps</category>
   ///  <exception class="System.Exception">Exception. on error.</exception>
   internal class PipelineGenerateContour : DRAROVEL_PipelineOperationExtendedAbstract
   {
      /// <summary>
      /// MetaClass. Used for reflection mechanism.
      /// </summary>
      public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass    {
         /// <summary>
         /// MetaClass Instance.
         /// </summary>
         public static readonly new global::Internal.PipelineGenerateContour.MetaClass Instance  = new global::Internal.PipelineGenerateContour.MetaClass() ;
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
            // Reports the concrete operation type so that reflection-based registration can create
            // this step.
            return typeof(global::Internal.PipelineGenerateContour);
         }

         /// <summary>
         /// Creator.
         /// </summary>
         /// <param name="_pipeline">Owner.</param>
         /// <param name="_name">Name.</param>
         /// <param name="_line">Line.</param>
         /// <returns><see cref="DRAROVEL_PipelineOperationAbstract"/></returns>
         public   Object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline,
                                String _name,
                                int _line
                              )
         {
            return    new global::Internal.PipelineGenerateContour( _pipeline,
                                                                    _name,
                                                                    _line
                                                                  ) ;
         }
      }

      /// <summary>
      /// Name of 'Contour Base' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamContourBase = "ContourBase"  ;
      /// <summary>
      /// Name of 'Contour Interval' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamContourInterval = "ContourInterval" ;
      /// <summary>
      /// Name of 'Custom No Data' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamCustomNoData = "CustomNoData" ;
      /// <summary>
      /// Name of 'Fixed Levels' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamFixedLevels = "FixedLevels"  ;
      /// <summary>
      /// Name of 'Min Size' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamMinSize = "MinSize"      ;
      /// <summary>
      /// Name of 'Mode' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamMode = "Mode"         ;
      /// <summary>
      /// Name of 'No Data Value' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamNoDataValue = "NoDataValue"  ;
      /// <summary>
      /// Name of 'Smoothen' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamSmoothen = "Smoothen"    ;
      /// <summary>
      /// Name of 'Smooth Factor' parameter as currently selected in the context of the current page.
      /// </summary>
      public const String ParamSmoothFactor = "SmoothFactor"  ;

      /// <inheritdoc/>
      public override void Initialize()
      {
         base.Initialize();

         defineParam( "Field", 		   DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "",   "" ) ;
         defineParam( ParamContourBase,       DRAROVEL_PipelineParameterType.Float,   double.NaN, double.NaN, false, FloatToStr( PipelineDefaults.ContourOffset ),  "" ) ;
         // The 0.1 minimum stops a zero or negative interval from being accepted as a parameter.
         defineParam( ParamContourInterval,   DRAROVEL_PipelineParameterType.Float,   0.1, double.NaN,  false, FloatToStr( PipelineDefaults.ContourInterval ),  "" ) ;
         defineParam( ParamCustomNoData,      DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, BoolToStr(PipelineDefaults.FalseValue),  "" ) ;
         defineParam( ParamFixedLevels,       DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "",   "" ) ;
         defineParam( ParamMinSize,           DRAROVEL_PipelineParameterType.Float,   0, double.NaN, false, FloatToStr( PipelineDefaults.MinContourSize ),  "" ) ;
         // The leading "!" in the option list marks a fixed choice set that the pipeline
         // validates.
         defineParam( ParamMode,              DRAROVEL_PipelineParameterType.String,  double.NaN, double.NaN, false, "Polylines",   "!Polylines|ClosedPolylines|OverlappingPolygons|Polygons" ) ;
         defineParam( ParamNoDataValue,       DRAROVEL_PipelineParameterType.Float,   double.NaN, double.NaN, false, FloatToStr( PipelineDefaults.NoDataValue ),  "" ) ;
         defineParam( ParamSmoothen,          DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, BoolToStr(PipelineDefaults.Smoothen),  "" ) ;
         // SmoothFactor is limited to the range 1 to 100.
         defineParam( ParamSmoothFactor,      DRAROVEL_PipelineParameterType.Int,     1.0, 100.0, false, IntToStr( PipelineDefaults.SmoothFactor ),  "" ) ;

      }

      /// <inheritdoc/>
      public override void Execute()
      {
         string            field ;
         DRAROVEL_LayerPixel   psour ;
         DRAROVEL_LayerVector  pdest ;
         int               i       ;
         DRAROVEL_Tokenizer    d       ;
         String fixedlevels   ;

         String contourmode   ;
         DRAROVEL_ContourGeneratorMode mode ;
         int          fslev   ;

         double[]          flevs   = null ;
         double           temp   ;
         long             smfactor;

         String          sval    ;

         DRAROVEL_ContourGenerator contour ;

         psour   = ParamAsLayerPixel( "Source" ) ;
         pdest   = ParamAsLayerVector( "Destination" ) ;
         field = ParamAsField( pdest, "Field", "" );

         fixedlevels = ParamAsString( ParamFixedLevels ) ;
         d = new DRAROVEL_Tokenizer();
         try {
             // An empty FixedLevels string may still give tokens, so the array length follows the
             // tokenizer result count exactly.
             d.ExecuteEx( fixedlevels, ',' ) ;
             fslev = d.Result.Count ;

             // Array.Resize on a null array creates a new array of that length.
             Array.Resize<double>(ref flevs, fslev);

             for( i = 0; i <= fslev -1 ; i++)
             {
                 sval = d.Result[i];
                 // One unparsable level discards all fixed levels: flevs becomes null, so the
                 // generator falls back to base and interval levels.
                 if( TryStrToFloat( sval, out temp ) == true )
                 {
                     flevs[i] = temp;
                 }
                 else
                 {
                    flevs = null ;
                    break;
                 }
             }
         }
         finally {
             FreeObject( ref d );
         }

         contourmode = ParamAsString( ParamMode ) ;

         // The mode match is case-insensitive. Any unknown text quietly falls back to Polylines.
         if (CompareText(contourmode, "Polylines") == 0)
            mode = DRAROVEL_ContourGeneratorMode.Polylines;
         else if (CompareText(contourmode, "ClosedPolylines") == 0)
            mode = DRAROVEL_ContourGeneratorMode.ClosedPolylines;
         else if (CompareText(contourmode, "OverlappingPolygons") == 0)
            mode = DRAROVEL_ContourGeneratorMode.OverlappingPolygons;
         else if (CompareText(contourmode, "Polygons") == 0)
            mode = DRAROVEL_ContourGeneratorMode.Polygons;
         else
            mode = DRAROVEL_ContourGeneratorMode.Polylines;

         contour = new DRAROVEL_ContourGenerator();
         try {
             contour.ContourBase = ParamAsFloat( ParamContourBase, PipelineDefaults.ContourOffset ) ;
             contour.ContourInterval = ParamAsFloat( ParamContourInterval, PipelineDefaults.ContourInterval ) ;
             contour.CustomNoData = ParamAsBool( ParamCustomNoData, PipelineDefaults.FalseValue );
             contour.FixedLevels = flevs ;
             contour.MinSize = ParamAsFloat( ParamMinSize, PipelineDefaults.MinContourSize ) ;
             contour.Mode = mode ;
             contour.NoDataValue = ParamAsFloat( ParamNoDataValue, PipelineDefaults.NoDataValue ) ;
             contour.Smoothen = ParamAsBool( ParamSmoothen, PipelineDefaults.Smoothen ) ;
             smfactor = ParamAsInt( ParamSmoothFactor, PipelineDefaults.SmoothFactor ) ;
             // ParamAsInt returns a long. The range 1 to 100 from Initialize makes the cast to int
             // lossless.
             contour.SmoothFactor = (int)smfactor ;
             contour.busyEventManager.UseProgressThreshold = false ;

             contour.BusyEvent += DoBusyEvent ;

             contour.Generate( psour, pdest, field );
         }
         finally {
             // The generator is freed even when Generate throws. base.Execute runs only on
             // success.
             FreeObject( ref contour ) ;
         }
         base.Execute();
      }                        

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="_pipeline"> owner </param>
      /// <param name="_name">     name  </param>
      /// <param name="_line">     line  </param>
      public PipelineGenerateContour( DRAROVEL_Pipeline _pipeline,
                         String        _name,
                         int           _line
                       )
          : base( _pipeline, _name, _line )
		{}
        /// <summary>
        /// Get MetaClass of current object. Generate Contour.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance ;
        }
   }

}
