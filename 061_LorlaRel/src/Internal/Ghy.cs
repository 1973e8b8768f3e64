/*
 * Keeps a list of projection entries in which every public operation takes the list's thread lock
 * and releases it in a finally block. Add builds an entry and appends it. Init clears the list and
 * refills it through InitProjections, which hands one shared context through a fixed sequence of
 * fill steps. That context holds the list and default parameters. SetParameters derives a
 * parameter set from that context's parameters, converting angles from degrees to radians.
 */
using ohi = Internal.RPM;
namespace Internal
{
    internal partial class Ghy : LorlaRel.RENNORIX.DRAROVEL_CSAbstractList
    {
        public Ghy()
            : base(null, false, false)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        /// <summary>
        /// The entry is built and appended while the lock is held, and the same instance is
        /// returned to the caller. If construction or Add throws, the finally block still unlocks
        /// the list.
        /// </summary>
        public virtual ohi Add(string name, int code, LorlaRel.RENNORIX.DRAROVEL_CSProjParameters parameters)
        {
            Ghy list = this;
            list.LockThread();
            ohi item;
            try
            {
                item = new ohi(name, code, parameters);
                base.Add(item);
            }
            finally
            {
                list.UnlockThread();
            }

            return item;
        }

        public override void Init()
        {
            Ghy list = this;
            LorlaRel.RENNORIX.DRAROVEL_CSProjParameters parameters, emptyParameters;
            emptyParameters = default(LorlaRel.RENNORIX.DRAROVEL_CSProjParameters);
            parameters = emptyParameters;
            list.LockThread();
            try
            {
                // Clearing first means a repeated Init does not leave earlier entries in the list.
                // Because the clear and the refill share one lock, other locked calls wait until
                // the fill is complete.
                list.Clear();
                InitProjections(this, parameters);
            }
            finally
            {
                list.UnlockThread();
            }
        }

        public virtual ohi ByWKT(string wkt)
        {
            Ghy list = this;
            list.LockThread();
            try
            {
                // The lookup itself is delegated to the base list. The as cast yields null when
                // the entry found is not an ohi or the base returns null.
                return base.ByWKT(wkt) as ohi;
            }
            finally
            {
                list.UnlockThread();
            }
        }

        internal void InitProjections(Ghy list, LorlaRel.RENNORIX.DRAROVEL_CSProjParameters parameters)
        {
            ProjectionFillContext context, newContext;
            newContext = new ProjectionFillContext();
            context = newContext;
            context._pp = parameters;
            context._cs = list;
            // These twelve steps run in this fixed order on one context passed by ref, so any
            // change an earlier step makes to the context is visible to later ones.
            qpZq(ref context);
            MpZN(ref context);
            fpZT(ref context);
            ipZc(ref context);
            kpZ1(ref context);
            ApZS(ref context);
            opZO(ref context);
            PpZX(ref context);
            OpZR(ref context);
            CpZP(ref context);
            NpZt(ref context);
            wpZo(ref context);
        }

        internal static LorlaRel.RENNORIX.DRAROVEL_CSProjParameters SetParameters(
            ref ProjectionFillContext context,
            double centralMeridian,
            double latitudeOfOrigin,
            double falseEasting,
            double falseNorthing,
            double standardParallel1,
            double standardParallel2,
            double pseudoStandardParallel1,
            int zone,
            double scaleFactor,
            double longitudeOfCenter,
            double latitudeOfCenter,
            double azimuth,
            double longitudeOfPoint1,
            double latitudeOfPoint1,
            double longitudeOfPoint2,
            double latitudeOfPoint2,
            double xScale,
            double yScale,
            double xyPlaneRotation)
        {
            // The result starts from the context's parameters and is only returned, not written
            // back, so callers must use the return value.
            LorlaRel.RENNORIX.DRAROVEL_CSProjParameters w = context._pp;
            // Angular inputs go through DegToRad, so a central meridian of 180 becomes π (about
            // 3.14159). False easting and northing, zone, scale factor and the X and Y scales are
            // stored unchanged.
            w.CentralMeridian = LorlaRel.RTL.__Global.DegToRad(centralMeridian);
            w.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad(latitudeOfOrigin);
            w.FalseEasting = falseEasting;
            w.FalseNorthing = falseNorthing;
            w.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(standardParallel1);
            w.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad(standardParallel2);
            w.PseudoStandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(pseudoStandardParallel1);
            w.Zone = zone;
            w.ScaleFactor = scaleFactor;
            w.LongitudeOfCenter = LorlaRel.RTL.__Global.DegToRad(longitudeOfCenter);
            w.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad(latitudeOfCenter);
            w.Azimuth = LorlaRel.RTL.__Global.DegToRad(azimuth);
            w.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad(longitudeOfPoint1);
            w.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad(latitudeOfPoint1);
            w.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad(longitudeOfPoint2);
            w.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad(latitudeOfPoint2);
            w.XScale = xScale;
            w.YScale = yScale;
            w.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad(xyPlaneRotation);
            return w;
        }
    }
}
