/*
 * Wraps the DRAROVEL_PixelFilterThreshold, DRAROVEL_PixelFilterNoiseSaltPepper and
 * DRAROVEL_PixelFilterNoiseGaussian filters as pipeline operations that all follow one pattern.
 * Initialize declares Band, ColorSpace and one numeric setting per filter. Execute resolves the
 * Source and Destination names to DRAROVEL_LayerPixel variables held by Parent and reads the
 * parameters. It then hands everything to a freshly created filter object, runs it with the
 * operation's busy callback, frees it and finally calls base.Execute. Each class has a nested
 * MetaClass singleton that reports the concrete type and builds instances through @new, and
 * GetMetaClass returns that singleton.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline operation that runs DRAROVEL_PixelFilterThreshold between two pixel layers using a
    /// single Threshold value.
    /// </summary>
    internal class T_Pipeline_FilterThreshold
                   : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region MetaClass

        /// <summary>
        /// Helper class.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
              /// <summary>
              /// Singleton.
              /// </summary>
             public readonly static T_Pipeline_FilterThreshold.MetaClass Instance
                                                           = new T_Pipeline_FilterThreshold.MetaClass();
             protected internal MetaClass()
                     : base()
             {
             }

             /// <inheritdoc />
             public override Type ActualType()
             {
                 return typeof( T_Pipeline_FilterThreshold );
             }

             /// <inheritdoc />
             public Object @new( DRAROVEL_Pipeline _pipeline, String _name, int _line )
             {
                 // Factory that creates an operation bound to the given pipeline, name and line,
                 // the same three values its constructor forwards to the base class.
                 return new T_Pipeline_FilterThreshold( _pipeline, _name, _line ) ;
             }
         }

         #endregion

        /// <inheritdoc />
        public override void Initialize()
        {
           base.Initialize();

           // Band is declared with default "1", and Execute reads it with the same fallback 1, so
           // the declared default and the read fallback agree.
           defineParam( "Band", DRAROVEL_PipelineParameterType.Int,
                        1, Double.NaN, false, "1", "");

           // The declared default is "HSL", and Execute maps this text onto
           // DRAROVEL_PixelFilterColorSpace.
           defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL");

           // Threshold has default "0", and it is the only parameter in this Initialize that
           // passes true as the fifth argument.
           defineParam( "Threshold", DRAROVEL_PipelineParameterType.Float,
                        Double.NaN, Double.NaN, true, "0", "");
        }

        /// <inheritdoc />
        public override void Execute()
        {
            DRAROVEL_PixelFilterThreshold fltr;
            DRAROVEL_LayerPixel  source      = null;
            DRAROVEL_LayerPixel  destination = null;

            int band ;
            String cspace;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            float threshold ;
            String name ;
            object obj ;

            // Source and Destination hold variable names. Each is resolved through Parent.GetVar
            // and converted with as, and LogError is called when GetVar returns null.
            name = ParamAsString( "Source" );
            obj = Parent.GetVar( name );

            if ( obj != null )
              source = obj as DRAROVEL_LayerPixel  ;
            else
              LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            name = ParamAsString( "Destination" );
            obj = Parent.GetVar( name );

              if ( obj != null )
                destination = obj as DRAROVEL_LayerPixel;
              else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            band = ParamAsInt( "Band", 1 );
            cspace = ParamAsString( "ColorSpace" );
            // Only text that CompareText finds equal to "RGB" selects RGB. For example, "HSL" or
            // any other text falls to the else branch and gives HSL.
            if ( LorlaRel.RTL.__Global.CompareText( cspace, "RGB" ) == 0 )
              colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

            threshold = ( float )ParamAsFloat( "Threshold" );

            // A new filter is built on every Execute. All of its inputs are set inside the try, so
            // a failure while configuring or running it still reaches FreeObject.
            fltr = new DRAROVEL_PixelFilterThreshold();
            try
            {
                    fltr.SourceLayer      = source ;
                    fltr.DestinationLayer = destination ;
                    fltr.Band = band;
                    fltr.ColorSpace = colorSpace;
                    fltr.Threshold = threshold;

                    // Progress raised by the filter is routed to this operation's DoBusyEvent, so
                    // it has to be wired before fltr.Execute starts.
                    fltr.FOnBusy = DoBusyEvent ;

                    fltr.Execute();
            }
            finally
            {
                // FreeObject takes an object by ref, and a C# ref argument must match the
                // parameter type exactly, so the typed filter is first copied into obj.
                obj = fltr ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            // base.Execute runs only after the filter has finished and been freed. An exception
            // from the filter skips it, because the finally block frees the filter without
            // catching the exception.
            base.Execute();
        }

        public T_Pipeline_FilterThreshold( DRAROVEL_Pipeline _pipeline, String _name, int _line )
        : base( _pipeline, _name, _line )
        {
        }

        /// <inheritdoc />
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
          // Returns the nested singleton, cast to the base MetaClass type that the override
          // signature requires.
          return ( DRAROVEL_PipelineOperationAbstract.MetaClass )T_Pipeline_FilterThreshold.MetaClass.Instance ;
        }

 }


    /// <summary>
    /// Same pattern as T_Pipeline_FilterThreshold, but it drives
    /// DRAROVEL_PixelFilterNoiseSaltPepper with an Amount value instead of Threshold.
    /// </summary>
    internal class T_Pipeline_FilterNoiseSaltPepper
                   : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region MetaClass

        /// <summary>
        /// Helper class.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
              /// <summary>
              /// Singleton.
              /// </summary>
             public readonly static T_Pipeline_FilterNoiseSaltPepper.MetaClass Instance
                                                           = new T_Pipeline_FilterNoiseSaltPepper.MetaClass();
             protected internal MetaClass()
                     : base()
             {
             }

             /// <inheritdoc />
             public override Type ActualType()
             {
                 return typeof( T_Pipeline_FilterNoiseSaltPepper );
             }

             /// <inheritdoc />
             public Object @new( DRAROVEL_Pipeline _pipeline, String _name, int _line )
             {
                 return new T_Pipeline_FilterNoiseSaltPepper( _pipeline, _name, _line ) ;
             }
         }

         #endregion

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();

            defineParam( "Band", DRAROVEL_PipelineParameterType.Int,
                        1, Double.NaN, false, "1", "");

            defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL");

            // Amount defaults to "10". Unlike Band and ColorSpace, it passes finite values, 0 and
            // 100, in both numeric slots of defineParam.
            defineParam( "Amount", DRAROVEL_PipelineParameterType.Float,
                        0, 100, false, "10", "");
        }

        /// <inheritdoc />
        public override void Execute()
        {
            DRAROVEL_PixelFilterNoiseSaltPepper fltr;
            DRAROVEL_LayerPixel  source      = null;
            DRAROVEL_LayerPixel  destination = null;

            int band ;
            String cspace;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            float amount ;
            String name ;
            object obj ;

            // Layer lookup and logging are the same as in the threshold operation.
            name = ParamAsString( "Source" );
            obj = Parent.GetVar( name );

            if ( obj != null )
                source = obj as DRAROVEL_LayerPixel;
            else
              LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            name = ParamAsString( "Destination" );
            obj = Parent.GetVar( name );

              if ( obj != null )
                  destination = obj as DRAROVEL_LayerPixel;
              else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            band = ParamAsInt( "Band", 1 );
            cspace = ParamAsString( "ColorSpace" );
            // Same mapping as the threshold operation: "RGB" gives RGB, and any other text gives
            // HSL.
            if ( LorlaRel.RTL.__Global.CompareText( cspace, "RGB" ) == 0 )
              colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

            amount = ( float )ParamAsFloat( "Amount" );

            // The filter is configured and run inside try so that the finally block frees it even
            // when Execute throws.
            fltr = new DRAROVEL_PixelFilterNoiseSaltPepper();
            try
            {
                    fltr.SourceLayer      = source ;
                    fltr.DestinationLayer = destination ;
                    fltr.Band = band;
                    fltr.ColorSpace = colorSpace;
                    fltr.Amount = amount;

                    fltr.FOnBusy = DoBusyEvent ;

                    fltr.Execute();
            }
            finally
            {
                // The filter is copied into obj for the by-ref FreeObject call, for the same
                // type-matching reason as in the threshold operation.
                obj = fltr ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            // Reached only when the filter ran without throwing.
            base.Execute();
        }

        public T_Pipeline_FilterNoiseSaltPepper( DRAROVEL_Pipeline _pipeline, String _name, int _line )
        : base( _pipeline, _name, _line )
        {
        }

        /// <inheritdoc />
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
          return ( DRAROVEL_PipelineOperationAbstract.MetaClass )T_Pipeline_FilterNoiseSaltPepper.MetaClass.Instance ;
        }

 }


    /// <summary>
    /// Same pattern again, driving DRAROVEL_PixelFilterNoiseGaussian. Its parameters and defaults
    /// are identical to those of the salt-and-pepper operation.
    /// </summary>
    internal class T_Pipeline_FilterNoiseGaussian
                   : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region MetaClass

        /// <summary>
        /// Helper class.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
              /// <summary>
              /// Singleton.
              /// </summary>
             public readonly static T_Pipeline_FilterNoiseGaussian.MetaClass Instance
                                                           = new T_Pipeline_FilterNoiseGaussian.MetaClass();
             protected internal MetaClass()
                     : base()
             {
             }

             /// <inheritdoc />
             public override Type ActualType()
             {
                 return typeof( T_Pipeline_FilterNoiseGaussian );
             }

             /// <inheritdoc />
             public Object @new( DRAROVEL_Pipeline _pipeline, String _name, int _line )
             {
                 return new T_Pipeline_FilterNoiseGaussian( _pipeline, _name, _line ) ;
             }
         }

         #endregion

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();

            defineParam( "Band", DRAROVEL_PipelineParameterType.Int,
                        1, Double.NaN, false, "1", "");

            defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String,
                        Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL");

            defineParam( "Amount", DRAROVEL_PipelineParameterType.Float,
                        0, 100, false, "10", "");
        }

        /// <inheritdoc />
        public override void Execute()
        {
            DRAROVEL_PixelFilterNoiseGaussian fltr;
            DRAROVEL_LayerPixel  source      = null;
            DRAROVEL_LayerPixel  destination = null;

            int band ;
            String cspace;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            float amount ;
            String name ;
            object obj ;

            name = ParamAsString( "Source" );
            obj = Parent.GetVar( name );

            if ( obj != null )
                source = obj as DRAROVEL_LayerPixel  ;
            else
              LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            name = ParamAsString( "Destination" );
            obj = Parent.GetVar( name );

              if ( obj != null )
                destination = obj as DRAROVEL_LayerPixel;
              else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", name ) ) ;

            band = ParamAsInt( "Band", 1 );
            cspace = ParamAsString( "ColorSpace" );
            if ( LorlaRel.RTL.__Global.CompareText( cspace, "RGB" ) == 0 )
              colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;

            amount = ( float )ParamAsFloat( "Amount" );

            // Only the filter type differs from T_Pipeline_FilterNoiseSaltPepper.Execute. Source,
            // destination, band, color space and amount are resolved the same way.
            fltr = new DRAROVEL_PixelFilterNoiseGaussian();
            try
            {
                    fltr.SourceLayer      = source ;
                    fltr.DestinationLayer = destination ;
                    fltr.Band = band;
                    fltr.ColorSpace = colorSpace;
                    fltr.Amount = amount;

                    fltr.FOnBusy = DoBusyEvent ;

                    fltr.Execute();
            }
            finally
            {
                obj = fltr ;
                // Releases the filter whether or not its Execute succeeded.
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            base.Execute();
        }

        public T_Pipeline_FilterNoiseGaussian( DRAROVEL_Pipeline _pipeline, String _name, int _line )
        : base( _pipeline, _name, _line )
        {
        }

        /// <inheritdoc />
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
          // Returns the singleton cast to the base MetaClass type.
          return ( DRAROVEL_PipelineOperationAbstract.MetaClass )T_Pipeline_FilterNoiseGaussian.MetaClass.Instance ;
        }

 }

}
