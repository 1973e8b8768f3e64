namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   NURBS evaluator for DWG splines (lost).
    /// </summary>
    internal class gxNurbsCurve
    {
        public bool Prepare( int _degree, DRAROVEL_Point3D[] _controlPoints, double[] _knots, double[] _weights )
        {
            throw new EGIS_Exception( "gxNurbsCurve.Prepare is lost", "", 0 );
        }

        public DRAROVEL_Point3D PointAt( double _t )
        {
            throw new EGIS_Exception( "gxNurbsCurve.PointAt is lost", "", 0 );
        }
    }
}
