/*
 * Holds a radial distance and an azimuth together as one small value type, so each assignment
 * copies both fields.
 */
using System.Xml.Serialization;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
    //=========================================================================
    // Chamberlin Trimetric
    //=========================================================================
    internal struct T_ChamberlinTrimetric_Record2
    {
        public double r; // radial distance
        public double az; // azimuth
    }
}
