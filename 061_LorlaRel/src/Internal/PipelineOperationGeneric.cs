namespace Internal
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using RTL = LorlaRel.RTL;
    using Path = System.IO.Path;



    /// <summary>
    ///   Class of extended pipeline operation.
    /// </summary>
    internal class PipelineOperationGeneric : DRAROVEL_PipelineOperationExtendedAbstract
    {
        /// <summary>
        ///   Class meta for extended pipeline operation.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            ///   MetaClass instance
            /// </summary>
            public static readonly PipelineOperationGeneric.MetaClass Instance =
                                                               new PipelineOperationGeneric.MetaClass();
            /// <summary>
            /// The constructor is not public, so the shared Instance is the normal way to get this
            /// metaclass.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            ///   Instance of the class this MetaClass represent.
            /// </summary>
            public override System.Type ActualType()
            {
                return typeof( PipelineOperationGeneric ) ;
            }

            /// <summary>
            ///   Get new instance of pipeline operation.
            /// </summary>
            /// <param name="_pipeline">
            ///   pipeline coordinating processing
            /// </param>
            /// <param name="_name">
            ///   name of the module
            /// </param>
            /// <param name="_line">
            ///   initial line index
            /// </param>
            public object @new( DRAROVEL_Pipeline _pipeline,
                                string _name,
                                int _line )
            {
                // The factory creates a new operation with the given pipeline, name and line
                // index.
                return new PipelineOperationGeneric( _pipeline,
                                       _name,
                                       _line ) ;
            }
        }

        public PipelineOperationGeneric( DRAROVEL_Pipeline _pipeline,
                                       string _name,
                                       int _line )
            : base( _pipeline,
                           _name,
                           _line )
        {
        }

        /// <summary>
        ///   Get metaclass for this class.
        /// </summary>
        /// <returns>
        ///   Class meta for PipelineOperationGeneric
        /// </returns>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Every instance returns the same shared metaclass object.
            return PipelineOperationGeneric.MetaClass.Instance ;
        }
    }

    /// <summary>
    ///   Default values of contour generator.
    /// </summary>
    internal class ContourGeneratorDefaults
    {
        public const double DEFAULT_PRECISION        = 0.001;
        public const double DEFAULT_FINE_PRECISION   = 0.0001;
        public const int    DEFAULT_STEP             = 1;
        /// <summary>
        /// The count matches the one that CalculateInterval uses when no count is given.
        /// </summary>
        public const int    DEFAULT_CONTOUR_COUNT    = 20;
        public const double DEFAULT_CONTOUR_BASE     = 0 ;
        public const double DEFAULT_CONTOUR_INTERVAL = 100 ;
        public const bool   DEFAULT_CUSTOM_NODATA    = false ;
        /// <summary>
        /// This no-data value is used only when CustomNoData is switched on; otherwise the grid's
        /// own value applies.
        /// </summary>
        public const double DEFAULT_NODATA           = -9999 ;
        public const double DEFAULT_MIN_SIZE         = 0 ;
        public const bool   DEFAULT_SMOOTHEN         = false ;
        /// <summary>
        /// The factor lies inside the documented SmoothFactor range of 0 to 10.
        /// </summary>
        public const int    DEFAULT_SMOOTH_FACTOR    = 5 ;

        /// <summary>
        /// Constructor.
        /// </summary> 
        public ContourGeneratorDefaults()
        {
        }
    }
}
