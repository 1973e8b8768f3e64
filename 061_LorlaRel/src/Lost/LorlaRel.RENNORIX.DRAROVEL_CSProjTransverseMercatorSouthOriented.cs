namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   Transverse Mercator (South Orientated), EPSG method 9808: the Transverse Mercator grid
    ///   with both axes turned about the false origin, so that westings grow to the west and
    ///   southings to the south.
    /// </summary>
    public class DRAROVEL_CSProjTransverseMercatorSouthOriented : DRAROVEL_CSProjTransverseMercator
    {
        /// <summary>
        /// Runs after the base constructor, so any description the base stored is replaced by this
        /// one.
        /// </summary>
        public DRAROVEL_CSProjTransverseMercatorSouthOriented( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            FDescription = "(South Orientated)";
        }

        /// <summary>
        /// The copy is rebuilt from the EPSG code and WKT alone, because the constructor takes
        /// nothing else.
        /// </summary>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjTransverseMercatorSouthOriented( EPSG, WKT );
            return Result;
        }

        /// <summary>
        /// The forward step runs the plain Transverse Mercator first, then mirrors the result about
        /// the false origin.
        /// </summary>
        public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            base.Project3D_Ref( ref _coords );
            // A coordinate above 3.4e+38 is returned as the base left it, without mirroring, so
            // such values pass through unchanged.
            if ( _coords.X > 3.4e+38 || _coords.Y > 3.4e+38 )
                return;
            // This reflects each axis about the false origin. With FX0 = 500000, a base X of
            // 520000 becomes 2 * 500000 - 520000 = 480000, so eastings turn into westings.
            _coords.X = 2 * FX0 - _coords.X;
            _coords.Y = 2 * FY0 - _coords.Y;
        }

        public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            // FX0 and FY0 are read below, before the base call, so whatever datumChanged refreshes
            // must be done first.
            if ( FParametersChanged )
                datumChanged();
            // The order is the reverse of Project3D_Ref: undo the mirror, then run the base
            // inverse. The mirror is its own inverse, since 2 * FX0 - (2 * FX0 - x) = x.
            if ( _coords.X <= 3.4e+38 && _coords.Y <= 3.4e+38 )
            {
                _coords.X = 2 * FX0 - _coords.X;
                _coords.Y = 2 * FY0 - _coords.Y;
            }
            base.Unproject3D_Ref( ref _coords );
        }

        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// This hides the base MetaClass, so the type name resolves to this nested class inside
        /// this projection.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjTransverseMercator.MetaClass
        {
            /// <summary>
            /// Hides the base Instance, so GetMetaClass returns a meta class that reports and
            /// builds the south-oriented type.
            /// </summary>
            new public static readonly MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            protected internal MetaClass() : base() { }

            override public System.Type ActualType()
            {
                return typeof( DRAROVEL_CSProjTransverseMercatorSouthOriented );
            }

            /// <summary>
            /// The factory passes the EPSG code and WKT through unchanged, exactly as CreateCopy
            /// does.
            /// </summary>
            override public Object @new( System.Int32 _epsg, System.String _wkt )
            {
                return new DRAROVEL_CSProjTransverseMercatorSouthOriented( _epsg, _wkt );
            }
        };
    }
}
