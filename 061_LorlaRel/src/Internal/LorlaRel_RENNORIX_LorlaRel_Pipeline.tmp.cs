/*
 * Five pipeline operations (Sum, UniqueCount, Erosion, Dilation and Closing) each hand their
 * settings to a matching DRAROVEL_PixelFilter class. Initialize declares the parameters beyond
 * those of the base. Execute then looks up the Source and Destination layers by name in Parent's
 * variables and turns the text parameters into filter enums. It copies these onto a new filter
 * object, runs it with busy notifications routed to DoBusyEvent, frees it, and finally calls
 * base.Execute. Erosion, Dilation and Closing also choose a structuring element and pass a custom
 * element string only when Custom is chosen. Each operation has a nested singleton MetaClass that
 * gives its concrete type and builds instances, and GetMetaClass returns that singleton.
 */
using System ;
using System .Collections .Generic ;
using System .Text ;
using System .Reflection ;
using System .IO ;
using System .Threading ;
using System .Windows .Forms ;
using System .Windows .Media ;
using System .Windows .Controls ;
using System .Windows .Navigation ;
using System .Windows .Shapes ;
using System .Windows .Input ;
using System .Windows .Data ;
using System .Globalization ;
using LorlaRel .RTL ;

namespace Internal {
    /// <summary>
    /// Runs DRAROVEL_PixelFilterSum with a band, a color space and a block size taken from the
    /// operation's parameters.
    /// </summary>
    internal class SumOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        /// <summary>
        /// base.Initialize runs first, then the three parameters specific to this operation are
        /// added. Source and Destination, which Execute reads, are not declared in this method.
        /// </summary>
        public override void Initialize ()
        {
            base .Initialize () ;
            // The default text "1" agrees with the fallback 1 that Execute passes to ParamAsInt. A
            // change to the default has to be made in both places to keep them in step.
            defineParam ( "Band" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 1.0 , double .NaN , false , "1" , "" ) ;
            // The bar-separated list holds the same two names, RGB and HSL, that Execute compares
            // against. The default text is HSL.
            defineParam ( "ColorSpace" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "HSL" , "!RGB|HSL" ) ;
            // BlockSize defaults to "3" here and to 3 as the ParamAsInt fallback in Execute.
            defineParam ( "BlockSize" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 3.0 , double .NaN , false , "3" , "" ) ;
        }

        /// <summary>
        /// The order is: read parameters, resolve both layers, build and run the filter, free it,
        /// then call base.Execute.
        /// </summary>
        public override void Execute ()
        {
            // default of the filter class is null. Every local is assigned below before the
            // processor receives it.
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterSum processor =default (LorlaRel.RENNORIX.DRAROVEL_PixelFilterSum);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer =null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer =null ;
            int band =0;
            string colorSpace_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace colorSpace =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace );
            int blockSize =0;
            
