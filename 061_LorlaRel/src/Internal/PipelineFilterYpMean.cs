/*
 * Runs a Yp mean pixel filter as a pipeline step. Initialize adds Band, ColorSpace, BlockSize and
 * Order to the base parameters. Execute looks up the source and destination layers by variable
 * name, reads the other values, and configures a new filter with them. It runs that filter, frees
 * it in a finally block, and then calls the base Execute. The nested MetaClass singleton reports
 * the type and builds instances for the pipeline.
 */
namespace Internal {
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

    internal class PipelineFilterYpMean : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {

        /// <summary>
        /// Base parameters are set up first. Order defaults to "-2", which matches the fallback of
        /// -2 in Execute, so a negative order is the normal case.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            defineParam( "Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, Convert.ToString( 1 ), "" ) ;
            // HSL is the default, and the final argument gives RGB and HSL as the choices.
            defineParam( "ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL" ) ;
            defineParam( "BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, Convert.ToString( 3 ), "" ) ;
            // Order passes NaN in the first numeric position, where the other Int parameters in
            // these filters pass a number.
            defineParam( "Order", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, Double.NaN, Double.NaN, false, Convert.ToString( -2 ), "" ) ;
        }


        public override void Execute() {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterYpMean filter;
            string        fn ;
            object        o ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel lsrc = null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel ldst = null ;
            int                          band ;
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace color_space ;
            int block_size, _alpha ;

            // Parent.GetVar maps each variable name to its object. A null result is logged. An
            // object that is not a DRAROVEL_LayerPixel leaves the layer null after the as cast.
            fn = ParamAsString( "Source" ) ;
            o  = Parent.GetVar( fn ) ;
            if( o != null )
                lsrc = o as LorlaRel.RENNORIX.DRAROVEL_LayerPixel ;
            else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", fn ) ) ;

            fn = ParamAsString( "Destination" ) ;
            o  = Parent.GetVar( fn ) ;
            if( o != null )
                ldst = o as LorlaRel.RENNORIX.DRAROVEL_LayerPixel ;
            else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", fn ) ) ;

            band = ParamAsInt( "Band", 1 ) ;
            var v = ParamAsString( "ColorSpace" ) ;
            // RGB is selected only when CompareText against "RGB" returns zero. For example, "HSL"
            // gives HSL, and so does "".
            if( LorlaRel.RTL.__Global.CompareText( v, "RGB" ) == 0 )
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
            else
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL ;
            block_size = ParamAsInt( "BlockSize", 3 ) ;
            // The local _alpha holds the Order value here and is later assigned to filter.Order.
            _alpha     = ParamAsInt( "Order", -2 ) ;

            // The filter is built just before the try block, so the finally block always frees it,
            // even if a setter or Execute throws.
            filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterYpMean() ;
            try {
                filter.SourceLayer      = lsrc ;
                filter.DestinationLayer = ldst ;
                filter.Band             = band ;
                filter.ColorSpace       = color_space ;
                filter.BlockSize        = block_size ;
                filter.Order            = _alpha ;
                // Forwards the filter's busy events to DoBusyEvent while it works.
                filter.BusyEvent              += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
                filter.Execute() ;
            } finally {
                // FreeObject takes a ref object, so tmpObj carries the filter, and the cast stores
                // FreeObject's result back into filter.
                object tmpObj = filter ;
                LorlaRel.RTL.__Global.FreeObject( ref tmpObj ) ;
                filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterYpMean)tmpObj ;
            }
            // An exception from the filter skips this call after the finally block has run.
            base.Execute() ;
        }


        public PipelineFilterYpMean( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base( _pipeline,  _name, _line) {}

        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }
		/// <summary>
		/// Hides the base MetaClass, so this singleton and its ActualType describe
		/// PipelineFilterYpMean.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
			public  static  readonly  new  MetaClass  Instance ;

			/// <summary>
			/// Fills the readonly Instance once, before the class is first used.
			/// </summary>
			static MetaClass() {
				Instance = new MetaClass() ;
			}
			protected internal MetaClass() {}
			
			public override  System.Type  ActualType()
			{
				return typeof( PipelineFilterYpMean ) ;
			}
			
            /// <summary>
            /// Returns a new operation built from the given pipeline, name and line.
            /// </summary>
            public    object    @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) {
				return new PipelineFilterYpMean(  _pipeline,   _name,   _line ) ;
			}
		}

    }

}
