/*
 * Pipeline operation that turns a DEM pixel layer into a slope map. Initialize declares its
 * parameters, and Execute reads Source, Destination, Extent, ApplyRamp and SlopeUnit. It
 * configures a DRAROVEL_SlopeMap with them, runs it with progress forwarded to the pipeline, then
 * frees it. The nested MetaClass lets the pipeline create the operation, and its Instance is
 * registered under the name "SlopeMap".
 */
namespace Internal
{
    using System;

    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    /// Operation explanation for Pipeline.
    /// </summary>
    internal class PipelineSlopeMap : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region Initialize

        /// <summary>
        /// <b>ApplyRamp</b><br/>
        /// </summary>
        public const string ApplyRamp = "ApplyRamp" ;

        /// <summary>
        /// <b>SlopeUnit</b><br/>
        /// </summary>
        public const string SlopeUnit = "SlopeUnit" ;

        /// <summary>
        /// Serves both as the declared default in Initialize and as the fallback when the parameter
        /// is read in Execute.
        /// </summary>
        public const bool ApplyRampDefault = true ;

        /// <inheritdoc/>
        public override void Initialize()
        {
          base.Initialize ();

          // Extent is optional with an empty default; Execute falls back to the source layer's
          // extent when it is not given.
          defineParam( "Extent" , DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "", "" ) ;
          defineParam( ApplyRamp, DRAROVEL_PipelineParameterType.Boolean, Double.NaN, Double.NaN, false, BoolToStr( ApplyRampDefault ), "" ) ;
          // Defaults to Degree; the last argument lists the accepted values.
          defineParam( SlopeUnit, DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "Degree", "!Degree|Percent" ) ;
        } // Initialize
        #endregion

        #region Execute

        /// <inheritdoc/>
        public override void Execute()
        {
            DRAROVEL_LayerPixel source;
            DRAROVEL_LayerPixel destination;
            string slopemapunit;
            DRAROVEL_SlopeUnit unit;

            source = ParamAsLayerPixel("Source" );
            destination = ParamAsLayerPixel("Destination");
            slopemapunit = ParamAsString(SlopeUnit);

            // Any value other than Percent, including an unrecognised one, yields Degree.
            if (CompareText(slopemapunit, "Degree" ) == 0)
                unit = DRAROVEL_SlopeUnit.Degree;
            else if (CompareText(slopemapunit, "Percent" ) == 0)
                unit = DRAROVEL_SlopeUnit.Percent;
            else
                unit = DRAROVEL_SlopeUnit.Degree;

            var slp = new DRAROVEL_SlopeMap();
            try
            {
                slp.SourceLayer = source;
                slp.OutputLayer = destination;
                slp.Extent = ParamAsExtent("Extent", source.Extent);
                slp.ApplyRamp = ParamAsBool(ApplyRamp, ApplyRampDefault);
                slp.SlopeUnit = unit;

                slp.oBusy.UseProgressThreshold = false;
                // Progress from slope generation is passed on to the pipeline's DoBusyEvent
                // handler.
                slp.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);

                slp.Generate();
            }
            finally
            {
                // The generator object is freed even if Generate throws, and base.Execute runs
                // only after a generation that did not throw.
                object obj = slp;
                FreeObject(ref obj);
                slp = (DRAROVEL_SlopeMap)obj;
            }

            base.Execute () ;
        } // Execute
        #endregion

        #region constructors

        /// <inheritdoc/>
        public PipelineSlopeMap( DRAROVEL_Pipeline _pipeline, string _name, int _line )
          : base( _pipeline, _name, _line )
        {
        } // constructor PipelineSlopeMap
        #endregion

        #region Meta

        /// <inheritdoc/>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
          return MetaClass.Instance;
        } // GetMetaClass
        #endregion

        #region MetaClass

        /// <inheritdoc/>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
          /// <summary>
          /// A single shared instance, returned by GetMetaClass and used for the SlopeMap
          /// registration.
          /// </summary>
          public static readonly MetaClass Instance = new MetaClass();
          protected internal MetaClass() { }

          /// <inheritdoc/>
          public override Type ActualType()
          {
            return typeof( PipelineSlopeMap );
          } // ActualType

          /// <inheritdoc/>
          [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors" )]
          public object @new( DRAROVEL_Pipeline _pipeline , string _name , int _line )
          {
            // Factory the pipeline calls to build this operation for the given name and line.
            return new PipelineSlopeMap( _pipeline, _name, _line );
          } // New
        } // MetaClass
        #endregion
    } // PipelineSlopeMap
} // end namespace