            // Source holds a variable name, not a layer. The layer object is found under that name
            // through Parent.GetVar.
            string str =ParamAsString ( "Source" ) ;
            object objl=Parent .GetVar ( str ) ;
            // LogError is called only when GetVar returns null. A non-null object of any type
            // other than DRAROVEL_LayerPixel becomes null through the as cast, and that case is
            // not logged here.
            if ( objl != null )
            sourceLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            // Repeats the lookup for the destination and reuses str and objl. Because the source
            // is looked up first, a message about the source layer comes before one about the
            // destination.
            str = ParamAsString ( "Destination" ) ;
            objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            destinationLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            // The second argument, 1, is the fallback given to ParamAsInt and matches the declared
            // default.
            band = ParamAsInt ( "Band" , 1 ) ;
            colorSpace_str = ParamAsString ( "ColorSpace" ) ;
            // Only a value that CompareText reports equal to "RGB" selects RGB. Every other value,
            // such as "HSL" or an unlisted "Lab", falls through to HSL.
            if ( __Global .CompareText ( colorSpace_str , "RGB" )   == 0 ) colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB; else
            colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
            blockSize = ParamAsInt ( "BlockSize" , 3 ) ;
            // The processor is created before the try block, so the finally clause always has an
            // object to free.
            processor = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterSum ();
            // The finally clause frees the processor even if a setter or Execute throws.
            // FreeObject takes an object by ref, so the processor is copied into an object local,
            // passed in and cast back. C# requires a ref argument to have exactly the parameter's
            // type.
            try {
            processor .SourceLayer = sourceLayer ;
            processor .DestinationLayer = destinationLayer ;
            processor .Band = band ;
            processor .ColorSpace = colorSpace ;
            processor .BlockSize = blockSize ;
            // DoBusyEvent is subscribed before Execute so that busy notifications raised during
            // the run reach this operation.
            processor .BusyEvent += DoBusyEvent ;
            processor .Execute () ;
            }
            finally {object __temp = processor ; __Global.FreeObject ( ref __temp ); processor = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterSum)__temp ;}

            // This line sits outside the try block, so it runs only when the filter finished
            // without an exception escaping.
            base .Execute () ;
        }

        /// <summary>
        /// The constructor passes the pipeline, name and line unchanged to the base. The class has
        /// no fields of its own.
        /// </summary>
        public SumOperation ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line ) : base (_pipeline ,_name ,_line )
        {
        }

        /// <summary>
        /// Returns the shared singleton, so every SumOperation reports the same MetaClass object.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass (
        )
        {
            return SumOperation.MetaClass.Instance;
        }

        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            /// <summary>
            /// Set once in the static constructor and readonly after that.
            /// </summary>
            public static readonly MetaClass Instance ;
            
            /// <summary>
            /// protected internal allows construction from this assembly and from derived classes.
            /// GetMetaClass hands out Instance.
            /// </summary>
            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// The static constructor runs before any static member is first used, so Instance is
            /// already set when it is read.
            /// </summary>
            static MetaClass ()
            {
                
                Instance = new MetaClass () ;
            }
            /// <summary>
            /// Returns the concrete operation type that this meta class stands for.
            /// </summary>
            public override Type ActualType ()
            {
                return typeof( SumOperation );
            }

            /// <summary>
            /// Takes the same arguments as the constructor and returns object, so callers must cast
            /// the result. It is declared without override.
            /// </summary>
            public object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line )
            {
                return new SumOperation (_pipeline ,_name ,_line );
            }
           
        }

    }
}
namespace Internal {
    /// <summary>
    /// Runs DRAROVEL_PixelFilterUniqueCount with the same three settings as SumOperation: band,
    /// color space and block size.
    /// </summary>
    internal class UniqueCountOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        /// <summary>
        /// Declares the same parameters, with the same defaults, as SumOperation. A change to one
        /// class has to be copied to the other by hand.
        /// </summary>
        public override void Initialize ()
        {
            base .Initialize () ;
            defineParam ( "Band" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 1.0 , double .NaN , false , "1" , "" ) ;
            defineParam ( "ColorSpace" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "HSL" , "!RGB|HSL" ) ;
            defineParam ( "BlockSize" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 3.0 , double .NaN , false , "3" , "" ) ;
        }

        /// <summary>
        /// Follows the same sequence as SumOperation.Execute, with a
        /// DRAROVEL_PixelFilterUniqueCount as the processor.
        /// </summary>
        public override void Execute ()
        {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterUniqueCount processor =default (LorlaRel.RENNORIX.DRAROVEL_PixelFilterUniqueCount);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer =null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer =null ;
            int band =0;
            string colorSpace_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace colorSpace =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace );
            int blockSize =0;
            
