/*
 * Record of kind Kl5.TextStyle. Its clear, called by the constructor, sets both scales to 1,
 * txt_Str to "txt" and the other numeric fields to 0, then calls base.clear.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class QDL : yDu  {

        public QDL(
        ) {
            clear();
        }

        internal override void clear (
        )
        {
            Kind = Internal.Kl5.TextStyle ;
            txt_inc        = 0;
            txt_int        = 0 ;
            scal_x = 1;
            scal_y = 1;
            txt_Str        = "txt" ;
            Patt_nolines   = 0;
            txt_flags      = 0;
            base.clear();
        }

        public double txt_inc ;
        public double txt_int ;
        public double scal_x ;
        public double scal_y ;
        public int Patt_nolines;
        /// <summary>
        /// clear leaves tagval out, so a cleared object keeps any earlier value.
        /// </summary>
        public string tagval;
        public string txt_Str;
        public int txt_flags;
    }
}
