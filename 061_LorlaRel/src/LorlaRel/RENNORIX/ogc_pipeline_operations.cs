using System ;
using LorlaRel.RTL ;
using System.Globalization ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Custom implementation of pipeline operations
    /// </summary>
    internal class T_Pipeline_BaseSay : DRAROVEL_PipelineOperationAbstract
    {
        /// <returns>metaclass object, used for run-time calls</returns>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_BaseSay.MetaClass.Instance ;
        }

        /// <summary>
        /// implementation of metaclass layer
        /// </summary>
        new public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// instance of metaclass layer
            /// </summary>
		    new public static readonly T_Pipeline_BaseSay.MetaClass Instance =
                new T_Pipeline_BaseSay.MetaClass();

            /// <summary>
            /// constructor
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// return actual object implementation
            /// </summary>
            /// <returns>
            /// implementation type object
            /// </returns>
            public override System.Type ActualType()
            {
                return typeof( T_Pipeline_BaseSay ) ;
            }

            /// <summary>
            /// Return a new object of this class.
            /// </summary>
            /// <param name="_pipeline">
            /// pipeline object
            /// </param>
            /// <param name="_name">
            /// item name
            /// </param>
            /// <param name="_line">
            /// source line
            /// </param>
            /// <returns>
            /// pipeline operation oject
            /// </returns>
            public override object @new( DRAROVEL_Pipeline     _pipeline,
                                         string             _name    ,
                                         int                _line
                                        )
            {
                return new T_Pipeline_BaseSay( _pipeline,
                                               _name    ,
                                               _line
                                              ) ;
            }
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            defineParam( "Text",
                    DRAROVEL_PipelineParameterType.String,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "Say something",
                    ""
                ) ;
        }

        override public void Execute()
        {
            string txt ;
            object o ;
            string s = null ;

            txt = ParamAsString( "Text" ) ;
            // The Text value is first looked up as a variable name. When no variable has that
            // name, the text itself is shown.
            o = Parent.GetVar( txt ) ;

            if( o == null ) 
                s = txt ;
            else 
                if( o is DRAROVEL_Layer )
                    s = ((DRAROVEL_Layer)o).Name ;

            Parent.doShowMessage( s ) ;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_pipeline">
        /// pipeline object
        /// </param>
        /// <param name="_name">
        /// item name
        /// </param>
        /// <param name="_line">
        /// source line
        /// </param>
        public T_Pipeline_BaseSay( DRAROVEL_Pipeline _pipeline,
                              string _name,
                              int    _line
                              ) : base( _pipeline,
                                     _name,
                                     _line
                                    )
        {
        }
    }

    /// <summary>
    /// Custom implementation of pipeline operations
    /// </summary>
    internal class T_Pipeline_BaseSetCS : DRAROVEL_PipelineOperationAbstract
    {
        public const string PARAM_EPSG = "EPSG" ;
        public const string PARAM_WKT = "WKT" ;

        /// <returns>metaclass object, used for run-time calls</returns>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_BaseSetCS.MetaClass.Instance ;
        }

        /// <summary>
        /// implementation of metaclass layer
        /// </summary>
        new public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// instance of metaclass layer
            /// </summary>
		    new public static readonly T_Pipeline_BaseSetCS.MetaClass Instance =
                new T_Pipeline_BaseSetCS.MetaClass();

            /// <summary>
            /// constructor
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// return actual object implementation
            /// </summary>
            /// <returns>
            /// implementation type object
            /// </returns>
            public override System.Type ActualType()
            {
                return typeof( T_Pipeline_BaseSetCS ) ;
            }

            /// <summary>
            /// Return a new object of this class.
            /// </summary>
            /// <param name="_pipeline">
            /// pipeline object
            /// </param>
            /// <param name="_name">
            /// item name
            /// </param>
            /// <param name="_line">
            /// source line
            /// </param>
            /// <returns>
            /// pipeline operation oject
            /// </returns>
            public override object @new( DRAROVEL_Pipeline     _pipeline,
                                         string             _name    ,
                                         int                _line
                                        )
            {
                return new T_Pipeline_BaseSetCS( _pipeline,
                                               _name    ,
                                               _line
                                              ) ;
            }
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            defineParam( "Result",
                    DRAROVEL_PipelineParameterType.String,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "$cs1",
                    ""
                ) ;
            defineParam( "EPSG",
                    DRAROVEL_PipelineParameterType.Int,
                    0,
                    9999999,
                    false,
                    "4326",
                    ""
                ) ;
            defineParam( "WKT",
                    DRAROVEL_PipelineParameterType.String,
                    Double.NaN,
                    Double.NaN,
                    false,
                    "",
                    ""
                ) ;
        }

        override public void Execute()
        {
            int epsg = 0 ;
            String wkt = null ;
            String ps ;
            bool defEpsg ;
            bool defWkt ;

            defEpsg = false ;
            defWkt = false ;

            DRAROVEL_CSCoordinateSystem srs = __Global.CSUnknownCoordinateSystem();

            // EPSG takes priority; WKT is used only when no EPSG value is given.
            if( TryParamAsInt ("EPSG", ref epsg ) )
            {
                defEpsg = true ;
                srs = DRAROVEL_CSFactory.ByEPSG( epsg ) ;
            }

            // An empty WKT string counts as not given.
            if (TryParamAsString ("WKT", ref wkt ) &&
                ( ! LorlaRel.RTL.__Global.IsStringEmpty( wkt ) ) )
            {
                if( defEpsg )
                {
                    LogWarning( string.Format(
                    CultureInfo.InvariantCulture,
                    "Two parameters are given, EPSG will be used.") ) ;
                }
                else
                {
                    defWkt = true ;
                    srs = DRAROVEL_CSFactory.ByWKT(wkt);
                }
            }

            // When neither parameter is supplied, a warning is logged and the unknown system is
            // set again.
            if( ( ! defEpsg ) && ( ! defWkt ) )
            {
                LogWarning( string.Format(
                CultureInfo.InvariantCulture,
                "No parameters are given. UnknownCoordinateSystem will be applied.") ) ;
                srs = __Global.CSUnknownCoordinateSystem() ;
            }

            ps = ParamAsString( "Result" ) ;
            // The coordinate system is stored under the variable name given by Result, "$cs1" by
            // default.
            Parent.SetVar( ps, (object)srs ) ;

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_pipeline">
        /// pipeline object
        /// </param>
        /// <param name="_name">
        /// item name
        /// </param>
        /// <param name="_line">
        /// source line
        /// </param>
        public T_Pipeline_BaseSetCS( DRAROVEL_Pipeline _pipeline,
                              string _name,
                              int    _line
                              ) : base( _pipeline,
                                     _name,
                                     _line
                                    )
        {
        }
    }

    /// <summary>
    /// Custom implementation of pipeline operations
    /// </summary>
    internal class T_Pipeline_BaseSetExtent : DRAROVEL_PipelineOperationAbstract
    {
        public const string PARAM_XMIN = "XMin" ;
        public const string PARAM_XMAX = "XMax" ;
        public const string PARAM_YMIN = "YMin" ;
        public const string PARAM_YMAX = "YMax" ;

        /// <returns>metaclass object, used for run-time calls</returns>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_BaseSetExtent.MetaClass.Instance ;
        }

        /// <summary>
        /// implementation of metaclass layer
        /// </summary>
        new public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// instance of metaclass layer
            /// </summary>
		    new public static readonly T_Pipeline_BaseSetExtent.MetaClass Instance =
                new T_Pipeline_BaseSetExtent.MetaClass();

            /// <summary>
            /// constructor
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <summary>
            /// return actual object implementation
            /// </summary>
            /// <returns>
            /// implementation type object
            /// </returns>
            public override System.Type ActualType()
            {
                return typeof( T_Pipeline_BaseSetExtent ) ;
            }

            /// <summary>
            /// Return a new object of this class.
            /// </summary>
            /// <param name="_pipeline">
            /// pipeline object
            /// </param>
            /// <param name="_name">
            /// item name
            /// </param>
            /// <param name="_line">
            /// source line
            /// </param>
            /// <returns>
            /// pipeline operation oject
            /// </returns>
            public override object @new( DRAROVEL_Pipeline     _pipeline,
                                         string             _name    ,
                                         int                _line
                                        )
            {
                return new T_Pipeline_BaseSetExtent( _pipeline,
                                               _name    ,
                                               _line
                                              ) ;
            }
        }

        /// <inheritdoc/>
        public override void Initialize()
        {
            defineParam( "Result",
                    DRAROVEL_PipelineParameterType.String,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "$extent1",
                    ""
                ) ;
            defineParam( "XMin",
                    DRAROVEL_PipelineParameterType.Float,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "0",
                    ""
                ) ;
            defineParam( "YMin",
                    DRAROVEL_PipelineParameterType.Float,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "0",
                    ""
                ) ;
            defineParam( "XMax",
                    DRAROVEL_PipelineParameterType.Float,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "0",
                    ""
                ) ;
            defineParam( "YMax",
                    DRAROVEL_PipelineParameterType.Float,
                    Double.NaN,
                    Double.NaN,
                    true,
                    "0",
                    ""
                ) ;
        }

        override public void Execute()
        {
            String s ;
            Double xmin, xmax   ;
            Double ymin, ymax   ;

            xmin = ParamAsFloat ("XMin");
            ymin = ParamAsFloat ("YMin");
            xmax = ParamAsFloat ("XMax");
            ymax = ParamAsFloat ("YMax");

            // With the default values (all 0), this check fails and logs an error.
            if( (xmin >= xmax) || (ymin >= ymax )  )
            {
                LogError( string.Format(
                    CultureInfo.InvariantCulture,
                    "Minimum values can't exceed maximum values.") ) ;
            }

            // The extent is still stored even after the error above, so inverted or empty bounds
            // reach later steps.
            s = ParamAsString( "Result" ) ;
            var e = new T_Extent( xmin, ymin, xmax, ymax ) ;
            Parent.SetVar( s, (object)e ) ;

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_pipeline">
        /// pipeline object
        /// </param>
        /// <param name="_name">
        /// item name
        /// </param>
        /// <param name="_line">
        /// source line
        /// </param>
        public T_Pipeline_BaseSetExtent( DRAROVEL_Pipeline _pipeline,
                              string _name,
                              int    _line
                              ) : base( _pipeline,
                                     _name,
                                     _line
                                    )
        {
        }
    }

	/// <summary>
	///  Custom extent structure.
	/// </summary>
	internal class T_Extent
	{
		public Double XMin ;
		public Double YMin ;
		public Double XMax ;
		public Double YMax ;

        /// <summary>
        /// Copies the four bounds from a DRAROVEL_Extent into this plain object for pipeline variables.
        /// </summary>
        public T_Extent( DRAROVEL_Extent _ext )
        {
            XMin = _ext.XMin ;
            YMin = _ext.YMin ;
            XMax = _ext.XMax ;
            YMax = _ext.YMax ;
        }

        public T_Extent( double _xmin, double _ymin, double _xmax, double _ymax )
        {
            XMin = _xmin ;
            YMin = _ymin ;
            XMax = _xmax ;
            YMax = _ymax ;
        }
	}

	/// <summary>
	///  Custom literal structure.
	/// </summary>
	internal class T_Literal
	{
		public string Value ;
        public T_Literal( string _value )
        {
            Value = _value ;
        }
	}
}