            // The layer is looked up by the name stored in the Source parameter, not by a value
            // held in the parameter itself.
            string str =ParamAsString ( "Source" ) ;
            object objl=Parent .GetVar ( str ) ;
            // Only a null result from GetVar is logged. An object of another type reaches the
            // processor as null through the as cast.
            if ( objl != null )
            sourceLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            // The Destination name goes through the same lookup. Reusing objl here means the
            // source object is no longer held in a local.
            str = ParamAsString ( "Destination" ) ;
            objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            destinationLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            // Band falls back to 1, the same value as the declared default.
            band = ParamAsInt ( "Band" , 1 ) ;
            colorSpace_str = ParamAsString ( "ColorSpace" ) ;
            // Any text other than one that CompareText matches to "RGB" gives HSL. For example,
            // "HSL" gives HSL, and so does an empty string or "Lab".
            if ( __Global .CompareText ( colorSpace_str , "RGB" )   == 0 ) colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB; else
            colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
            // BlockSize falls back to 3.
            blockSize = ParamAsInt ( "BlockSize" , 3 ) ;
            // A new filter object is built for each Execute call. No filter is kept between runs.
            processor = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterUniqueCount ();
            // The finally clause releases the processor through FreeObject via an object
            // temporary, on success and on exception alike.
            try {
            processor .SourceLayer = sourceLayer ;
            processor .DestinationLayer = destinationLayer ;
            processor .Band = band ;
            processor .ColorSpace = colorSpace ;
            processor .BlockSize = blockSize ;
            // The handler is attached before Execute, while the processor is alive.
            processor .BusyEvent += DoBusyEvent ;
            processor .Execute () ;
            }
            finally {object __temp = processor ; __Global.FreeObject ( ref __temp ); processor = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterUniqueCount)__temp ;}

            // Runs only if processor.Execute returned normally.
            base .Execute () ;
        }

        /// <summary>
        /// Forwards all three arguments to the base constructor.
        /// </summary>
        public UniqueCountOperation ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line ) : base (_pipeline ,_name ,_line )
        {
        }

        /// <summary>
        /// Every UniqueCountOperation returns the single static MetaClass instance.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass (
        )
        {
            return UniqueCountOperation.MetaClass.Instance;
        }

        /// <summary>
        /// Gives the pipeline the concrete type and a factory for UniqueCountOperation.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public static readonly MetaClass Instance ;
            
            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// Creates the singleton once, before Instance is first accessed.
            /// </summary>
            static MetaClass ()
            {
                
                Instance = new MetaClass () ;
            }
            /// <summary>
            /// Returns typeof(UniqueCountOperation).
            /// </summary>
            public override Type ActualType ()
            {
                return typeof( UniqueCountOperation );
            }

            /// <summary>
            /// Builds a new UniqueCountOperation from a pipeline, a name and a line number,
            /// returned as object.
            /// </summary>
            public object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line )
            {
                return new UniqueCountOperation (_pipeline ,_name ,_line );
            }
           
        }

    }
}
namespace Internal {
    /// <summary>
    /// Runs DRAROVEL_PixelFilterErosion with a band, color space, block size and structuring
    /// element chosen by name.
    /// </summary>
    internal class ErosionOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        /// <summary>
        /// Adds Structure and Custom to the three parameters it shares with SumOperation.
        /// </summary>
        public override void Initialize ()
        {
            base .Initialize () ;
            defineParam ( "Band" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 1.0 , double .NaN , false , "1" , "" ) ;
            defineParam ( "ColorSpace" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "HSL" , "!RGB|HSL" ) ;
            defineParam ( "BlockSize" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 3.0 , double .NaN , false , "3" , "" ) ;
            // The bar-separated list holds the same eight names that Execute tests. The default
            // text is Disk.
            defineParam ( "Structure" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "Disk" , "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" ) ;
            // The default is nine comma-separated entries, as many as a 3 by 3 block holds, which
            // matches the default BlockSize of 3. Execute reads this parameter only when Structure
            // is Custom.
            defineParam ( "Custom" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "0,0,0,0,1,0,0,0,0" , "" ) ;
        }

