//=============================================================================
//  T_Pipeline_FilterYpMean - operation class
//=============================================================================

using System ;

using LorlaRel.RENNORIX ;
namespace LorlaRel.RENNORIX
{
    internal class T_Pipeline_FilterYpMean : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region MetaClass

            public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
            {
                #region Constructor

                    public static readonly LorlaRel.RENNORIX.T_Pipeline_FilterYpMean.MetaClass
                        Instance = new LorlaRel.RENNORIX.T_Pipeline_FilterYpMean.MetaClass() ;
                    
                    protected internal MetaClass()
                    { 
                            
                    }

                #endregion Constructor

                #region Properties

                    public override Type ActualType()
                    {
                        return typeof(LorlaRel.RENNORIX.T_Pipeline_FilterYpMean);
                    }
                #endregion Properties

                #region Methods

                    public new Object 
                        @new( 
                            DRAROVEL_Pipeline _pipeline,
                            String        _name,
                            int           _line
                        )
                    {
                        return  new LorlaRel.RENNORIX.T_Pipeline_FilterYpMean(
                                    _pipeline, _name, _line
                                )
                               ;
                    }

                #endregion Methods
            }

        #endregion MetaClass
    
        #region Constructor


        public T_Pipeline_FilterYpMean(
            DRAROVEL_Pipeline _pipeline,
            String        _name,
            int           _line
        )
        : base(
            _pipeline, 
            _name, 
            _line
        )
        {

        }

        #endregion Constructor

        #region Properties

            public override DRAROVEL_PipelineOperationAbstract.MetaClass
                GetMetaClass()
            {
                return LorlaRel.RENNORIX.T_Pipeline_FilterYpMean.MetaClass.Instance ;
            }

        #endregion Properties

        #region Overrides
        public override void Initialize()
        {
            base.Initialize();

            defineParam( "Band"      , DRAROVEL_PipelineParameterType.Int   , 1, Double.NaN,false, "1"                                   , "") ;
            defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false, "HSL"   , "!RGB|HSL") ;
            defineParam( "BlockSize" , DRAROVEL_PipelineParameterType.Int  , 3, Double.NaN,false, "3"                                   , "") ;
            defineParam( "Order"     , DRAROVEL_PipelineParameterType.Int  , Double.NaN, Double.NaN, false, "-2", "");
        }

        public override void Execute()
        {
            DRAROVEL_PixelFilterYpMean fltr;
            DRAROVEL_LayerPixel layerSrc = null ;
            DRAROVEL_LayerPixel layerDst = null ;
            int band;
            String colorSpaceString;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            int blockSize;
            int order;
            String name;
            Object lay;
            name = ParamAsString( "Source" ) ;
            lay = Parent.GetVar(name);
            if (lay != null)
                layerSrc = lay as DRAROVEL_LayerPixel;
            else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ name } ) ) ;
            
            name = ParamAsString( "Destination" ) ;
            lay = Parent.GetVar(name);
            if (lay != null)
                layerDst = lay as DRAROVEL_LayerPixel;
            else
                LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ name } ) ) ;

            band = ParamAsInt( "Band", 1 ) ;
            colorSpaceString = ParamAsString( "ColorSpace" ) ;
            if ( LorlaRel.RTL.__Global.CompareText(colorSpaceString, "RGB") == 0 )
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB ;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL ;
            blockSize = ParamAsInt( "BlockSize", 3 ) ;
            order = ParamAsInt( "Order", -2 );

            fltr = new DRAROVEL_PixelFilterYpMean() ; 
            try
            {
                fltr.SourceLayer      = layerSrc ;
                fltr.DestinationLayer = layerDst ;
                fltr.Band             = band     ;
                fltr.ColorSpace       = colorSpace ;
                fltr.BlockSize        = blockSize ;
                fltr.Order            = order ;
                #if !COMPACT_VERSION
                    fltr.FOnBusy      = DoBusyEvent ;
                #endif
                fltr.Execute() ;
            }
            finally
            {
                Object obj = fltr ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
            base.Execute() ;
        }
        #endregion Overrides

    }
}
