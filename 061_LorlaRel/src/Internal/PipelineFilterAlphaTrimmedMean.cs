/*
 * Configures and runs an alpha-trimmed mean pixel filter as one step of a pipeline. Initialize
 * declares the Band, ColorSpace, BlockSize and Alpha parameters, and Execute later reads them
 * back. Execute also looks up the source and destination layers among the parent's variables,
 * copies every setting onto a new filter object, runs it and releases it, then calls the base
 * Execute. The nested MetaClass singleton reports the operation's type and builds new instances
 * from a pipeline, a name and a line.
 */
namespace Internal {
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

    internal class PipelineFilterAlphaTrimmedMean : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {

        /// <summary>
        /// The base runs first so that its own parameter setup is in place before these four are
        /// added. Each default string matches the fallback Execute later passes to ParamAsInt; for
        /// example, Alpha is "1" here and 1 there.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            defineParam( "Band", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, Convert.ToString( 1 ), "" ) ;
            // The last argument lists the accepted words RGB and HSL, separated by a bar. The
            // default is HSL.
            defineParam( "ColorSpace", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL", "!RGB|HSL" ) ;
            defineParam( "BlockSize", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, Convert.ToString( 3 ), "" ) ;
            defineParam( "Alpha", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int, 0, Double.NaN, false, Convert.ToString( 1 ), "" ) ;
        }


        public override void Execute() {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterAlphaTrimmedMean filter;
            string        fn ;
            object        o ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel lsrc = null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel ldst = null ;
            int                          band ;
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace color_space ;
            int block_size, _alpha ;

            // Source and Destination hold names of pipeline variables, and GetVar turns each name
            // into the object stored under it. If that object is not a DRAROVEL_LayerPixel, the as
            // cast leaves lsrc null.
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
            // Only a zero result from CompareText against "RGB" selects RGB. "HSL", an empty
            // string or any other value falls to HSL.
            if( LorlaRel.RTL.__Global.CompareText( v, "RGB" ) == 0 )
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB ;
            else
                color_space = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL ;
            block_size = ParamAsInt( "BlockSize", 3 ) ;
            _alpha     = ParamAsInt( "Alpha", 1 ) ;

            // The try block opens right after construction, so the finally releases the filter
            // even if a setter or Execute throws.
            filter = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterAlphaTrimmedMean() ;
            try {
                filter.SourceLayer      = lsrc ;
                filter.DestinationLayer = ldst ;
                filter.Band             = band ;
                filter.ColorSpace       = color_space ;
                filter.BlockSize        = block_size ;
                filter.Alpha            = _alpha ;
                // Hooks the filter's BusyEvent to this operation's DoBusyEvent handler for the
                // length of the run.
                filter.BusyEvent              += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent( this.DoBusyEvent ) ;
                filter.Execute() ;
            } finally {
                // FreeObject takes an object by ref, so the filter passes through tmpObj, and
                // whatever FreeObject leaves there is cast back into filter.
                object tmpObj = filter ;
                LorlaRel.RTL.__Global.FreeObject( ref tmpObj ) ;
                filter = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterAlphaTrimmedMean)tmpObj ;
            }
            // This call runs only when the filter finished without throwing. An exception skips it
            // once the finally block has run.
            base.Execute() ;
        }


        public PipelineFilterAlphaTrimmedMean( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base( _pipeline,  _name, _line) {}

        /// <summary>
        /// Every call returns the same static Instance; no new MetaClass is created.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }
		/// <summary>
		/// Declared new to hide the base MetaClass, so that Instance and ActualType describe this
		/// operation instead.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
			public  static  readonly  new  MetaClass  Instance ;

			/// <summary>
			/// The static constructor sets the readonly Instance exactly once, before the class is
			/// first used.
			/// </summary>
			static MetaClass() {
				Instance = new MetaClass() ;
			}
			protected internal MetaClass() {}
			
			public override  System.Type  ActualType()
			{
				return typeof( PipelineFilterAlphaTrimmedMean ) ;
			}
			
            /// <summary>
            /// Builds a fresh operation from a pipeline, a name and a line by calling the public
            /// constructor with the same arguments.
            /// </summary>
            public  override  object    @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) {
				return new PipelineFilterAlphaTrimmedMean(  _pipeline,   _name,   _line ) ;
			}
		}

    }

}