        /// <summary>
        /// Same sequence as the other operations. The extra step between reading BlockSize and
        /// building the processor turns the Structure text into an enum.
        /// </summary>
        public override void Execute ()
        {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterErosion processor =default (LorlaRel.RENNORIX.DRAROVEL_PixelFilterErosion);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer =null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer =null ;
            int band =0;
            string colorSpace_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace colorSpace =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace );
            int blockSize =0;
            // Holds the raw Structure text until the comparison chain below maps it to an enum.
            string structuringElementType_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType structuringElementType =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType );
            // Stays null unless Structure is Custom, because only that branch assigns it.
            string customStructuringElement =null ;
            
            // The source layer name comes from the Source parameter, and Parent.GetVar resolves it
            // to the object.
            string str =ParamAsString ( "Source" ) ;
            object objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            sourceLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            str = ParamAsString ( "Destination" ) ;
            objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            destinationLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            // Band falls back to 1, as declared.
            band = ParamAsInt ( "Band" , 1 ) ;
            colorSpace_str = ParamAsString ( "ColorSpace" ) ;
            // An exact match for "RGB", as CompareText judges it, selects RGB. Every other value
            // selects HSL.
            if ( __Global .CompareText ( colorSpace_str , "RGB" )   == 0 ) colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB; else
            colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
            // BlockSize falls back to 3.
            blockSize = ParamAsInt ( "BlockSize" , 3 ) ;
            structuringElementType_str = ParamAsString ( "Structure" ) ;
            // Disk is set before the chain, so text that matches none of the eight names, such as
            // "Circle", leaves Disk in place. That agrees with the declared default.
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk;
            // The comparisons run in order, and the first one that CompareText reports as 0 wins.
            // "Disk" is tested explicitly as well, though it leaves the preset value unchanged.
            if ( __Global .CompareText ( structuringElementType_str , "Square" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Square; else
            if ( __Global .CompareText ( structuringElementType_str , "Diamond" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Diamond; else
            if ( __Global .CompareText ( structuringElementType_str , "Disk" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk; else
            if ( __Global .CompareText ( structuringElementType_str , "LineHorizontal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineHorizontal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineVertical" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineVertical; else
            if ( __Global .CompareText ( structuringElementType_str , "LineLeftDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineRightDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "Custom" )   == 0 ) {
            // Custom is the only branch with two statements. It also reads the Custom parameter
            // text.
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom;
            // The element text is passed on as is, and its format is left to the filter.
            customStructuringElement = ParamAsString ( "Custom" ) ;
            }
            // Created right before the try block, so the finally clause always frees a real
            // object.
            processor = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterErosion ();
            // The finally clause frees the processor even if a setter or Execute throws. The cast
            // back after FreeObject restores the typed local from the object used for the ref
            // call.
            try {
            processor .SourceLayer = sourceLayer ;
            processor .DestinationLayer = destinationLayer ;
            processor .Band = band ;
            processor .ColorSpace = colorSpace ;
            processor .BlockSize = blockSize ;
            // The shape is always set. The custom element text is added only in the Custom case
            // below.
            processor .StructuringElementType = structuringElementType ;
            // For any other shape, CustomStructuringElement is not assigned, and the processor
            // keeps its own value.
            if ( structuringElementType == LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom )
            processor .CustomStructuringElement = customStructuringElement ;
            processor .BusyEvent += DoBusyEvent ;
            // DoBusyEvent was subscribed just before this call, so the filter's busy notifications
            // reach this operation while it runs.
            processor .Execute () ;
            }
            finally {object __temp = processor ; __Global.FreeObject ( ref __temp ); processor = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterErosion)__temp ;}

            // Called after the filter is freed, and only when no exception left the try block.
            base .Execute () ;
        }

        /// <summary>
        /// Passes pipeline, name and line through to the base constructor.
        /// </summary>
        public ErosionOperation ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line ) : base (_pipeline ,_name ,_line )
        {
        }

        /// <summary>
        /// Returns ErosionOperation.MetaClass.Instance, shared by all instances.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass (
        )
        {
            return ErosionOperation.MetaClass.Instance;
        }

        /// <summary>
        /// Singleton meta description of ErosionOperation, with its type and factory.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public static readonly MetaClass Instance ;
            
            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// The static constructor assigns Instance once, before the first access.
            /// </summary>
            static MetaClass ()
            {
                
                Instance = new MetaClass () ;
            }
            /// <summary>
            /// Returns typeof(ErosionOperation).
            /// </summary>
            public override Type ActualType ()
            {
                return typeof( ErosionOperation );
            }

            /// <summary>
            /// Factory that matches the constructor's arguments. The result is typed as object.
            /// </summary>
            public object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line )
            {
                return new ErosionOperation (_pipeline ,_name ,_line );
            }
           
        }

    }
}
namespace Internal {
    /// <summary>
    /// Runs DRAROVEL_PixelFilterDilation. Its parameters and structuring element handling are the
    /// same as those of ErosionOperation.
    /// </summary>
    internal class DilationOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        /// <summary>
        /// Declares Band, ColorSpace, BlockSize, Structure and Custom after the base parameters.
        /// </summary>
        public override void Initialize ()
        {
            base .Initialize () ;
            defineParam ( "Band" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 1.0 , double .NaN , false , "1" , "" ) ;
            defineParam ( "ColorSpace" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "HSL" , "!RGB|HSL" ) ;
            defineParam ( "BlockSize" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 3.0 , double .NaN , false , "3" , "" ) ;
            defineParam ( "Structure" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "Disk" , "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" ) ;
            // The nine-entry default is read only when Structure selects Custom.
            defineParam ( "Custom" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "0,0,0,0,1,0,0,0,0" , "" ) ;
        }

        /// <summary>
        /// Resolves the layers, maps the text parameters to enums, runs the dilation filter, frees
        /// it, then calls base.Execute.
        /// </summary>
        public override void Execute ()
        {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation processor =default (LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer =null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer =null ;
            int band =0;
            string colorSpace_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace colorSpace =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace );
            int blockSize =0;
            string structuringElementType_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType structuringElementType =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType );
            string customStructuringElement =null ;
            
            string str =ParamAsString ( "Source" ) ;
            object objl=Parent .GetVar ( str ) ;
            // A missing variable is logged. An object of another type turns into null through the
            // as cast.
            if ( objl != null )
            sourceLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            str = ParamAsString ( "Destination" ) ;
            objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            destinationLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            band = ParamAsInt ( "Band" , 1 ) ;
            colorSpace_str = ParamAsString ( "ColorSpace" ) ;
            // Anything that does not compare equal to "RGB" maps to HSL.
            if ( __Global .CompareText ( colorSpace_str , "RGB" )   == 0 ) colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB; else
            colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
            blockSize = ParamAsInt ( "BlockSize" , 3 ) ;
            structuringElementType_str = ParamAsString ( "Structure" ) ;
            // Preset to Disk, so an unrecognised Structure value keeps Disk.
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk;
            if ( __Global .CompareText ( structuringElementType_str , "Square" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Square; else
            if ( __Global .CompareText ( structuringElementType_str , "Diamond" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Diamond; else
            if ( __Global .CompareText ( structuringElementType_str , "Disk" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk; else
            if ( __Global .CompareText ( structuringElementType_str , "LineHorizontal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineHorizontal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineVertical" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineVertical; else
            if ( __Global .CompareText ( structuringElementType_str , "LineLeftDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineRightDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "Custom" )   == 0 ) {
            // Only the Custom branch reads the Custom parameter, so customStructuringElement is
            // otherwise left null.
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom;
            customStructuringElement = ParamAsString ( "Custom" ) ;
            }
            processor = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation ();
            // The try/finally frees the processor through an object temporary, because
            // FreeObject's ref parameter is typed object.
            try {
            processor .SourceLayer = sourceLayer ;
            processor .DestinationLayer = destinationLayer ;
            processor .Band = band ;
            processor .ColorSpace = colorSpace ;
            processor .BlockSize = blockSize ;
            processor .StructuringElementType = structuringElementType ;
            // The custom text reaches the processor only together with the Custom shape.
            if ( structuringElementType == LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom )
            processor .CustomStructuringElement = customStructuringElement ;
            // Subscribed before Execute, so busy notifications during the run reach DoBusyEvent.
            processor .BusyEvent += DoBusyEvent ;
            processor .Execute () ;
            }
            finally {object __temp = processor ; __Global.FreeObject ( ref __temp ); processor = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation)__temp ;}

            // Reached only when the dilation run ended without an exception.
            base .Execute () ;
        }

        /// <summary>
        /// Only forwards its arguments to the base constructor.
        /// </summary>
        public DilationOperation ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line ) : base (_pipeline ,_name ,_line )
        {
        }

        /// <summary>
        /// Returns the one static MetaClass shared by every DilationOperation.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass (
        )
        {
            return DilationOperation.MetaClass.Instance;
        }

        /// <summary>
        /// Gives DilationOperation's concrete type and builds instances on request.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public static readonly MetaClass Instance ;
            
            protected internal MetaClass ()
            {
            }

            /// <summary>
            /// Sets Instance once, before any static member is first used.
            /// </summary>
            static MetaClass ()
            {
                
                Instance = new MetaClass () ;
            }
            public override Type ActualType ()
            {
                return typeof( DilationOperation );
            }

            /// <summary>
            /// Returns a new DilationOperation built from the given pipeline, name and line, typed
            /// as object.
            /// </summary>
            public object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line )
            {
                return new DilationOperation (_pipeline ,_name ,_line );
            }
           
        }

    }
}
namespace Internal {
    /// <summary>
    /// Runs DRAROVEL_PixelFilterClosing with the same parameters and structuring element mapping as
    /// ErosionOperation and DilationOperation.
    /// </summary>
    internal class ClosingOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        /// <summary>
        /// The five parameters added here match those of the two operations above, including the
        /// Disk and nine-entry custom defaults.
        /// </summary>
        public override void Initialize ()
        {
            base .Initialize () ;
            defineParam ( "Band" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 1.0 , double .NaN , false , "1" , "" ) ;
            defineParam ( "ColorSpace" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "HSL" , "!RGB|HSL" ) ;
            defineParam ( "BlockSize" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .Int , 3.0 , double .NaN , false , "3" , "" ) ;
            defineParam ( "Structure" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "Disk" , "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" ) ;
            defineParam ( "Custom" , LorlaRel .RENNORIX .DRAROVEL_PipelineParameterType .String , double .NaN , double .NaN , false , "0,0,0,0,1,0,0,0,0" , "" ) ;
        }

        /// <summary>
        /// Follows the shared pattern: look up the layers, convert the parameters, configure and
        /// run the closing filter, free it, then call base.Execute.
        /// </summary>
        public override void Execute ()
        {
            LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing processor =default (LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing);
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer =null ;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer =null ;
            int band =0;
            string colorSpace_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace colorSpace =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterColorSpace );
            int blockSize =0;
            string structuringElementType_str =null ;
            LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType structuringElementType =default (LorlaRel .RENNORIX .DRAROVEL_PixelFilterStructuringElementType );
            string customStructuringElement =null ;
            
            string str =ParamAsString ( "Source" ) ;
            object objl=Parent .GetVar ( str ) ;
            // Only a null from GetVar triggers the log message. An object of the wrong type comes
            // out of the as cast as null.
            if ( objl != null )
            sourceLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            str = ParamAsString ( "Destination" ) ;
            objl=Parent .GetVar ( str ) ;
            if ( objl != null )
            destinationLayer = objl as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
            else
            LogError ( __Global .Format ( "Layer \"%s\" does not exists or is wrong type" , new object [] {
                str } )) ;
            band = ParamAsInt ( "Band" , 1 ) ;
            colorSpace_str = ParamAsString ( "ColorSpace" ) ;
            // Text that CompareText does not match to "RGB" yields HSL.
            if ( __Global .CompareText ( colorSpace_str , "RGB" )   == 0 ) colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.RGB; else
            colorSpace = LorlaRel.RENNORIX.DRAROVEL_PixelFilterColorSpace.HSL;
            blockSize = ParamAsInt ( "BlockSize" , 3 ) ;
            structuringElementType_str = ParamAsString ( "Structure" ) ;
            // Preset to Disk so that unmatched Structure text keeps the default shape.
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk;
            if ( __Global .CompareText ( structuringElementType_str , "Square" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Square; else
            if ( __Global .CompareText ( structuringElementType_str , "Diamond" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Diamond; else
            if ( __Global .CompareText ( structuringElementType_str , "Disk" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Disk; else
            if ( __Global .CompareText ( structuringElementType_str , "LineHorizontal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineHorizontal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineVertical" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineVertical; else
            if ( __Global .CompareText ( structuringElementType_str , "LineLeftDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "LineRightDiagonal" )   == 0 ) structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal; else
            if ( __Global .CompareText ( structuringElementType_str , "Custom" )   == 0 ) {
            structuringElementType = LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom;
            // Read only when Custom is selected. Otherwise customStructuringElement stays null and
            // is never assigned to the processor.
            customStructuringElement = ParamAsString ( "Custom" ) ;
            }
            processor = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing ();
            // The finally clause frees the processor on every exit from this block. The object
            // temporary lets it be passed to FreeObject by ref and cast back.
            try {
            processor .SourceLayer = sourceLayer ;
            processor .DestinationLayer = destinationLayer ;
            processor .Band = band ;
            processor .ColorSpace = colorSpace ;
            processor .BlockSize = blockSize ;
            processor .StructuringElementType = structuringElementType ;
            // The processor's CustomStructuringElement is set only for the Custom shape and keeps
            // the processor's own value for the other seven.
            if ( structuringElementType == LorlaRel.RENNORIX.DRAROVEL_PixelFilterStructuringElementType.Custom )
            processor .CustomStructuringElement = customStructuringElement ;
            processor .BusyEvent += DoBusyEvent ;
            processor .Execute () ;
            }
            finally {object __temp = processor ; __Global.FreeObject ( ref __temp ); processor = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing)__temp ;}

            // Runs after the closing filter has been freed, and only if Execute returned normally.
            base .Execute () ;
        }

        /// <summary>
        /// Passes its arguments to the base constructor unchanged.
        /// </summary>
        public ClosingOperation ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line ) : base (_pipeline ,_name ,_line )
        {
        }

        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass (
        )
        {
            return ClosingOperation.MetaClass.Instance;
        }

        /// <summary>
        /// Meta description of ClosingOperation, with the concrete type and factory.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public static readonly MetaClass Instance ;
            
            protected internal MetaClass ()
            {
            }

            static MetaClass ()
            {
                
                // Built once by the static constructor, before Instance is first read.
                Instance = new MetaClass () ;
            }
            public override Type ActualType ()
            {
                return typeof( ClosingOperation );
            }

            /// <summary>
            /// Creates a ClosingOperation with the same arguments its constructor takes, returned
            /// as object.
            /// </summary>
            public object @new ( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline ,string _name ,int _line )
            {
                return new ClosingOperation (_pipeline ,_name ,_line );
            }
           
        }

    }
}
