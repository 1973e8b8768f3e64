namespace LorlaRel.RENNORIX
{
    using System;

    /// <summary>
    /// Layer of a wexBIM file (binary 3D mesh of a building model); base of DRAROVEL_LayerIFC,
    /// which hands it the mesh through Stream and the model box through OffsetExtent before
    /// calling setUp. The mesh reader of this layer is lost: setUp raises EGIS_Exception naming it.
    /// </summary>
    public class DRAROVEL_LayerWexBIM : DRAROVEL_LayerVector
    {
        #region private

        internal DRAROVEL_Extent3D FOffsetExtent;

        #endregion // private

        #region protected

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            base.setUp();

            // The wexBIM mesh reader (from Stream, or from Path when no stream was given) is lost.
            throw new EGIS_Exception( "the wexBIM mesh reader DRAROVEL_LayerWexBIM.setUp is lost", Path, 0 );
        }

        #endregion // protected

        #region Constructors

        /// <summary>
        /// Constructs a new object DRAROVEL_LayerWexBIM.
        /// </summary>
        public DRAROVEL_LayerWexBIM()
            : base()
        {
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Extent of the model, set by a derived layer before setUp.
        /// </summary>
        public DRAROVEL_Extent3D OffsetExtent
        {
            get
            {
                return FOffsetExtent;
            }
            set
            {
                FOffsetExtent = value;
            }
        }

        #endregion // Properties

        #region utils methods

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #endregion // utils methods

        #region MetaClass

        /// <exclude/>
        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass Instance = new DRAROVEL_LayerWexBIM.MetaClass();

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_LayerWexBIM );
            }

            /// <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_LayerWexBIM();
            }
        }

        #endregion // MetaClass
    }
}
