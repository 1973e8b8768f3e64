/*
 * Record of kind Kl5.ViewPort. Its clear, run by the constructor, loads fixed defaults into the
 * Hl1 points, the timing doubles and the plot-style and histogram ints, then calls base.clear.
 * clear does not touch op, vp, up or the x and y of tp, so they keep what they held, which is zero
 * on a new object.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class nDn : yDu  {

        public nDn(
        ) {
            clear();
        }

        internal override void clear (
        )
        {
            this.Kind = Internal.Kl5.ViewPort ;
            ip.x = 1.0;
            ip.y = 1.0;
            sp.x = 10;
            sp.y = 10;
            // Hl1 is a struct, so it_p_ takes a copy of sp, which is (10, 10, 0) on a new object.
            // Later changes to sp do not reach it_p_.
            it_p_ = sp;
            ap.x     = 0.651828 ;
            ap.y     = -0.16;
            tp.z = 1.0;
            Journl_time_    = 5.13732;
            _Journl_time    = 2.4426877;
            Extent_time     = 50;
            tmExtent_time   = 0.0;
            feTrust_time    = 0.0;
            fpEtrust_time   = 0.0;
            doExtent_time   = 0.0;
            PClt_plotstyles = 0;
            PSt_plotstyles  = 0;
            CCPFt_plotstyles       = 0;
            CCHt_plotstyles        = 0;
            CESt_plotstyles        = 0;
            histograms_     = 1;
            histograms_progress_    = 100;
            PixelSize_s             = 3;
            prHistogramSize_samples = 7;
            base.clear();
        }

        public Hl1 op ;
        public Hl1 ip ;
        public Hl1 sp ;
        public Hl1 it_p_;
        public Hl1 ap ;
        public Hl1 vp ;
        public Hl1 tp ;
        public Hl1 up ;
        public double Journl_time_;
        public double _Journl_time;
        public double Extent_time;
        public double tmExtent_time;
        public double feTrust_time;
        public double fpEtrust_time;
        public double doExtent_time;
        public int PClt_plotstyles;
        public int PSt_plotstyles;
        public int CCPFt_plotstyles;
        public int CCHt_plotstyles;
        public int CESt_plotstyles;
        public int histograms_;
        public int histograms_progress_;
        public int PixelSize_s;
        public int prHistogramSize_samples;
    }
}
