/*
 * Record of kind Kl5.LineType holding a list of doubles, their count and the sum of their absolute
 * values. The constructor creates the list before clear runs.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class zD8 : yDu  {

        public zD8(
        ) {
            values = new LorlaRel.RTL.TList<double>()  ;
            clear();
        }

        internal override void clear (
        )
        {
            this.Kind     = Internal.Kl5.LineType ;
            tagval        = "";
            TagLength                   = 0;
            TotalWeight                 = 0;
            num         = 0;
            base.clear();
        }

        /// <summary>
        /// TotalWeight is the sum of absolute values and TagLength is the count: values 0.5, -0.25
        /// and 0 give 0.75 and 3, and an empty list gives 0 and 0. clear zeroes both but keeps the
        /// list, so run this again after clear to match the list.
        /// </summary>
        internal void computeTotalWeight (
        )
        {
            double tmpdouble = 0d;
            TagLength = values.Count;
            int f2 = TagLength - 1 ;
            for (int i = 0; i <= f2; i ++ ) {
                tmpdouble += LorlaRel.RTL.__Global.Abs(values[i]);
            }
            TotalWeight = tmpdouble;
        }

        private int num;
        public string tagval;
        public int TagLength;
        public double TotalWeight;
        public LorlaRel.RTL.TList<double> values;
    }
}
