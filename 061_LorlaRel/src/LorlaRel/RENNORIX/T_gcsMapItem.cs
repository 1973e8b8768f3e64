using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// <b>Private class, internal use only.</b>
    /// </summary>
    public class T_gcsMapItem :
        DRAROVEL_CSAbstract
    {
        /// <summary>
        /// <b>Ellipsoid WKT.</b>
        /// </summary>
        public String FEllipsoidWkt;

        /// <summary>
        /// <b>Ellipsoid Semi Major Ax.</b>
        /// </summary>
        public Double FSemiMajor;

        /// <summary>
        /// <b>Ellipsoid Inverse Flattering.</b>
        /// </summary>
        public Double FInverseFlattering;

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_epsg">EPSG</param>
        /// <param name="_wkt">coordinate system WKT</param>
        /// <param name="_ell_wkt">ellipsoid WKT</param>
        /// <param name="_semi_major">semi major</param>
        /// <param name="_inverse_flattering">inverse flattering</param>
        public T_gcsMapItem(Int32 _epsg, String _wkt, String _ell_wkt,
                                Double _semi_major, Double _inverse_flattering)
            : base(_epsg, _wkt)
        {
            // Stored as given, with no check that the ellipsoid text matches the axis and
            // flattening values.
            FEllipsoidWkt = _ell_wkt;
            FSemiMajor = _semi_major;
            FInverseFlattering = _inverse_flattering;
        }
        #endregion constructors
        #region Public

        /// <summary>
        /// See <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAbstract.Assign"/>
        /// </summary>
        public override void Assign(object _source)
        {
            // Copies the code and coordinate system text first, so they are already replaced if
            // the ellipsoid fields below fail.
            base.Assign(_source);
            // The source must be a T_gcsMapItem; for any other type the cast gives null and
            // reading its fields throws.
            FEllipsoidWkt = (_source as T_gcsMapItem).FEllipsoidWkt;
            FSemiMajor = (_source as T_gcsMapItem).FSemiMajor;
            FInverseFlattering = (_source as T_gcsMapItem).FInverseFlattering;
        }
        #endregion Public
    }
}
