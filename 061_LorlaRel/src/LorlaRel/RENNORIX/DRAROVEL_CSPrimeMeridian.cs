/*
 * Adds a longitude to the catalogue entry. Assign copies it along with the base code and WKT, so
 * any source passed to Assign must itself be a prime meridian.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_CSPrimeMeridian : DRAROVEL_CSAbstract
    {
        internal double FLongitude;
        public DRAROVEL_CSPrimeMeridian(
           int _epsg,
           String _wkt,
           double _longitude
        )
        : base(_epsg, _wkt)
        {
            FLongitude = _longitude;
        }

        public override void Assign(
           object _source
        )
        {
            base.Assign(_source);

            FLongitude = (_source as DRAROVEL_CSPrimeMeridian).FLongitude;
        }

        public double Longitude
        {
            get
            {
                return FLongitude;
            }
        }
    }
}
