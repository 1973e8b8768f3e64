namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    partial class T_subLayerSqlSdeRaster
    {
        /// <summary>
        /// Meta class.
        /// </summary>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// MetaClass instance.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerSqlSdeRaster.MetaClass
        {
            static public readonly new MetaClass Instance;

            /// <summary>
            /// Create an instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The single instance is created once by the static constructor.
            /// </summary>
            static MetaClass( )
            {
                Instance = new T_subLayerSqlSdeRaster.MetaClass() ;
            }

            /// <summary>
            /// Get type of the class instance.
            /// </summary>
            /// <returns>
            /// type
            /// </returns>
            public override System.Type ActualType()
            {
                return typeof( T_subLayerSqlSdeRaster );
            }

            /// <summary>
            /// Returns new instance of the class.
            /// </summary>
            /// <returns>
            /// new instance
            /// </returns>
            public override Object @new()
            {
                return new T_subLayerSqlSdeRaster();
            }

        }
    }
}
