/*
 * Connects a geometric mean pixel filter to the pipeline. Initialize registers the Band,
 * ColorSpace and BlockSize parameters after the base ones. Execute looks up the source and
 * destination layers by variable name, copies the parameter values onto a new filter, runs it,
 * frees it in a finally block, and then continues with the base Execute. The nested MetaClass is a
 * singleton that reports this type and creates instances of it.
 */
namespace Internal {
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

    internal class PipelineFilterGeometricMean : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {

        /// <summary>
        /// The base goes first. The three defaults, "1", "HSL" and "3", are repeated as fallbacks
        /// in Execute.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            defineParam( "Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, Convert.ToString( 1 ), "" ) ;
            // RGB and HSL are the listed options; HSL is the default.
            defineParam( "ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL" ) ;
            defineParam( "BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, Convert.ToString( 3 ), "" ) ;
        }


        public override void Execute() {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterGeometricMean filter;
            string        fn ;
            object        o ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel lsrc = null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel ldst = null ;
            int                          band ;
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace color_space ;
            int block_size ;

            // The parameter value is a variable name, and GetVar returns the object stored under
            // that name. Null is logged. A wrong type leaves lsrc null through the as cast.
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
            // RGB is chosen only when CompareText reports equality with "RGB". Otherwise, for
            // example with "HSL", the colour space is HSL.
            if( LorlaRel.RTL.__Global.CompareText( v, "RGB" ) == 0 )
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
            else
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL ;
            block_size = ParamAsInt( "BlockSize", 3 ) ;

            // The try block begins immediately after construction, so the filter is freed on every
            // path out of it.
            filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterGeometricMean() ;
            try {
                filter.SourceLayer      = lsrc ;
                filter.DestinationLayer = ldst ;
                filter.Band             = band ;
                filter.ColorSpace       = color_space ;
                filter.BlockSize        = block_size ;
                // Routes the filter's BusyEvent to DoBusyEvent on this operation.
                filter.BusyEvent              += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
                filter.Execute() ;
            } finally {
                // tmpObj exists because FreeObject takes a ref object. The cast copies its
                // resulting value back into filter.
                object tmpObj = filter ;
                LorlaRel.RTL.__Global.FreeObject( ref tmpObj ) ;
                filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterGeometricMean)tmpObj ;
            }
            // An exception from the filter skips this call once the finally block has run.
            base.Execute() ;
        }


        public PipelineFilterGeometricMean( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base( _pipeline,  _name, _line) {}

        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }
		/// <summary>
		/// Hides the base MetaClass, so this singleton describes PipelineFilterGeometricMean.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
			public  static  readonly  new  MetaClass  Instance ;

			/// <summary>
			/// The static constructor fills the readonly Instance once, before the class is first
			/// used.
			/// </summary>
			static MetaClass() {
				Instance = new MetaClass() ;
			}
			protected internal MetaClass() {}
			
			public override  System.Type  ActualType()
			{
				return typeof( PipelineFilterGeometricMean ) ;
			}
			
            /// <summary>
            /// Creates a new operation with the given pipeline, name and line.
            /// </summary>
            public    object    @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) {
				return new PipelineFilterGeometricMean(  _pipeline,   _name,   _line ) ;
			}
		}

    }

}
